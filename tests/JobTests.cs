/*
 * xUnit tests that feed command lines through Example.Step and check the returned scene reports,
 * the scripts' static fields and the captured console output. The constructor gives every test a
 * fresh scene, whose first frame starts every behaviour and turns cloud scanning on. Scene,
 * console and script state are all static, so parallel runs are off and each test first restores
 * the scripts' static fields from a snapshot.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// A page holds five lines of ten characters, and a line ending in a space shows as a double
    /// space before " | ".
    /// </summary>
    const string OwlPage1 = "TextBox(Clone): 동해물과 백두산이  | 마르고 닳도록 하느 | 님이 보우하사 우리 | 나라 만세 무궁화  | 삼천리 화려강산 대\n";
    const string OwlPage2 = "TextBox(Clone): 한사람 대한으로 길 | 이 보전하세\n";
    /// <summary>
    /// These are screen coordinates with y up: Back and Next at y 95 become GUI y 720 - 95 = 625
    /// once Engine.Frame flips them.
    /// </summary>
    const string Owl = "tap 200 200", Bubble = "tap 200 450", Switch = "tap 1180 620", Back = "tap 460 95", Next = "tap 930 95";
    /// <summary>
    /// Taken once, when the class is first used, before any test changes the fields.
    /// </summary>
    static readonly (FieldInfo, object)[] initial = new[] { typeof(CsOwl), typeof(CsTarget), typeof(CsCloud), typeof(CsButton) }
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Select(f => (f, f.GetValue(null))).ToArray();
    /// <summary>
    /// Receives everything written through print, Debug.Log and the Android stub's calls.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    // The scripts keep their state in static fields: each test starts them from their initial values.
    public JobTests()
    {
        foreach (var (field, value) in initial)
        {
            field.SetValue(null, value);
        }
        Console.SetOut(log);
        Example.Build();
        Engine.Frame();
    }

    /// <summary>
    /// Only the report of the last line is returned.
    /// </summary>
    static string Steps(params string[] lines)
    {
        string seen = "";
        foreach (var line in lines)
        {
            seen = Example.Step(line);
        }
        return seen;
    }

    [Fact]
    public void TapOnOwlOpensAndClosesTheBubble()
    {
        var seen = Steps("found img1", "track TRACKED", Owl);
        Assert.Contains("Owl: owl1", seen);
        Assert.Contains("Dialogue(Clone)", seen);
        Assert.Contains(OwlPage1, seen);
        Assert.Contains("Page(Clone): 1 / 2", seen);

        // A second owl tap closes the bubble, and no clone is left in the report.
        seen = Example.Step(Owl);
        Assert.Contains("Owl: owl2", seen);
        Assert.DoesNotContain("(Clone)", seen);
    }

    [Fact]
    public void TapOnBubbleTurnsPagesAndWrapsRound()
    {
        var seen = Steps("found img1", "track TRACKED", Owl, Bubble);
        Assert.Contains(OwlPage2, seen);
        Assert.Contains("Page(Clone): 2 / 2", seen);

        seen = Example.Step(Bubble);
        Assert.Contains(OwlPage1, seen);
        Assert.Contains("Page(Clone): 1 / 2", seen);

        seen = Steps(Bubble, Owl, Owl, Bubble);
        Assert.Contains(OwlPage2, seen);
        Assert.Contains("Page(Clone): 2 / 2", seen);
    }

    [Theory]
    [InlineData(30, 1, "AAAAAAAAAA | BBBBBBBBBB | CCCCCCCCCC")]
    [InlineData(100, 2, "FFFFFFFFFF | GGGGGGGGGG | HHHHHHHHHH | IIIIIIIIII | JJJJJJJJJJ")]
    [InlineData(101, 3, "K")]
    public void OwlTextIsSplitIntoPagesOfFiveLines(int length, int pages, string lastPage)
    {
        var text = "";
        // Character i is 'A' + i / 10, so each ten-character line repeats one letter. 100
        // characters give ten lines and two full pages, and the 101st character, K, is alone on
        // page 3.
        for (int i = 0; i < length; i++)
        {
            text += (char)('A' + i / 10);
        }
        CsOwl.text = text;
        CsOwl.total = CsOwl.total2 = CsOwl.total3 = "";

        var seen = Steps("found img1", "track TRACKED", Owl);
        Assert.Contains("Page(Clone): 1 / " + pages, seen);
        for (int page = 2; page <= pages; page++)
        {
            seen = Example.Step(Bubble);
            Assert.Contains("Page(Clone): " + page + " / " + pages, seen);
        }
        Assert.Contains("TextBox(Clone): " + lastPage + "\n", seen);
    }

    [Theory]
    [InlineData("DETECTED", "owl1")]
    [InlineData("TRACKED", "owl1")]
    [InlineData("EXTENDED_TRACKED", "owl1")]
    [InlineData("NOT_FOUND", "no texture")]
    public void OwlAnswersTapsOnlyWhileTheTargetIsTracked(string status, string texture)
    {
        // A later NOT_FOUND leaves the owl without its texture, while every other status keeps it.
        var seen = Steps("found img1", "track TRACKED", "track " + status, Owl);
        Assert.Contains("Owl: " + texture, seen);
    }

    [Theory]
    [InlineData("img5", true)]
    [InlineData("uml", true)]
    [InlineData("img4", false)]
    public void CloudResultIsTrackedAndMarksAMatchByItsMetadata(string metaData, bool match)
    {
        // Every result produces "ImageTarget(Clone)"; img5 and uml count as a match, but img4 does
        // not.
        Steps("found " + metaData, "track TRACKED");
        Assert.NotNull(GameObject.Find("ImageTarget(Clone)"));
        Assert.True(CsOwl.TargetCheck);
        Assert.Contains("Metadata value is " + metaData, log.ToString());
        Assert.Equal(match, CsCloud.isCorrect);
    }

    [Fact]
    public void RestartedScanningStopsTrackingEarlierResultsAndAResultWhileOffRestartsIt()
    {
        var cloud = UnityEngine.Object.FindObjectsOfType<CloudRecoBehaviour>()[0];
        Example.Step("found img1");
        // Scanning is turned off and on before the TRACKED report, so the earlier result no longer
        // receives it and TargetCheck stays false.
        cloud.CloudRecoEnabled = false;
        cloud.CloudRecoEnabled = true;
        Example.Step("track TRACKED");
        Assert.False(CsOwl.TargetCheck);

        cloud.CloudRecoEnabled = false;
        // A result that arrives while scanning is off turns scanning back on.
        Example.Step("found img2");
        Assert.True(cloud.CloudRecoEnabled);
    }

    [Fact]
    public void TapOnSwitchTogglesItsTexture()
    {
        Assert.Contains("Switch: switchOff", Example.Step(Switch));
        Assert.Contains("Switch: switchOn", Example.Step(Switch));
    }

    [Fact]
    public void WindowNeedsTheSwitchAndAMatchAndPagesWithinBounds()
    {
        // The first switch tap alone shows no window, and img5 then opens it. Back on the first
        // page and a fifth Next on the last page leave the label unchanged, and another switch tap
        // hides the window.
        Assert.DoesNotContain("window:", Example.Step(Switch));
        var seen = Example.Step("found img5");
        Assert.Contains("window: 수성아트피아", seen);
        Assert.Contains("label: 2007년 5월", seen);
        Assert.Contains("label: 2007년 5월", Example.Step(Back));

        seen = Steps(Next, Next, Next, Next);
        Assert.Contains("label:  가능한 아트센터이다.", seen);
        Assert.Contains("label:  가능한 아트센터이다.", Example.Step(Next));
        Assert.DoesNotContain("window:", Example.Step(Switch));
    }

    [Fact]
    public void AndroidMessageIsLoggedAndAnswered()
    {
        Example.Step("android hello");
        Assert.Contains("str값 : hello", log.ToString());
        Assert.Contains("currentActivity.reData(유니티에서 안드로이드로 데이터 전송)", log.ToString());
    }

    [Fact]
    public void UnreadableLinesAreAnsweredAndSkipped()
    {
        // These are an unknown verb, a point with one number and an undefined status.
        foreach (var line in new[] { "jump", "tap 1", "track 7" })
        {
            Assert.StartsWith("can't read: " + line, Example.Step(line));
        }
    }
}
