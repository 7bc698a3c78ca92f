/*
 * Serializes a reader-side RaceData snapshot with System.Text.Json and deserializes the text into
 * the dashboard's GoNoGo.Http.RaceData, checking that circuit, standings, speed, fuel and tyre
 * values survive the trip.
 */
using System.Text.Json;
using Xunit;

namespace LMUreader.Tests;

public class SnapshotTests
{
    [Fact]
    public void ReaderSnapshotIsReadByTheDashboard()
    {
        var snapshot = new RaceData { Session = new SessionInfo { Circuit = "Le Mans" } };
        var leader = new Pilote { Position = 1, Nom = "Alice", VitesseKmh = 312.5, Carburant = 41.0 };
        leader.Pneus["FL"] = new PneuInfo { Position = "FL", PressionKpa = 172.0, TempMoyenne = 88.5 };
        snapshot.Classement.Add(leader);
        snapshot.Classement.Add(new Pilote { Position = 2, Nom = "Bruno" });

        // The round trip goes through JSON text rather than a shared type, so only property names
        // and value shapes have to agree.
        var read = JsonSerializer.Deserialize<GoNoGo.Http.RaceData>(JsonSerializer.Serialize(snapshot));

        Assert.Equal("Le Mans", read.Session.Circuit);
        Assert.Equal(new[] { "Alice", "Bruno" }, read.Classement.Select(p => p.Nom));
        Assert.Equal(312.5, read.Classement[0].VitesseKmh);
        Assert.Equal(41.0, read.Classement[0].Carburant);
        Assert.Equal(172.0, read.Classement[0].Pneus["FL"].PressionKpa);
        Assert.Equal(88.5, read.Classement[0].Pneus["FL"].TempMoyenne);
        // Fields the reader never set are expected back as null, and the second pilot's tyre map
        // is expected to be empty.
        Assert.Null(read.Classement[0].Pneus["FL"].ViePct);
        Assert.Null(read.Classement[1].VitesseKmh);
        Assert.Null(read.Classement[1].Carburant);
        Assert.Empty(read.Classement[1].Pneus);
    }
}
