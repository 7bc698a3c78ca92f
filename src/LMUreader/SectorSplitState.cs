/*
 * Holds sector timing values as a plain mutable record.
 */
namespace LMUreader;

class SectorSplitState
{
    public double S1Time { get; set; }
    public double S2Time { get; set; }
    public double LastS1 { get; set; }
    public double LastS2 { get; set; }
    public double LastS3 { get; set; }
    /// <summary>
    /// These two start at -1 rather than 0, and UpdatedAt takes the UTC time at construction.
    /// </summary>
    public double LastPct { get; set; } = -1;
    public double LapStartTime { get; set; } = -1;
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
}
