/*
 * Pairs one SessionInfo with a Pilote list, both created non-null.
 */
namespace LMUreader;

class RaceData
{
    public SessionInfo         Session     { get; set; } = new();
    public List<Pilote>        Classement  { get; set; } = [];
}
