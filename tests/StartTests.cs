// The start's command language: comments and blank lines are skipped, a bad command prints an error
// line and the run goes on.
using System.IO;
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void BadCommandsPrintAnErrorAndTheRunGoesOn()
    {
        using var play = new Play(1);
        var output = new StringWriter();
        new Host(output).Run(new StringReader("# lobby\n\nfly 3\ntap Nowhere OnClick\nwait soon\nwait 2\ntap GameMainPanel:1 OnClickStartGame\ntap GameMainPanel Missing\nshow"));
        string[] lines = output.ToString().Split('\n');
        Assert.Equal(new[] { "fly 3", "tap Nowhere OnClick", "wait soon", "tap GameMainPanel:1 OnClickStartGame", "tap GameMainPanel Missing" },
            lines.Where(l => l.StartsWith("error: ")).Select(l => l.Substring(7, l.IndexOf(": ", 7) - 7)));
        Assert.Contains("GameMainPanel", lines);
        Assert.Contains("  PlayLabel: Play", lines);
    }
}
