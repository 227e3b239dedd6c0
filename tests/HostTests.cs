/*
 * Runs the share button, the frame-time label and the editor distance ruler through the scene.
 * Play.Output swaps Console.Out for a string writer around the steps, so the asserts can read what
 * the code printed. The sharing test lists the PNG files before and after, so it can find the one
 * it made.
 */
using System.IO;
using System.Linq;
using BigGustave;
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void SharingSavesTheScreenAndSendsItWithTheExperience()
    {
        Scene scene = Play.Start();
        // Opened first, so the end of the test can check that sharing puts it back as it found it.
        scene.gui.upgradePanel.SetActive(true);
        scene.player.myStats.totalExp = 1234;
        GameObject shown = scene.share.objectsToEnable[0];
        string[] before = Directory.GetFiles(Application.persistentDataPath, "*.png");

        string output = Play.Output(() =>
        {
            scene.share.share();
            Assert.All(scene.share.objectsToDisable, go => Assert.False(go.activeSelf));
            Assert.True(shown.activeSelf);
            // Ignored: the capture is running.
            scene.share.share();
            // The frames let the capture finish. A single " started " line in the output proves
            // that the second call started nothing.
            Play.Frames(3);
        });

        Assert.True(scene.gui.upgradePanel.activeSelf);
        Assert.True(scene.gui.playerLevelTxt.gameObject.activeSelf);
        Assert.False(scene.gui.guns2Panel.activeSelf);
        Assert.False(shown.activeSelf);
        string file = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png").Except(before));
        // The name is digit groups of four, two, two and six, joined by dashes.
        Assert.Matches(@"[/\\]\d{4}-\d\d-\d\d-\d{6}\.png$", file);
        Png png = Png.Open(File.ReadAllBytes(file));
        Assert.Equal(1920, png.Width);
        Assert.Equal(1080, png.Height);
        Assert.Single(output.Split('\n'), line => line.Contains(" started "));
        Assert.Contains("ACTION_SEND", output);
        Assert.Contains("setType(image/png)", output);
        Assert.Contains("parse(file://" + file + ")", output);
        // The shared text carries the total experience set above.
        Assert.Contains(": 1234 ", output);
    }

    [Fact]
    public void TheFpsLabelShowsTheSmoothedFrameTime()
    {
        Play.Start();
        Play.Frames(120);
        // At 1/60 s a frame, the smoothed time settles at 16.67 ms, shown to one decimal, which
        // gives 60 fps.
        Assert.Contains("16.7 ms (60 fps)", GUI.labels);
    }

    [Fact]
    public void DistanceForEditorLogsBothDistancesAndTheirMean()
    {
        Engine.Clear();
        DistanceForEditor ruler = new GameObject("Ruler").AddComponent<DistanceForEditor>();
        ruler.mainTr = new GameObject("Main").transform;
        ruler.tr1 = new GameObject("One").transform;
        ruler.tr1.position = new Vector3(3f, 4f);
        ruler.tr2 = new GameObject("Two").transform;
        ruler.tr2.position = new Vector3(6f, 8f);

        // One step prints each distance from Main at the origin: (3, 4) gives 5, (6, 8) gives 10,
        // and their mean is 7.5.
        string output = Play.Output(() => Engine.Step(Play.Frame));
        Assert.Equal(new[] { "5", "10", "7.5" }, output.Split('\n', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries));
    }
}
