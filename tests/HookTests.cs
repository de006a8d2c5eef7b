/*
 * Checks that GameHook.Hook creates exactly one zaltaRix controller that survives a scene change.
 * It also checks that the first run creates the PoseMode folders and a default Settings.txt and
 * plays the welcome cutscene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HookTests
{
    [Fact]
    public void H1_HookCreatesOneControllerKeptOverSceneLoads()
    {
        Host host = new Host();
        GameHook.Hook();
        Assert.Single(Object.FindObjectsOfType<zaltaRix>());
        Assert.Equal("PoseMod_GameObject", host.Mod.name);
        UnityEngine.SceneManagement.SceneManager.LoadScene("HomeScene");
        host.Do("1");
        // After HomeScene loads and one step runs, there must still be a single controller and not
        // a second one.
        Assert.Single(Object.FindObjectsOfType<zaltaRix>());
    }

    [Fact]
    public void H2_StartCreatesFoldersAndSettingsAndPlaysWelcomeScript()
    {
        Host host = new Host("WelcomeScene");
        host.Write("PoseMode/Cutscenes/ModScript/welcome.txt", "PlayerPrefString:Welcomed:yes");
        host.Do("2");
        foreach (string folder in new[] { "Cutscenes/ModScript", "Plugins", "Sounds", "Poses", "Saves", "Phone" })
            Assert.True(Directory.Exists(host.File("PoseMode/" + folder)), folder);
        // The default Settings.txt must hold exactly these lines, ending with an empty one.
        Assert.Equal(new[] { "UseNewMenu:false", "CustomBackground:", "" }, File.ReadAllLines(host.File("PoseMode/Settings.txt")));
        Assert.Equal("yes", PlayerPrefs.GetString("Welcomed"));
    }
}
