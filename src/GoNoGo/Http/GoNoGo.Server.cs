/*
 * Plain data holders for a race snapshot: a RaceData pairs one SessionInfo with a list of Pilote
 * entries, and each Pilote can carry a dictionary of PneuInfo values keyed by string. The classes
 * hold no logic, so anything that fills them decides the values and their order. Nullable
 * properties can be left null to mean "no value", which stays distinct from a real zero.
 */
using System.Collections.Generic;

namespace GoNoGo.Http;

/// <summary>
/// One entry of the list. Its non-nullable int, double and bool properties start at 0 or false when
/// never assigned, and its string and dictionary properties start at null, so a reader cannot tell
/// an unset position or lap time from a real zero.
/// </summary>
internal class Pilote
{
    public int Position { get; set; }
    public string Nom { get; set; }
    public string Equipe { get; set; }
    public string EntryName { get; set; }
    public string Numero { get; set; }
    public string Voiture { get; set; }
    public string Categorie { get; set; }
    public double MeilleurTour { get; set; }
    public double DernierTour { get; set; }
    public double EcartDevant { get; set; }
    public double EcartLeader { get; set; }
    public int PitStops { get; set; }
    public bool EnPiste { get; set; }
    public bool AlerteBataille { get; set; }
    public bool AlerteIncident { get; set; }
    public bool TelemetryDisponible { get; set; }
    public int TelemetryOffset { get; set; }
    public string TelemetryMatchKey { get; set; }
    /// <summary>
    /// From here the telemetry values are nullable, so a missing reading stays null instead of
    /// falling back to 0 or false.
    /// </summary>
    public double? VitesseKmh { get; set; }
    public int? Rapport { get; set; }
    public double? RegimeMoteur { get; set; }
    public double? Carburant { get; set; }
    public double? Accelerateur { get; set; }
    public double? Frein { get; set; }
    public bool? PitLimiter { get; set; }
    public bool? SpeedLimiter { get; set; }
    public double? EnergieVirtuellePct { get; set; }
    public double? BoostTorque { get; set; }
    public int? BoostState { get; set; }
    public string PneuAvant { get; set; }
    public string PneuArriere { get; set; }
    /// <summary>
    /// The key type is only string; nothing here ties a key to the PneuInfo's own Position value,
    /// and the dictionary itself stays null unless assigned.
    /// </summary>
    public Dictionary<string, PneuInfo> Pneus { get; set; }
    public Dictionary<string, double> TelemetryCandidats { get; set; }
    public double? LapDist { get; set; }
    public double? TrackPct { get; set; }
    public double? PathLateral { get; set; }
    public double? TrackEdge { get; set; }
    public double? WorldX { get; set; }
    public double? WorldY { get; set; }
    public double? WorldZ { get; set; }
    public bool IsPlayer { get; set; }
    public int TotalLaps { get; set; }
    public int PrimaryFlag { get; set; }
    public bool BlueFlag { get; set; }
    public bool UnderYellow { get; set; }
    public int IndividualPhase { get; set; }
}

/// <summary>
/// All readings except SurfaceType, APlat and Detache are nullable; those three default to 0 or
/// false when unset.
/// </summary>
internal class PneuInfo
{
    public string Position { get; set; }
    public double? PressionKpa { get; set; }
    public double? TempGauche { get; set; }
    public double? TempCentre { get; set; }
    public double? TempDroite { get; set; }
    public double? TempMoyenne { get; set; }
    public double? Carcasse { get; set; }
    public double? TempAffichee { get; set; }
    public double? TempOptimale { get; set; }
    public double? ViePct { get; set; }
    public double? UsurePct { get; set; }
    public double? GripFract { get; set; }
    public double? SlipPct { get; set; }
    public int? TypeCompose { get; set; }
    public int SurfaceType { get; set; }
    public bool APlat { get; set; }
    public bool Detache { get; set; }
}

internal class SessionInfo
{
    public string Circuit { get; set; }
    public double TempPiste { get; set; }
    public double TempAir { get; set; }
    public double Pluie { get; set; }
    public int DrapeauJauneGlobal { get; set; }
    /// <summary>
    /// The arrays have no fixed length and no link between them is enforced here; each may be null.
    /// </summary>
    public int[] SectorFlags { get; set; }
    public int[] SectorFlagsRaw { get; set; }
    public int[] DrapeauJauneSecteurs { get; set; }
    public int? SecteurDrapeau { get; set; }
    public string EtatSession { get; set; }
    public double? TempsEcoule { get; set; }
    public double? TempsFinSession { get; set; }
    public double? TempsRestant { get; set; }
    public double? TrackLength { get; set; }
    public int? PhaseJeu { get; set; }
    public int? EtatDrapeauJeu { get; set; }
    public bool ScoringMapDisponible { get; set; }
    public bool TelemetryMapDisponible { get; set; }
    public int PilotesTelemetry { get; set; }
    public string[] SourcesTelemetry { get; set; }
}

/// <summary>
/// Session and Classement both start as null until assigned, and nothing here sorts the list or
/// checks it for duplicates.
/// </summary>
internal class RaceData
{
    public SessionInfo Session { get; set; }
    public List<Pilote> Classement { get; set; }
}
