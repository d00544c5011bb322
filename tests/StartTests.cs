/*
 * Runs the program on level1.txt with a freshly deleted data folder and captured output. It checks
 * that the pass title is printed, CorrentLevel is saved as "2" and no error line appears.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : World
{
    [Fact]
    public void TheReadmeInputWinsLevelOneAndSavesTheNextLevel()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", "start");
        if (Directory.Exists(data)) Directory.Delete(data, true);
        var output = new StringWriter();

        Program.Run(new StringReader(File.ReadAllText("level1.txt")), output, data);

        Assert.Contains("PassTitle [Untagged] \"Level passed!\"", output.ToString());
        Assert.Equal("2", PlayerPrefs.GetString("CorrentLevel"));
        Assert.DoesNotContain("error:", output.ToString());
    }
}
