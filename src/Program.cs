/*
 * Defines plain property-bag classes for race, driver, tyre, session and telemetry state, plus a
 * console entry point that reads a JSON envelope and prints a summary of it. Main opens the file
 * named by its single argument and deserializes it with DataContractJsonSerializer into the nested
 * contract types LmuGrooveEnvelope, LmuGrooveCarById and LmuGrooveCarRow. It then writes the
 * envelope's found, source and message values and one line per car row. The state classes hold no
 * logic. Their defaults of -1, -2, empty or DateTime.MinValue mark a value as not yet set, apart
 * from zero or real readings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO.MemoryMappedFiles;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text.Json;

/// <summary>
/// Mutable per-connection tracking state. Numeric fields start at -1 or -1.0, so a real reading of
/// 0 can be told apart from one never received. None of its members check or enforce this
/// themselves.
/// </summary>
class TelemetryTcpState
{
    public double PositionScore { get; set; } = -1.0;

    public int PositionSlot { get; set; } = -1;

    public int PositionIndex { get; set; } = -1;

    public bool PositionResolved { get; set; }

    public int LastSector { get; set; }

    public int LastPrimaryFlag { get; set; }

    public double LastPlayerLapStart { get; set; } = -1.0;

    public double LastPlayerTotalLaps { get; set; } = -1.0;

    public double LastSensorCount { get; set; } = -1.0;

    public double LastWind { get; set; } = -1.0;

    public double LastWeather { get; set; } = -1.0;

    public double LastTimeScale { get; set; } = -1.0;

    /// <summary>
    /// Starts at -2 rather than -1, so its initial value differs from both -1 and every
    /// non-negative iteration number.
    /// </summary>
    public int LastSessionIteration { get; set; } = -2;

    public int LastSectorPlayerIndex { get; set; } = -1;

    public int LastRelativeGap { get; set; } = -1;

    public double LastSessionFixedTime { get; set; } = -1.0;

    /// <summary>
    /// Captures local time when the instance is constructed, not when data arrives. It changes only
    /// when a caller assigns it.
    /// </summary>
    public DateTime UpdatedAt { get; set; } = DateTime.Now;

    public double LastTrackPct { get; set; } = -1.0;

    /// <summary>
    /// Null until a caller assigns a split tracker.
    /// </summary>
    public SectorSplitState? SectorSplit { get; set; }

    /// <summary>
    /// The getter-only collections below can be filled and cleared but never replaced. They all use
    /// OrdinalIgnoreCase, so keys "abc" and "ABC" share one entry.
    /// </summary>
    public HashSet<string> RemoteTrackClusters { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    public Dictionary<string, double> RemoteTrackAnchors { get; } = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);

    public Dictionary<string, double> RemoteTrackLastPct { get; } =
        new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);

    public Dictionary<string, SectorSplitState> RemoteSectorSplits { get; } =
        new Dictionary<string, SectorSplitState>(StringComparer.OrdinalIgnoreCase);
}

/// <summary>
/// Holds one JSON payload with its arrival time. Json starts empty, and UpdatedAt starts at
/// DateTime.MinValue, so any real timestamp compares later than an untouched instance.
/// </summary>
class SectorUdpState
{
    public string Json { get; set; } = "";

    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
}


/// <summary>
/// Per-lap sector timing. Every time starts at -1.0 to mean not yet recorded, and UpdatedAt takes
/// local time at construction.
/// </summary>
class SectorSplitState
{
    public double LastPct { get; set; } = -1.0;

    public double LapStartTime { get; set; } = -1.0;

    public double S1Time { get; set; } = -1.0;

    public double S2Time { get; set; } = -1.0;

    public double LastS1 { get; set; } = -1.0;

    public double LastS2 { get; set; } = -1.0;

    public double LastS3 { get; set; } = -1.0;

    public DateTime UpdatedAt { get; set; } = DateTime.Now;
}

/// <summary>
/// One driver row in a standings list. String and dictionary properties have no initializer and
/// start null. Nullable telemetry fields stay null when no reading exists, which keeps an absent
/// value apart from 0.
/// </summary>
class Pilote
{
    public int Position { get; set; }
    public string Nom { get; set; }
    public string Equipe { get; set; }
    public string EntryName { get; set; }
    public string Numero { get; set; }
    public string Voiture { get; set; }
    public string VehicleName { get; set; }
    public string Categorie { get; set; }
    public bool? ServerScored { get; set; }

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
    public int TelemetryOffset { get; set; }
    public string TelemetryMatchKey { get; set; }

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
    /// Null until assigned. When set, keys are compared case-sensitively, because the map is
    /// created elsewhere with no comparer shown.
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
/// Per-tyre readings. Nullable values stay null when not supplied. SurfaceType, APlat and Detache
/// are non-nullable, so they read as 0 or false when never set.
/// </summary>
class PneuInfo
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

/// <summary>
/// Session-wide values. The array properties are null until assigned, and the nullable ones
/// distinguish an unknown value from 0.
/// </summary>
class SessionInfo
{
    public string Circuit { get; set; }
    public string PlayerName { get; set; }
    public string SessionName { get; set; }
    public string SessionType { get; set; }
    public string SessionPhase { get; set; }
    public int? SessionCode { get; set; }
    public int? NumVehicles { get; set; }
    public string ServerName { get; set; }
    public string LmuServerName { get; set; }
    public string LmuSessionId { get; set; }
    public int? ServerPort { get; set; }
    public string ServerPublicIP { get; set; }
    public uint? ServerPublicIPRaw { get; set; }
    public int? GameMode { get; set; }
    public int? MaxPlayers { get; set; }
    public bool? IsPasswordProtected { get; set; }
    public bool? ServerScored { get; set; }
    public double? StartET { get; set; }
    public string RaceKey { get; set; }
    public string RaceKeySource { get; set; }
    public string RaceFingerprint { get; set; }
    public string RosterHash { get; set; }
    public string RosterSignature { get; set; }
    public string RaceGroupKey { get; set; }
    public string[] RaceKeyDrivers { get; set; }
    public double TempPiste { get; set; }
    public double TempAir { get; set; }
    public double Pluie { get; set; }
    public int DrapeauJauneGlobal { get; set; }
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
/// Pairs one SessionInfo with its ordered list of Pilote rows. Both are null until assigned.
/// </summary>
class RaceData
{
    public SessionInfo Session { get; set; }
    public List<Pilote> Classement { get; set; }
}

partial class Program
{
    /// <summary>
    /// Reads the reply envelope from the JSON file named by the one argument and prints it: found,
    /// source and message, then GameCarType, CarClass and CarName for each car row.
    /// </summary>
    internal static int Main(string[] args)
    {
        // Exactly one argument is accepted. Zero or two arguments print the usage line to standard
        // error and return exit code 1 before any file is touched.
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: LMUreader <envelope.json>");
            return 1;
        }

        LmuGrooveEnvelope envelope;
        // The using block disposes the stream once ReadObject returns. A missing file or malformed
        // JSON throws out of Main, because nothing here catches it. ReadObject returns object, so
        // the cast fixes the result to LmuGrooveEnvelope.
        using (var stream = File.OpenRead(args[0]))
            envelope = (LmuGrooveEnvelope)new DataContractJsonSerializer(typeof(LmuGrooveEnvelope)).ReadObject(stream);

        // Null strings interpolate as empty text. An envelope without "source" therefore prints
        // "source=" with nothing after it.
        Console.WriteLine($"found={envelope.Found} source={envelope.Source} message={envelope.Message}");
        // When "carById" or its "data" key is absent, the property is null. The fallback then
        // yields an empty list and no car lines are printed, for example when the JSON is
        // {"found":false}.
        foreach (var car in envelope.CarById?.Data ?? new List<LmuGrooveCarRow>())
            Console.WriteLine($"GameCarType={car.GameCarType} CarClass={car.CarClass} CarName={car.CarName}");
        // Returns 0 after a successful read, whatever the value of found.
        return 0;
    }

    /// <summary>
    /// Only members marked DataMember are read, and each Name gives the exact JSON key. Keys
    /// missing from the input leave bools false and references or nullable ints null. Keys not
    /// listed here are ignored.
    /// </summary>
    [DataContract]
    class LmuGrooveEnvelope
    {
        [DataMember(Name = "found")]
        public bool Found { get; set; }

        [DataMember(Name = "source")]
        public string Source { get; set; }

        [DataMember(Name = "login")]
        public string Login { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        [DataMember(Name = "serverPause")]
        public string ServerPause { get; set; }

        [DataMember(Name = "needsOtp")]
        public bool NeedsOtp { get; set; }

        [DataMember(Name = "profileReady")]
        public bool ProfileReady { get; set; }

        /// <summary>
        /// Typed as object, so the deserializer decides the runtime type of whatever JSON value
        /// arrives under this key.
        /// </summary>
        [DataMember(Name = "profileStatus")]
        public object ProfileStatus { get; set; }

        /// <summary>
        /// Nullable, so an absent "profileBytes" key reads as null rather than 0.
        /// </summary>
        [DataMember(Name = "profileBytes")]
        public int? ProfileBytes { get; set; }

        [DataMember(Name = "carById")]
        public LmuGrooveCarById CarById { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Wrapper whose only member is the "data" array that Main iterates.
    /// </summary>
    [DataContract]
    class LmuGrooveCarById
    {
        [DataMember(Name = "data")]
        public List<LmuGrooveCarRow> Data { get; set; }
    }

    /// <summary>
    /// One car entry as Main prints it. Every field is declared as string.
    /// </summary>
    [DataContract]
    class LmuGrooveCarRow
    {
        [DataMember(Name = "GameCarType")]
        public string GameCarType { get; set; }

        [DataMember(Name = "SetupUUID")]
        public string SetupUUID { get; set; }

        [DataMember(Name = "CarClass")]
        public string CarClass { get; set; }

        [DataMember(Name = "ClassLimit")]
        public string ClassLimit { get; set; }

        [DataMember(Name = "AvailableTires")]
        public string AvailableTires { get; set; }

        [DataMember(Name = "CarName")]
        public string CarName { get; set; }

        [DataMember(Name = "CarIcon")]
        public string CarIcon { get; set; }

        [DataMember(Name = "CarLogo")]
        public string CarLogo { get; set; }

        [DataMember(Name = "CarModel")]
        public string CarModel { get; set; }

        [DataMember(Name = "CarModelFile")]
        public string CarModelFile { get; set; }

        [DataMember(Name = "CarTextureFolder")]
        public string CarTextureFolder { get; set; }
    }

    /// <summary>
    /// Uses the same keys as LmuGrooveCarRow plus SearchName. GameCarType and CarClass are nullable
    /// ints here instead of strings, so JSON numbers under those keys bind as integers. Absent keys
    /// leave them null.
    /// </summary>
    [DataContract]
    class LmuGrooveCarMeta
    {
        [DataMember(Name = "GameCarType")]
        public int? GameCarType { get; set; }

        [DataMember(Name = "SetupUUID")]
        public string SetupUUID { get; set; }

        [DataMember(Name = "CarClass")]
        public int? CarClass { get; set; }

        [DataMember(Name = "ClassLimit")]
        public string ClassLimit { get; set; }

        [DataMember(Name = "AvailableTires")]
        public string AvailableTires { get; set; }

        [DataMember(Name = "SearchName")]
        public string SearchName { get; set; }

        [DataMember(Name = "CarName")]
        public string CarName { get; set; }

        [DataMember(Name = "CarIcon")]
        public string CarIcon { get; set; }

        [DataMember(Name = "CarLogo")]
        public string CarLogo { get; set; }

        [DataMember(Name = "CarModel")]
        public string CarModel { get; set; }

        [DataMember(Name = "CarModelFile")]
        public string CarModelFile { get; set; }

        [DataMember(Name = "CarTextureFolder")]
        public string CarTextureFolder { get; set; }
    }
}
