/*
 * Tests the command-line entry point by running Program.Main in-process with stdout and stderr
 * captured, then checking the exit code and printed text. One test feeds a temporary JSON file and
 * expects an envelope line followed by one line per car; the other passes no arguments and expects
 * a usage message on stderr with a nonzero exit code.
 */
using Xunit;

namespace LMUreader.Tests;

public class ProgramTests
{
    /// <summary>
    /// Swaps the console writers for StringWriters and restores them in finally, so an exception
    /// from Main can't leave later tests writing into captured writers.
    /// </summary>
    static (int Code, string Out, string Err) Run(params string[] args)
    {
        var output = new StringWriter();
        var error = new StringWriter();
        var (oldOut, oldErr) = (Console.Out, Console.Error);
        Console.SetOut(output);
        Console.SetError(error);
        try
        {
            return (Program.Main(args), output.ToString(), error.ToString());
        }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetError(oldErr);
        }
    }

    [Fact]
    public void PrintsTheEnvelopeAndEachCar()
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, """
            {"found": true, "source": "cache", "message": "ok", "profileBytes": 2048,
             "carById": {"data": [
               {"GameCarType": "12", "CarClass": "Hypercar", "CarName": "Porsche 963"},
               {"GameCarType": "34", "CarName": "Oreca 07"}]}}
            """);

        var (code, output, _) = Run(path);
        File.Delete(path);

        Assert.Equal(0, code);
        // The second car has no CarClass, yet its line still prints an empty "CarClass=" field;
        // empty entries are dropped when splitting, so a trailing newline doesn't break the
        // comparison.
        Assert.Equal(new[]
        {
            "found=True source=cache message=ok",
            "GameCarType=12 CarClass=Hypercar CarName=Porsche 963",
            "GameCarType=34 CarClass= CarName=Oreca 07",
        }, output.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void NoArgumentPrintsUsageAndFails()
    {
        var (code, output, error) = Run();

        Assert.NotEqual(0, code);
        Assert.Empty(output);
        Assert.StartsWith("usage:", error);
    }
}
