/*
 * Declares two internal, mutable data holders with no behavior: Pilote holds the state of one car
 * and SessionInfo the state of one session. Every value is a public get/set property with no
 * validation, so any caller can overwrite any field at any time. String properties start as "" and
 * array properties start empty, so reading them without a null check is fine until someone assigns
 * null. Nullable properties separate "no value yet" (null) from a real zero.
 */
namespace LMUreader;

using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Net.Http;
using System.Security.Cryptography;

/// <summary>
/// Being mutable, one instance can be refreshed in place, with fields overwritten one by one,
/// rather than rebuilt each time.
/// </summary>
class Pilote
{
    public int Position { get; set; }
    public string Nom { get; set; } = "";
    public string Equipe { get; set; } = "";
    public string EntryName { get; set; } = "";
    public string Numero { get; set; } = "";
    public string Voiture { get; set; } = "";
    public string VehicleName { get; set; } = "";
    public string Categorie { get; set; } = "";
    /// <summary>
    /// The default of -1 can never be a real offset, so it can be told apart from a real offset of
    /// 0.
    /// </summary>
    public int TelemetryOffset { get; set; } = -1; // décalage réel dans le mapping telemetria
    public string TelemetryMatchKey { get; set; } = "";
    public string PneuAvant { get; set; } = "";
    public string PneuArriere { get; set; } = "";
    /// <summary>
    /// Each instance gets its own empty dictionary, so no two cars share tyre entries. Keys use the
    /// default string comparer, which is case-sensitive.
    /// </summary>
    public Dictionary<string, PneuInfo> Pneus { get; set; } = new();
    /// <summary>
    /// Three states: true, false, or null when no value was set.
    /// </summary>
    public bool? ServerScored { get; set; }
    /// <summary>
    /// Unlike the nullable telemetry fields further down, these timing doubles default to 0.0. A
    /// stored 0 therefore looks the same as a time that was never filled in.
    /// </summary>
    public double MeilleurTour { get; set; }
    public double DernierTour { get; set; }
    public double Sector1 { get; set; }
    public double Sector2 { get; set; }
    public double Sector3 { get; set; }
    public double BestSector1 { get; set; }
    public double BestSector2 { get; set; }
    public double BestSector3 { get; set; }
    public double LastSector1 { get; set; }
    public double LastSector2 { get; set; }
    public double LastSector3 { get; set; }
    public double CurrentSector1 { get; set; }
    public double CurrentSector2 { get; set; }
    public double EstimatedLapTime { get; set; }
    public double TimeIntoLap { get; set; }
    public double LapStartET { get; set; }
    public int Qualification { get; set; }
    public double EcartDevant { get; set; }
    public double EcartLeader { get; set; }
    public int PitStops { get; set; }
    public bool EnPiste { get; set; }
    public bool AlerteBataille { get; set; }
    public bool AlerteIncident { get; set; }
    public bool TelemetryDisponible { get; set; }
    /// <summary>
    /// Every nullable property from here stays null until a value is assigned, so a car with no
    /// value for a field shows null rather than 0.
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
    public double? LapDist { get; set; }
    public double? TrackPct { get; set; }
    public double? PathLateral { get; set; }
    public double? TrackEdge { get; set; }
    public double? WorldX { get; set; }
    public double? WorldY { get; set; }
    public double? WorldZ { get; set; }
    public bool IsPlayer { get; set; }
    public int TotalLaps { get; set; }
    /// <summary>
    /// A separate dictionary per instance, empty by default. Entries are added through the
    /// dictionary itself, since only the reference has a setter.
    /// </summary>
    public Dictionary<string, double> TelemetryCandidats { get; set; } = new();
    public int PrimaryFlag { get; set; }
    public bool BlueFlag { get; set; }
    public bool UnderYellow { get; set; }
    public int IndividualPhase { get; set; }
}
/// <summary>
/// Also starts with empty strings and arrays, so a new instance can be read before any value is
/// loaded.
/// </summary>
class SessionInfo
{
    public string Circuit { get; set; } = "";
    public int? SessionCode { get; set; }
    public int? NumVehicles { get; set; }
    public string PlayerName { get; set; } = "";
    public string SessionName { get; set; } = "";
    public string SessionType { get; set; } = "";
    public string SessionPhase { get; set; } = "";
    public string ServerName { get; set; } = "";
    public string LmuServerName { get; set; } = "";
    public string LmuSessionId { get; set; } = "";
    public int? ServerPort { get; set; }
    /// <summary>
    /// Kept beside the string ServerPublicIP. Setting one does not update the other.
    /// </summary>
    public uint? ServerPublicIPRaw { get; set; }
    public string ServerPublicIP { get; set; } = "";
    public int? GameMode { get; set; }
    public int? MaxPlayers { get; set; }
    public bool? IsPasswordProtected { get; set; }
    public bool? ServerScored { get; set; }
    public string RaceKey { get; set; } = "";
    public string RaceKeySource { get; set; } = "";
    public string RaceFingerprint { get; set; } = "";
    public string RosterHash { get; set; } = "";
    public string RosterSignature { get; set; } = "";
    public string RaceGroupKey { get; set; } = "";
    /// <summary>
    /// Empty by default, so code can enumerate it without a null check.
    /// </summary>
    public string[] RaceKeyDrivers { get; set; } = Array.Empty<string>();
    public double? StartET { get; set; }
    public double TempPiste { get; set; }
    public double TempAir { get; set; }
    public double Pluie { get; set; }
    public int DrapeauJauneGlobal { get; set; }
    /// <summary>
    /// All three sector arrays start with length 0, so any index must be checked against Length
    /// before it is read.
    /// </summary>
    public int[] SectorFlags { get; set; } = Array.Empty<int>();
    public int[] SectorFlagsRaw { get; set; } = Array.Empty<int>();
    public int[] DrapeauJauneSecteurs { get; set; } = Array.Empty<int>();
    public int? SecteurDrapeau { get; set; }
    public double? TempsEcoule { get; set; }
    public double? TempsFinSession { get; set; }
    public double? TempsRestant { get; set; }
    public double? TrackLength { get; set; }
    /// <summary>
    /// Starts as "LIVE" rather than "", so a new instance already reports this state.
    /// </summary>
    public string EtatSession { get; set; } = "LIVE";
    public int? PhaseJeu { get; set; }
    public int? EtatDrapeauJeu { get; set; }
    /// <summary>
    /// Defaults to true while TelemetryMapDisponible defaults to false. A new instance therefore
    /// reports the scoring map as available and telemetry as not.
    /// </summary>
    public bool ScoringMapDisponible { get; set; } = true;
    public bool TelemetryMapDisponible { get; set; }
    public int PilotesTelemetry { get; set; }
    public string[] SourcesTelemetry { get; set; } = Array.Empty<string>();
}
