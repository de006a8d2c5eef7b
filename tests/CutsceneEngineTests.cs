/*
 * Checks how the cutscene engine steps through a script: one line a frame by default, waits,
 * OneFrame batches, jumps, labels, switches, conditions, random ranges, nested scripts and path
 * limits. Run starts a Host, advances two frames and plays the lines as a script named test; Do
 * then advances it by frames, or presses a key as with "z". Label reads the EventSubtitle text,
 * which the scripts set with UILabelText to show how far they got.
 */
using System;
using Object = UnityEngine.Object;
using System.IO;
using UnityEngine;
using Xunit;

public class CutsceneEngineTests
{
    private static Host Run(params string[] lines) => new Host().Do("2").Play("test", lines);

    private static string Label => Host.Find("EventSubtitle").GetComponent<UILabel>().text;

    [Fact]
    public void C1_ScriptRunsOneLineAFrameUntilEnd()
    {
        Host host = Run("UILabelText:EventSubtitle:one", "UILabelText:EventSubtitle:two", "end", "UILabelText:EventSubtitle:never");
        // The first frame runs only the first line; five more reach the second line and end, and
        // the line after end never runs.
        host.Do("1");
        Assert.Equal("one", Label);
        host.Do("5");
        Assert.Equal("two", Label);
    }

    [Fact]
    public void C1_WaitHoldsTheScriptForItsTime()
    {
        Host host = Run("Wait:0.5", "UILabelText:EventSubtitle:done");
        // Ten frames are not long enough for Wait:0.5, but two more are, so the wait ends between
        // them.
        host.Do("10");
        Assert.Equal("", Label);
        host.Do("2");
        Assert.Equal("done", Label);
    }

    [Fact]
    public void C1_OneFrameRunsLinesInTheSameFrameUntilAWait()
    {
        // With OneFrame on, a and b are set in the first frame, while Wait stops the batch before
        // c.
        Host host = Run("OneFrame:true", "PlayerPrefInt:a:1", "PlayerPrefInt:b:1", "Wait:1", "PlayerPrefInt:c:1");
        host.Do("1");
        Assert.Equal(1, PlayerPrefs.GetInt("b"));
        Assert.Equal(0, PlayerPrefs.GetInt("c"));
    }

    [Fact]
    public void C1_JumpSwitchSkipAndBadLines()
    {
        // If a jump, switch or Skip failed, an err line would set erroemsg; the unknown command
        // and the bad number must not stop the script from reaching Debug.Log.
        Host host = Run("OneFrame:true", "jmp:there", "err:jmp", "label:there", "PlayerPrefInt:k:1", "switch:k:5",
            "err:switch", "NoSuchCommand:1", "Atmosphere:notanumber", "Skip", "err:skip", "lbl:x", "Debug.Log:end", "end");
        host.Do("3");
        Assert.Equal("", host.Mod.erroemsg);
        Assert.Contains("end", Debug.Logged);

        // A jump to a missing label must not leave the script stuck or throw IndexOutOfRange; the
        // last script still runs, and afterwards no module still has CutsceneStarted set.
        host.Play("lost", "jmp:nowhere").Do("2").Play("last", "OneFrame:true", "err:last").Do("2");
        Assert.Equal("last", host.Mod.erroemsg);
        Assert.All(Resources.FindObjectsOfTypeAll<kg_CutsceneModule>(), module => Assert.False(module.CutsceneStarted));
        Assert.DoesNotContain(Debug.Logged, line => line.Contains("IndexOutOfRange"));
    }

    [Fact]
    public void C1_SwitchCapsTheJumpAtItsLimit()
    {
        // With k at 9 and a limit of 1, switch jumps one line, skipping err:one so erroemsg ends
        // as "two"; above, k at 1 under a limit of 5 skips err:switch the same way.
        Host host = Run("OneFrame:true", "PlayerPrefInt:k:9", "switch:k:1", "err:one", "err:two");
        host.Do("1");
        Assert.Equal("two", host.Mod.erroemsg);
    }

    [Fact]
    public void C1_EachIfThatHoldsSkipsOneLine()
    {
        Host host = new Host().Do("2");
        // This setup makes the first list hold: weapon 0 out, heavy weight, Student_1 dead, the
        // clock at 480, Student_1's prompt circle emptied and a reputation of 30.
        host.Mod.Yan.Weapon[0].gameObject.SetActive(true);
        host.Mod.Yan.HeavyWeight = true;
        StudentGlobals.SetStudentDead(1, true);
        Object.FindObjectOfType<ClockScript>().PresentTime = 480;
        Host.Find("Student_1").GetComponent<StudentScript>().Prompt.Circle[0].fillAmount = 0;
        Host.Find("Student_1").GetComponent<StudentScript>().Reputation.Reputation = 30;
        // Each if skips the line after it when its condition holds, so every held condition must
        // skip its err line and every failing one must run its PlayerPrefInt line.
        string[] holds =
        {
            "ppInt:i:0", "ppFloat:f:0", "ppString:s:", "pInt:i:1", "pFloat:f:1", "pString:s:x", "Atmosphere:-1", "Sanity:50",
            "YanNearPoint:0:0:0:1", "YanNearEditObject:100", "EditObjectNearPoint:60:0:50:1", "EditObjectNearOtherObject:Kitten:1",
            "ObjectNearOtherObject:YandereChan:Main Camera:5", "ObjectNearPoint:Kitten:60:0:50:1", "Time:7:9", "Dead:true:Student_1",
            "Exists:Kitten", "PromptPressed:Student_1/Prompt", "StudReputationIsAbove:Student_1:20", "StudReputationIsUnder:Student_2:0",
            "Weapon:0", "Weight", "Weekday:Monday", "Key:z", "Skills:BiologyLevel:4",
        };
        string[] fails =
        {
            "ppInt:i:1", "pInt:i:0", "Atmosphere:1", "YanNearPoint:50:0:0:1", "YanNearEditObject:10", "Time:9:10", "Dead:true:Student_2",
            "Exists:NoSuchObject", "PromptPressed:Student_2/Prompt", "StudReputationIsAbove:Student_2:20", "Weapon:1", "Weekday:Friday", "Key:q",
        };
        var lines = new System.Collections.Generic.List<string> { "OneFrame:true", "EditObject:Kitten" };
        foreach (string condition in holds) { lines.Add("if:" + condition); lines.Add("err:held " + condition); }
        // Colons in the condition become spaces because the PlayerPrefInt line splits its own
        // fields on ':'.
        foreach (string condition in fails) { lines.Add("if:" + condition); lines.Add("PlayerPrefInt:failed " + condition.Replace(':', ' ') + ":1"); }
        host.Play("ifs", lines.ToArray());
        // Pressing z in this frame makes Key:z hold and Key:q fail; OneFrame runs all the ifs
        // within it.
        host.Do("z");
        Assert.Equal("", host.Mod.erroemsg);
        Assert.All(fails, condition => Assert.Equal(1, PlayerPrefs.GetInt("failed " + condition.Replace(':', ' '))));
        Assert.Equal(4, PlayerPrefs.GetInt("BiologyGrade"));
    }

    [Fact]
    public void C1_RangesDrawWithinTheirBounds()
    {
        // The integer draw is expected below its upper bound 4, the float within 0.5 to 0.75; each
        // ? takes the last value drawn of its kind.
        Host host = Run("OneFrame:true", "IntRange:2:4", "FloatRange:0.5:0.75", "PlayerPrefInt:i:?", "Sanity:?");
        host.Do("1");
        Assert.InRange(PlayerPrefs.GetInt("i"), 2, 3);
        Assert.InRange(host.Mod.Yan.Sanity, 0.5f, 0.75f);
    }

    [Fact]
    public void C1_StartCutsceneRunsAnotherScript()
    {
        Host host = new Host().Do("2");
        host.Write("PoseMode/Cutscenes/other.txt", "UILabelText:EventSubtitle:other");
        host.Play("first", "StartCutscene:other:false").Do("3");
        Assert.Equal("other", Label);
    }

    [Fact]
    public void C1_PathsOutsideStreamingAssetsAreRefused()
    {
        Host host = new Host().Do("2");
        // The target sits beside the assets folder under a random name, so a file there could only
        // come from the ../ path.
        string outside = Path.Combine(Path.GetDirectoryName(host.Assets), "outside-" + Guid.NewGuid().ToString("N") + ".txt");
        host.Play("paths", "OneFrame:true", "SaveObjs:../" + Path.GetFileName(outside), "SaveObjs:inside.txt").Do("1");
        Assert.False(File.Exists(outside));
        Assert.True(File.Exists(host.File("inside.txt")));
    }
}
