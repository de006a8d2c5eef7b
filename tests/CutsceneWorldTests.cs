/*
 * Runs cutscene commands through Host.Script, which takes one command per argument, and then
 * checks the objects, globals and files each command is expected to change. Between checks the
 * host is advanced with Host.Do, and Host.Play starts a further named script on the same host, so
 * later checks see the state left by earlier steps. Commands address scene objects by name, such
 * as Student_1 or Kitten. The assertions read those same objects back through Host.Student and
 * Host.Find. The plugin test uses PluginProbe, which lives in this same assembly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Xunit;
using Object = UnityEngine.Object;

public class CutsceneWorldTests
{
    [Fact]
    public void C7_StudentCommands()
    {
        Host host = Host.Script("CharacterToEdit:Student_1:true", "SetClothing:Student_2:4", "SetUniform:Student_3:2", "HairColor:Student_1:1:0:0",
            "HairStyle:Student_4:3", "SetAccessory:Student_5:5:true", "RightEyeColor:Student_1:0:1:0", "Private2:Student_2:true",
            "CharacterAddNew:Student_2", "CharacterAnimationPlay:Student_2:delinquentWalk_03", "CharacterSetWalkAnim:Student_3:f02_run_00",
            "CharacterSetPesonality:Student_3:0", "ChangeDestinationLocation:Student_3:1:5:0:5", "ChangeScheduleDestinationTarget:Student_4:1:7:0:7:0:90:0",
            "ChangeDestinationName:Student_4:0:Roof", "RefPathfinding:Student_5:Kitten", "RefPathfindingSpeed:Student_5:4",
            "Pathfinding.Enabled:Student_5:true", "PromptLabelText:Student_1/Prompt:0:Talk", "DecReputation:Student_1:5",
            "SetStudentName:4:Renamed", "SpawnStudent:33:New Girl", "KillCharacter:Student_6", "WitnessMurder:Student_7:true",
            "InvokeStudentMethod:Student_3:GetDestinations", "StudentAnimation.Weight:Student_1:f02_walk_00:0.5", "StopSpying:Spy", "ChangeShoes2:Student_7");
        // CharacterToEdit with true both stops Student_1 and turns off its pathfinding movement.
        Assert.True(Host.Student(1).Stop);
        Assert.False(Host.Student(1).Pathfinding.canMove);
        // SetClothing:Student_2:4 is expected to swap the body mesh to the one named JudoGi, and
        // SetUniform:Student_3:2 to FemaleUniform2.
        Assert.Equal("JudoGi", Host.Student(2).MyRenderer.sharedMesh.name);
        Assert.Equal("FemaleUniform2", Host.Student(3).MyRenderer.sharedMesh.name);
        // The HairColor arguments 1:0:0 map to red, green and blue, which gives Color.red;
        // RightEyeColor with 0:1:0 gives pure green below.
        Assert.Equal(Color.red, Host.Student(1).Cosmetic.HairRenderer.material.color);
        Assert.True(Host.Student(4).Cosmetic.MaleHair[3].activeSelf);
        Assert.True(Host.Student(5).Pen.activeSelf);
        Assert.Equal(new Color(0, 1, 0), Host.Student(1).Cosmetic.RightEyeRenderer.material.color);
        // Private2 with true both marks Student_2 private and stops it from talking.
        Assert.True(Host.Student(2).Private);
        Assert.False(Host.Student(2).CanTalk);
        Assert.True(Host.Student(2).CharacterAnimation.IsPlaying("delinquentWalk_03"));
        Assert.Equal("f02_run_00", Host.Student(3).WalkAnim);
        // CharacterSetPesonality with index 0 maps to PersonaType.Heroic.
        Assert.Equal(PersonaType.Heroic, Host.Student(3).Persona);
        // ChangeDestinationLocation:Student_3:1:5:0:5 moves destination slot 1 to (5,0,5). The
        // schedule variant below also sets that slot's rotation, which is checked as a yaw of 90
        // to three decimal places.
        Assert.Equal(new Vector3(5, 0, 5), Host.Student(3).Destinations[1].position);
        Assert.Equal(new Vector3(7, 0, 7), Host.Student(4).Destinations[1].position);
        Assert.Equal(90f, Host.Student(4).Destinations[1].eulerAngles.y, 3);
        Assert.Equal("Roof", Host.Student(4).ScheduleBlocks[0].destination);
        // The prompt label text is expected with five leading spaces before Talk.
        Assert.Equal("     Talk", Host.Student(1).Prompt.Label[0].text);
        // DecReputation:Student_1:5 is expected to leave the reputation at exactly -5.
        Assert.Equal(-5f, Host.Student(1).Reputation.Reputation);
        // SetStudentName writes into JsonScript's student data, while SpawnStudent names the live
        // StudentManagerScript entry at index 33.
        Assert.Equal("Renamed", Object.FindObjectOfType<JsonScript>().Students[4].Name);
        Assert.Equal("New Girl", Object.FindObjectOfType<StudentManagerScript>().Students[33].Name);
        // KillCharacter is checked both in StudentGlobals and on the student object itself.
        Assert.True(StudentGlobals.GetStudentDead(6));
        Assert.True(Host.Student(6).Dead);
        // WitnessMurder makes Student_7 a corpse witness, enables its witness camera and gives its
        // subtitle some text.
        Assert.Equal(StudentWitnessType.Corpse, Host.Student(7).Witnessed);
        Assert.True(Host.Student(7).WitnessCamera.MyCamera.enabled);
        Assert.NotEqual("", Host.Student(7).Subtitle.Label.text);
        Assert.Equal(0.5f, Host.Student(1).CharacterAnimation["f02_walk_00"].weight);
        Assert.True(Host.Find("Spy").GetComponent<SpyScript>().Ended);
        Assert.True(Host.Student(7).ShoeRemoval.ShoesOn);
        host.Do("1");
        // After one step, Student_3's current destination must be the very object held in
        // Destinations[0], because Assert.Same compares references.
        Assert.Same(Host.Student(3).Destinations[0], Host.Student(3).CurrentDestination);
        host.Do("20");
        // Twenty steps later Student_5, which was sent toward Kitten at speed 4, is expected to be
        // between 3.9 and 4.3 units from (15,0,10) and on its +x side.
        Assert.InRange(Vector3.Distance(new Vector3(15, 0, 10), Host.Student(5).transform.position), 3.9f, 4.3f);
        Assert.True(Host.Student(5).transform.position.x > 15);
    }

    [Fact]
    public void C8_SoundAndVideoCommands()
    {
        // PlaySound2 plays hi.wav at (1,2,3), and that play is recorded in
        // AudioSource.PlayedAtPoint. PlaySound3 gives Kitten a clip, and the AudioSource.*
        // commands act on the source that AddToThing attached to Nemesis.
        Host host = Host.Script("PlaySound2:hi.wav:1:2:3", "PlaySound3:hi.wav:false:Kitten:0.5", "AddToThing.AudioSource:Nemesis",
            "OpenWWW:PoseMode/Sounds/hi.wav", "WaitForWWW.MMM", "AudioSource.clip.ToWWW", "AudioSource.volume:0.25", "AudioSource.Play",
            "Memory.Monitor:AudioSource", "DisposeWWW", "MusicVolume:0.3", "PlayVideo:clip.mp4");
        Assert.Contains(AudioSource.PlayedAtPoint, p => p.clip.name == "hi" && p.point == new Vector3(1, 2, 3));
        AudioSource kitten = Host.Find("Kitten").GetComponent<AudioSource>();
        // The 0.5 passed to PlaySound3 is expected back as the length of Kitten's clip, to three
        // decimal places.
        Assert.Equal(0.5f, kitten.clip.length, 3);
        Assert.True(kitten.isPlaying);
        Assert.Equal(0.25f, Host.Find("Nemesis").GetComponent<AudioSource>().volume);
        // MusicVolume sets the Volume field on JukeboxScript.
        Assert.Equal(0.3f, Object.FindObjectOfType<JukeboxScript>().Volume);
        VideoPlayer video = Camera.main.GetComponent<VideoPlayer>();
        // A bare file name given to PlayVideo is resolved under PoseMode/Videos, and the
        // VideoPlayer is put on the main camera.
        Assert.EndsWith("PoseMode/Videos/clip.mp4", video.url);
        Assert.True(video.isPlaying);
        host.Do("15");
        // After fifteen steps, the audio sources the script added to Kitten and Nemesis are
        // expected to be removed again, not just stopped.
        Assert.Null(Host.Find("Kitten").GetComponent<AudioSource>());
        Assert.Null(Host.Find("Nemesis").GetComponent<AudioSource>());
        // StopVideo runs as a separate script named stop and removes the VideoPlayer component
        // from the main camera.
        host.Play("stop", "StopVideo").Do("2");
        Assert.Null(Camera.main.GetComponent<VideoPlayer>());
    }

    [Fact]
    public void C9_ScreenCommands()
    {
        // DisplayImage takes a file, a position, a size and a name. The name logo is how
        // DisplayImage.Change and RemoveDisplayedImage find that image later.
        Host host = Host.Script("UILabelText:EventSubtitle:hello", "SubtitleColor:1:0:0:1", "SubtitleSize:2:2:2", "Subtitle2Text:demon",
            "DisplayImage:tex.png:10:20:100:50:logo", "SetImageSize:0:0:0.5:0.25", "DisplayImageFromSize:tex.png:small",
            "DisplayImage.Change:logo:tex.png", "PhoneIconEnabled:1", "ScreenShot", "ScreenShot");
        host.Do("1");
        Assert.Equal(Color.red, host.Mod.Subtitle.color);
        Assert.Equal(new Vector3(2, 2, 2), host.Mod.Subtitle.transform.localScale);
        Assert.Equal("demon", host.Mod.Subtitle2.text);
        // GUI.Drawn records each drawn rectangle with its text; the tex.png entry reports the
        // texture as 8x4.
        Assert.Contains(GUI.Drawn, d => d.rect.x == 10 && d.rect.width == 100 && d.text == "[image tex.png 8x4]");
        Assert.Contains(GUI.Drawn, d => d.rect.width == 640 && d.rect.height == 320);
        // PhoneIconEnabled:1 leaves phone icon 1 at half alpha.
        Assert.Equal(0.5f, host.Mod.Yan.PauseScreen.PhoneIcons[1].color.a);
        // Screenshots are written to Photographs under the host folder with a running number; only
        // the first file is checked, although two screenshots are taken.
        Assert.True(File.Exists(host.File("Photographs/PoseMode_1.png")));
        host.Play("remove", "RemoveDisplayedImage:logo").Do("2");
        // Removing logo by name must drop its draw and still leave the 640-wide image drawn.
        Assert.DoesNotContain(GUI.Drawn, d => d.rect.x == 10);
        Assert.Contains(GUI.Drawn, d => d.rect.width == 640);
    }

    [Fact]
    public void C10_WorldCommands()
    {
        // TimeScale and DecTimeScale run in order, so 0.5 minus 0.25 leaves a time scale of 0.25.
        Host host = Host.Script("Fence", "LockDoorAt:10:0:10", "OpenDoorAt:-10:0:10", "Gravity.Set:0:-3:0", "TimeScale:0.5", "DecTimeScale:0.25",
            "WorldLight.Brightness:0.2", "Light.Create:Lamp:Spot:45:12", "Light.Color:Lamp:1:0:0", "Grayscale.desaturation:0.7",
            "Camera.intensity:3", "FadeScreen:true", "RainySky", "Pathfinding.Update", "RemoveDebugMenu", "RemoveEastereggMenu",
            "SaveClassSeat", "ClassSeatPosition:1:2:3");
        Assert.True(Object.FindObjectOfType<RooftopScript>().Fence.activeSelf);
        DoorScript[] doors = Object.FindObjectsOfType<DoorScript>();
        // LockDoorAt and OpenDoorAt pick a door by position: the door at (10,0,10) is Door_1 and
        // the one at (-10,0,10) is Door_2.
        Assert.True(doors.Single(d => d.name == "Door_1").Locked);
        Assert.True(doors.Single(d => d.name == "Door_2").Open);
        Assert.Equal(new Vector3(0, -3, 0), Physics.gravity);
        Assert.Equal(0.25f, Time.timeScale);
        Assert.Equal(0.2f, Object.FindObjectOfType<ClockScript>().MainLight.intensity);
        Light lamp = Host.Find("Lamp").GetComponent<Light>();
        // Light.Create takes a name, a light type, a spot angle and a range; Light.Color then
        // finds the same light by that name.
        Assert.Equal((LightType.Spot, 45f, 12f, Color.red), (lamp.type, lamp.spotAngle, lamp.range, lamp.color));
        Assert.Equal(0.7f, host.Mod.Yan.SelectGrayscale.desaturation);
        Assert.Equal(5f, Camera.main.GetComponents<Vignetting>()[2].intensity);
        // RainySky is expected to switch the skybox to the player's SlenderSkybox material.
        Assert.Same(host.Mod.Yan.SlenderSkybox, RenderSettings.skybox);
        // Pathfinding.Update is expected to cause exactly one AstarPath scan.
        Assert.Equal(1, Object.FindObjectOfType<AstarPath>().Scans);
        Assert.Null(Object.FindObjectOfType<DebugMenuScript>());
        // Unity's == treats a destroyed object as null, but Assert.Null checks only the raw
        // reference, so the == form is what passes for a menu that is destroyed while still being
        // referenced.
        Assert.True(host.Mod.Yan.EasterEggMenu == null);
        // ClassSeatPosition moves TeleportSpot_2 to the given coordinates.
        Assert.Equal(new Vector3(1, 2, 3), Host.Find("TeleportSpot_2").transform.position);
    }

    [Fact]
    public void C11_FlowAndDataCommands()
    {
        Host host = Host.Script("SetEditObject:Kitten", "RefOldEditSystem:Kitten", "SaveScene:a", "RefPosition:Kitten:9:9:9", "LoadScene:save_a",
            "PlayerPrefFloat:f:1.5", "PlayerPrefString:s:x", "ModifySkills:Chemistry:3", "EnablePoseModMenu:false",
            "Key:j:keyed:true", "AtTimeStartEvent:7.5:timed", "Notification:hello");
        // The keyed and timed cutscene files are written after the script that registers them has
        // run, and before the key press and clock change that start them.
        host.Write("PoseMode/Cutscenes/keyed.txt", "PlayerPrefInt:keyed:1", "DecAtmosphere:1");
        host.Write("PoseMode/Cutscenes/timed.txt", "PlayerPrefInt:timed:1");
        // Kitten is expected back at (60,0,50), so LoadScene:save_a has undone the RefPosition
        // move to (9,9,9) made after SaveScene:a.
        Assert.Equal(Vector3.zero, Host.Find("Kitten").transform.position - new Vector3(60, 0, 50));
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("f"));
        // ModifySkills:Chemistry:3 is stored as the ChemistryGrade player pref.
        Assert.Equal(3, PlayerPrefs.GetInt("ChemistryGrade"));
        host.Do("x");
        // After EnablePoseModMenu:false, pressing x leaves pose mode off.
        Assert.False(host.Mod.PoseMode);
        host.Do("j", "3", "j", "3");
        Assert.Equal(1, PlayerPrefs.GetInt("keyed"));
        // j is pressed twice, yet SchoolAtmosphere is -1 rather than -2, so the keyed cutscene's
        // DecAtmosphere:1 is expected to take effect only once.
        Assert.Equal(-1f, PlayerPrefs.GetFloat("SchoolAtmosphere"));
        // With PresentTime set to 451, the cutscene registered by AtTimeStartEvent is expected to
        // have run after three more steps.
        Object.FindObjectOfType<ClockScript>().PresentTime = 451;
        host.Do("3");
        Assert.Equal(1, PlayerPrefs.GetInt("timed"));

        host.Play("level", "LoadLevel:HomeScene").Do("2");
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        // LoadLevel takes a scene name. LoadLevel2:3 is expected to end in SchoolScene, with
        // Turtle once more pointing at the AquariumMesh object.
        host.Play("level2", "LoadLevel2:3").Do("3");
        Assert.Equal("SchoolScene", SceneManager.GetActiveScene().name);
        Assert.Equal("AquariumMesh", host.Mod.Turtle.name);
        // OpenMenu turns pose mode on from a script.
        host.Play("menu", "OpenMenu").Do("1");
        Assert.True(host.Mod.PoseMode);
    }

    [Fact]
    public void C11_InvokeMethodExCallsAPluginAndReportsItsErrors()
    {
        Host host = new Host().Do("2");
        // The test assembly is copied in as probe.dll, so InvokeMethodEx can load PluginProbe from
        // it.
        File.Copy(typeof(PluginProbe).Assembly.Location, host.File("PoseMode/Plugins/probe.dll"));
        // A fresh GUID names the output file, so a file left in the temp folder by an earlier run
        // cannot satisfy the check.
        string mark = Guid.NewGuid().ToString("N");
        // Plugin debugging is enabled before the call to the absent method Missing, whose failure
        // is expected to appear in the mod's erroemsg text.
        host.Play("plugin", "OneFrame:true", "InvokeMethodEx:probe.dll:PluginProbe:Run:" + mark, "PlayerPrefInt:EnableCutscenePluginDebug:1",
            "InvokeMethodEx:probe.dll:PluginProbe:Missing", "end").Do("1");
        Assert.EndsWith(mark, File.ReadAllText(Path.Combine(Path.GetTempPath(), mark)));
        Assert.Contains("Missing", host.Mod.erroemsg);
    }

    [Fact]
    public void C12_FinalLevelLaunchesTheDemonsAtThePlayer()
    {
        // LoadLevel:Final is expected to spawn 20 InvertedSphere clones, turn noclip on, set the
        // atmosphere to -90 and switch to the SlenderSkybox.
        Host host = Host.Script("LoadLevel:Final");
        Assert.Equal(20, Object.FindObjectsOfType<Transform>().Count(t => t.name == "InvertedSphere(Clone)"));
        Assert.True(host.Mod.YanNoclip);
        Assert.Equal(-90f, Object.FindObjectOfType<StudentManagerScript>().Atmosphere);
        Assert.Same(host.Mod.Yan.SlenderSkybox, RenderSettings.skybox);
        // Steps one at a time and stops as soon as a quit is requested; if no quit comes within
        // 400 steps, the assertion fails.
        for (int i = 0; i < 400 && !Engine.QuitRequested; i++) host.Do("1");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void C12_AMissIsDestroyedAfterTwentySeconds()
    {
        Host host = Host.Script("LoadLevel:Final");
        host.Do("1");
        // The player is moved 5000 units up after the first step. After 401 steps the sphere must
        // have moved, no quit may be requested, and no kg_AttackEffect may remain.
        host.Mod.Yan.transform.position = new Vector3(0, 5000, 0);
        Vector3 sphere = Host.Find("InvertedSphere(Clone)").transform.position;
        host.Do("401");
        Assert.NotEqual(sphere, Host.Find("InvertedSphere(Clone)").transform.position);
        Assert.False(Engine.QuitRequested);
        Assert.Empty(Object.FindObjectsOfType<kg_AttackEffect>());
    }
}

public static class PluginProbe
{
    /// <summary>
    /// Writes its whole argument to a temp file named after the argument's last colon-separated
    /// field; for example, "a:b:c" is written to a file named c.
    /// </summary>
    public static void Run(string line) => File.WriteAllText(Path.Combine(Path.GetTempPath(), line.Split(':')[^1]), line);
}
