/*
 * Starts the host in chosen scenes and checks behavior at the scene level. The tests cover the l
 * key in WelcomeScene and the home, yan and per-level ModScript cutscenes each running once. They
 * also cover the debug switches made when the school is set up, and the backquote key closing the
 * menu and setting up again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    [Fact]
    public void B1_WelcomeSceneKeyLLoadsLoadingScene()
    {
        Host host = new Host("WelcomeScene");
        host.Do("1", "l", "1");
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void B2_HomeScriptPlaysOnce()
    {
        Host host = new Host("HomeScene");
        host.Write("PoseMode/Cutscenes/ModScript/home.txt", "DecAtmosphere:1");
        host.Do("10");
        // Ten steps leave the atmosphere at -1, so home.txt ran exactly once.
        Assert.Equal(-1f, PlayerPrefs.GetFloat("SchoolAtmosphere"));
    }

    [Fact]
    public void B3_SchoolSetUpSwitchesDebugContentOnOnceAndPlaysYanScript()
    {
        Host host = new Host();
        host.Write("PoseMode/Cutscenes/ModScript/yan.txt", "UILabelText:EventSubtitle:set up");
        GameObject weapons = Object.FindObjectOfType<DebugEnablerScript>().StandWeapons;
        host.Do("3");
        zaltaRix mod = host.Mod;
        Assert.True(GameGlobals.Debug);
        Assert.True(weapons.activeSelf);
        Assert.Null(Object.FindObjectOfType<DebugEnablerScript>());
        Assert.False(Object.FindObjectOfType<DebugMenuScript>().MissionMode);
        Assert.Equal("set up", Host.Find("EventSubtitle").GetComponent<UILabel>().text);
        Assert.Equal("AquariumMesh", mod.Turtle.name);
        Assert.NotNull(mod.Subtitle2);
        Assert.NotNull(mod.TrashCan);
        // The ranges 1..9 and 10.. leave indices 0 and 9 of SpecialsRefs unchecked.
        Assert.All(mod.SpecialsRefs[1..9], special => Assert.NotNull(special));
        Assert.All(mod.SpecialsRefs[10..], special => Assert.NotNull(special));
        Assert.Equal("Hips", mod.Bones[0]);
    }

    [Fact]
    public void B4_LevelScriptPlaysOnce()
    {
        Host host = new Host("HomeScene");
        host.Write("PoseMode/Cutscenes/ModScript/home.txt", "DecAtmosphere:1");
        host.Write("PoseMode/Cutscenes/ModScript/HomeScene.txt", "DecAtmosphere:2");
        host.Do("10");
        // home.txt subtracts 1 and HomeScene.txt subtracts 2, and -3 results only if each ran
        // exactly once.
        Assert.Equal(-3f, PlayerPrefs.GetFloat("SchoolAtmosphere"));
    }

    [Fact]
    public void B5_BackquoteClosesTheMenuAndRunsTheSetUpAgain()
    {
        Host host = new Host();
        host.Write("PoseMode/Cutscenes/ModScript/yan.txt", "DecAtmosphere:1");
        host.Do("2", "x");
        Assert.True(host.Mod.PoseMode);
        host.Do("`", "2");
        Assert.False(host.Mod.PoseMode);
        Assert.False(host.Mod.Turtle.Show);
        Assert.False(host.Mod.LevelRestarted);
        // A value of -2 means yan.txt ran at the first setup and once more after the backquote.
        Assert.Equal(-2f, PlayerPrefs.GetFloat("SchoolAtmosphere"));
        host.Do("x", "down");
        // Reopening starts again from row 0, so one down press gives row 1.
        Assert.Equal(1, host.Mod.Selected);
    }
}
