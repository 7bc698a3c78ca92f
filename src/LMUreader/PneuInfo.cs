/*
 * Holds one set of readings labelled by Position, as a plain mutable property bag with no logic of
 * its own.
 */
namespace LMUreader;

class PneuInfo
{
    public string?  Position        { get; set; } = "";
    /// <summary>
    /// Nullable measurements stay null until assigned, so a missing reading can be told apart from
    /// a zero reading.
    /// </summary>
    public double?  PressionKpa     { get; set; }
    public double?  TempGauche      { get; set; }
    public double?  TempCentre      { get; set; }
    public double?  TempDroite      { get; set; }
    public double?  TempMoyenne     { get; set; }
    public double?  Carcasse        { get; set; }
    public double?  TempAffichee    { get; set; }
    public double?  TempOptimale    { get; set; }
    public double?  ViePct          { get; set; }
    public double?  UsurePct        { get; set; }
    public double?  GripFract       { get; set; }
    public double?  SlipPct         { get; set; }
    public int?     TypeCompose     { get; set; }
    /// <summary>
    /// Unlike the properties above, these three are not nullable and read as 0 and false if never
    /// set.
    /// </summary>
    public int      SurfaceType     { get; set; }
    public bool     APlat           { get; set; }
    public bool     Detache         { get; set; }
}
