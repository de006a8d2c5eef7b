/*
 * Walks the pose menus with Host.Menu and Host.Choose, which take one-based row numbers for each
 * level. For example, Menu(5) picks Fly with Camera from the main rows. Host.Rows holds the row
 * texts of the current menu, so many checks read back the labels a choice leaves on screen.
 * host.Do also takes composite entries such as "5 Y" or "3 Vertical=1". Wav builds the small sound
 * file that the voice test plays.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneMenuTests
{
    [Fact]
    public void M5_SelectSpecialActivatesAndSelectsIt()
    {
        Host host = new Host();
        host.Do("2");
        // Special 1 is turned off first, so the test can see that choosing it turns it back on.
        host.Mod.SpecialsRefs[1].SetActive(false);
        host.Menu(2, 1, 3);
        Assert.True(host.Mod.SpecialsRefs[1].activeSelf);
        Assert.Equal("RivalChan", host.Rows[1]);

        host.Choose(1, 1);
        Assert.Equal("Osana Najimi", host.Rows[1]);
        // Sixteen picks of row 5 are expected to bring the list to Delinquent 5, Nemesis and
        // Megami in rows 1 to 3.
        for (int i = 0; i < 16; i++) host.Choose(5);
        Assert.Equal(new[] { "Delinquent 5", "Nemesis", "Megami" }, host.Rows[1..4]);
    }

    [Fact]
    public void M5_OsanaSpawnsStudent33()
    {
        Host host = new Host();
        // Happy is fetched before the menu runs, so the test still holds it after the spawn
        // deactivates it.
        GameObject happy = Host.Find("Happy");
        host.Menu(2, 1, 2);
        // Spawning Osana fills slot 33 with an enabled prompt. It also enables the bento and marks
        // it carried, and the row falls back to None Selected.
        StudentScript osana = Object.FindObjectOfType<StudentManagerScript>().Students[33];
        Assert.Equal("Osana Najimi", osana.Name);
        Assert.True(osana.Prompt.enabled);
        Assert.False(happy.activeSelf);
        Assert.True(Object.FindObjectOfType<BentoScript>().enabled);
        Assert.True(Object.FindObjectOfType<BentoScript>().Prompt.Carried);
        Assert.Equal("None Selected", host.Rows[1]);
    }

    [Fact]
    public void M5_OldEditTransformAndFindComponents()
    {
        Host host = new Host();
        host.Menu(2, 1, 5, 5, 3);
        GameObject kitten = host.Mod.EditObjectRef[0];
        Assert.Equal("Kitten", kitten.name);
        host.Choose(3, 3);
        // Kitten must carry exactly one kg_OldEditScript after this choice.
        Assert.Single(kitten.GetComponents<kg_OldEditScript>());

        host.Mod.Yan.transform.position = new Vector3(1, 2, 3);
        // Row 5 here is expected to move the edited object to the player's position.
        host.Choose(4, 5);
        Assert.Equal(new Vector3(1, 2, 3), kitten.transform.position);
        host.Choose(4);
        // Row 4 duplicates the object, so two names start with Kitten. The edit reference must
        // also be at (1,2,3).
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("Kitten")));
        Assert.Equal(new Vector3(1, 2, 3), host.Mod.EditObjectRef[0].transform.position);

        // The reference is pointed back at the original Kitten, so the component browser below
        // starts from it.
        host.Mod.EditObjectRef[0] = kitten;
        host.Choose(8, 2, 5, 2);
        // The browser lists UP, then the object, then its children. Picking 5 and 5 keeps this
        // view, 5 and 4 moves to TailTip, and 5 and 1 lists the parent chain TailTip, Tail,
        // Kitten.
        Assert.Equal(new[] { "UP", "Kitten", "Collar", "Tail" }, host.Rows[..4]);
        host.Choose(5, 5);
        Assert.Equal(new[] { "UP", "Kitten", "Collar", "Tail" }, host.Rows[..4]);
        host.Choose(5, 4);
        Assert.Equal("TailTip", host.Rows[1]);
        host.Choose(5, 1);
        Assert.Equal(new[] { "UP", "TailTip", "Tail", "Kitten" }, host.Rows[..4]);
    }

    [Fact]
    public void M6_StuffTimeAtmosphereCutscenesAndEffects()
    {
        Host host = new Host();
        ClockScript clock = Object.FindObjectOfType<ClockScript>();
        host.Menu(3, 1);
        // Entering Stuff stops the clock.
        Assert.True(clock.StopTime);
        float time = clock.PresentTime;
        host.Do("down", "5 Y");
        // "5 Y" on the time row must add exactly 1 to PresentTime. "2 X" on the next row must set
        // the atmosphere to -20, which the row text then shows.
        Assert.Equal(time + 1f, clock.PresentTime, 3);
        host.Do("down", "2 X");
        Assert.Equal(-20f, Object.FindObjectOfType<StudentManagerScript>().Atmosphere);
        Assert.Equal("Atmosphere: -20", host.Rows[2]);

        host.Write("PoseMode/Cutscenes/Intro.txt", "UILabelText:EventSubtitle:intro");
        host.Choose(4);
        // The cutscene list shows file names without the .txt extension, and playing Intro sets
        // the EventSubtitle text.
        Assert.Equal("Intro", host.Rows[1]);
        host.Choose(2).Do("1");
        Assert.Equal("intro", Host.Find("EventSubtitle").GetComponent<UILabel>().text);

        host.Choose(8, 3, 5, 1, 1);
        // The effect rows enable grayscale at 1.5 desaturation, set the third Vignetting on the
        // main camera to intensity 1, and switch the skybox.
        Assert.True(host.Mod.Yan.SelectGrayscale.enabled);
        host.Do("down", "3 Y");
        Assert.Equal(1.5f, host.Mod.Yan.SelectGrayscale.desaturation);
        host.Choose(8, 3, 5, 2);
        host.Do("down", "down", "2 Y");
        Assert.Equal(1f, Camera.main.GetComponents<Vignetting>()[2].intensity);
        host.Choose(8, 3, 5, 5);
        Assert.Same(host.Mod.Yan.SlenderSkybox, RenderSettings.skybox);
    }

    [Fact]
    public void M7_SaveAndLoadSceneOfMarkedObjects()
    {
        Host host = new Host();
        host.Menu(2, 1, 5, 5, 3, 3);
        GameObject kitten = Host.Find("Kitten");
        kitten.transform.position = new Vector3(4, 5, 6);
        kitten.transform.Find("Tail").localScale = new Vector3(2, 2, 2);
        host.Choose(8, 4, 1);
        // The save file starts with a line "1", then a line beginning "Kitten/", then "4".
        string[] save = File.ReadAllLines(host.File("PoseMode/save_0.txt"));
        Assert.Equal("1", save[0]);
        Assert.StartsWith("Kitten/", save[1]);
        Assert.Equal("4", save[2]);

        kitten.transform.position = Vector3.zero;
        kitten.transform.Find("Tail").localScale = Vector3.one;
        for (int i = 0; i < 6; i++) host.Write("PoseMode/Cutscenes/c" + i + ".txt", "end");
        host.Choose(8, 3, 4, 6, 6, 8, 4, 2);
        Assert.Equal(new[] { "UP", "save_0", "" }, host.Rows[..3]);
        // The save_0 row is found by its position in Rows rather than by a fixed number. Loading
        // it must restore both Kitten's position and Tail's scale.
        host.Choose(System.Array.IndexOf(host.Rows, "save_0") + 1);
        Assert.Equal(new Vector3(4, 5, 6), kitten.transform.position);
        Assert.Equal(new Vector3(2, 2, 2), kitten.transform.Find("Tail").localScale);
    }

    [Fact]
    public void M7_ScreenHidesAndShowsThePlayerAndTheHud()
    {
        Host host = new Host();
        YandereScript yan = Object.FindObjectOfType<YandereScript>();
        host.Menu(4, 3, 1);
        // This path first hides the player, leaving no body mesh and hairstyle 1 off. Picking row
        // 1 restores the YandereUniform mesh, the hairstyle and the normal eye scale.
        Assert.Null(yan.MyRenderer.sharedMesh);
        Assert.False(yan.Hairstyles[1].activeSelf);
        host.Choose(1);
        Assert.Equal("YandereUniform", yan.MyRenderer.sharedMesh.name);
        Assert.True(yan.Hairstyles[1].activeSelf);
        Assert.Equal(Vector3.one, yan.LeftEye.localScale);
        host.Choose(5);
        // Row 5 switches the rotation mode shown in row 4 to Quaternion.
        Assert.Equal("Rotation by: Quaternion", host.Rows[4]);
        host.Choose(2);
        // Row 2 turns off the heart camera and the UI camera and leaves pose mode.
        Assert.False(yan.HeartCamera.enabled);
        Assert.False(yan.UICamera.gameObject.activeSelf);
        Assert.False(host.Mod.PoseMode);
    }

    [Fact]
    public void M8_FlyCameraMovesNamesTheHitSelectsItAndPhotographs()
    {
        Host host = new Host();
        host.Menu(5);
        YandereScript yan = host.Mod.Yan;
        Assert.True(host.Mod.FreeCam);
        Assert.True(yan.CinematicCamera.activeSelf);
        host.Do("3 Vertical=1");
        // Vertical input of 1 is expected to put the cinematic camera at z -2, written as -3 + 1.
        // GUICollider and GUIRigidBody name the hit object, TrashCan.
        Assert.Equal(-3f + 1f, yan.CinematicCamera.transform.position.z, 3);
        Assert.Equal("TrashCan", host.Mod.GUICollider);
        Assert.Equal("TrashCan", host.Mod.GUIRigidBody);
        // After Y, X, X the hit TrashCan is the edit object and a photograph exists; B then ends
        // free flight and lets the player move.
        host.Do("Y", "X", "X");
        Assert.Equal("TrashCan", host.Mod.EditObjectRef[0].name);
        Assert.True(File.Exists(host.File("Photographs/PoseMode_1.png")));
        host.Do("B");
        Assert.False(host.Mod.FreeCam);
        Assert.True(yan.CanMove);
    }

    [Fact]
    public void M9_M10_GuiOverlayAndNoclip()
    {
        Host host = new Host();
        host.Write("PoseMode/Settings.txt", "UseNewMenu:false", "gui_StartingAddress:100");
        host.Menu(4, 3, 4, 3);
        // With gui_StartingAddress at 100, the overlay is expected to draw x at y 120 and rx at y
        // 180.
        Assert.Contains(GUI.Drawn, d => d.rect.y == 120 && d.text == "x 0");
        Assert.Contains(GUI.Drawn, d => d.rect.y == 180 && d.text == "rx 0");
        host.Do("4 Horizontal=1.5");
        // Horizontal input of 1.5 is expected to move the player to x 2, and the overlay text
        // follows that change.
        Assert.Equal(2f, host.Mod.Yan.transform.position.x, 3);
        Assert.Contains(GUI.Drawn, d => d.rect.y == 120 && d.text == "x 2");
        host.Choose(5);
        // Row 5 adds an rw line at y 240.
        Assert.Contains(GUI.Drawn, d => d.rect.y == 240 && d.text.StartsWith("rw "));
    }

    [Fact]
    public void M11_SubtitleScaleAndVoiceFollowTheDistance()
    {
        Host host = new Host();
        host.Do("2");
        // A one-second WAV is written for PlaySound5 to play from Happy.
        File.WriteAllBytes(host.File("PoseMode/Sounds/hi.wav"), Wav(1f));
        host.Play("voice", "PlaySound5:hi.wav:Happy:0:true:false");
        host.Do("1");
        host.Mod.Yan.transform.position = new Vector3(0, 0, 22);
        host.Do("1");
        // At z 22 both the subtitle scale and the voice volume are expected to be 0.4, and at z 50
        // the subtitle scale is expected to be zero.
        Assert.Equal(0.4f, host.Mod.Subtitle.transform.localScale.x, 3);
        Assert.Equal(0.4f, host.Mod.VoiceClip.GetComponent<AudioSource>().volume, 3);
        host.Mod.Yan.transform.position = new Vector3(0, 0, 50);
        host.Do("1");
        Assert.Equal(Vector3.zero, host.Mod.Subtitle.transform.localScale);
    }

    [Fact]
    public void M12_PortraitIsWrittenAfterOneAndAHalfSecondsThenLoadingScene()
    {
        Host host = new Host();
        // The pose line starts with the bone name and holds slash-separated values; its 0.5 shows
        // up below as the Hips local y.
        host.Write("PoseMode/Poses/Smile.txt", "Hips/0.000/0.000/0.000/1.000/1.000/1.000/1.000/0.000/0.500/0.000");
        host.Do("2").Play("first", "Portrait.Create:Student_2:Smile");
        // The second portrait, of Student_1, is started 20 steps after the first one.
        host.Do("20").Play("portrait", "Portrait.Create:Student_1:Smile");
        host.Do("1");
        StudentScript student = Host.Find("Student_1").GetComponent<StudentScript>();
        // The subject is moved to (0,100,0), and an orthographic PortraitCamera is created.
        Assert.Equal(new Vector3(0, 100, 0), student.transform.position);
        Assert.Equal(0.5f, host.Mod.FindBone(student.gameObject, "Hips").localPosition.y);
        Assert.True(Object.FindObjectsOfType<Camera>().Last(c => c.name == "PortraitCamera").orthographic);
        host.Do("28");
        // Neither portrait exists after 28 more steps. Student_1.png must appear within 3 further
        // steps, and after 5 more the active level is LoadingScene.
        Assert.False(File.Exists(host.File("Portraits/Student_1.png")));
        Assert.False(File.Exists(host.File("Portraits/Student_2.png")));
        host.Do("3");
        Assert.True(File.Exists(host.File("Portraits/Student_1.png")));
        host.Do("5");
        Assert.Equal("LoadingScene", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds an in-memory 8-bit mono PCM WAV at 8000 Hz, with a 44-byte header and rate × seconds
    /// zero bytes of data. For 1 second that gives 8000 data bytes and an 8044-byte file.
    /// </summary>
    public static byte[] Wav(float seconds)
    {
        int rate = 8000, size = (int)(rate * seconds);
        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        // BinaryWriter writes each ASCII char as one byte. The RIFF size counts everything after
        // that field: 36 more header bytes plus the data.
        w.Write("RIFF".ToCharArray()); w.Write(36 + size); w.Write("WAVEfmt ".ToCharArray());
        // The format chunk holds size 16, PCM tag 1, one channel, and the sample rate. The byte
        // rate equals the rate because each sample is one byte; block align is 1 and there are 8
        // bits per sample.
        w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8);
        w.Write("data".ToCharArray()); w.Write(size); w.Write(new byte[size]);
        return s.ToArray();
    }
}
