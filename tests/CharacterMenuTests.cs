/*
 * Drives the mod's character editor through Host, which opens menu pages by number and picks rows
 * with Choose, then checks the listed rows and the selected student's state. Choose(n) acts on
 * Rows[n - 1], so in the first test Choose(3) on a page whose Rows[2] is "6- Kenji Ueda" selects
 * that student. Each test builds its own Host and walks the menus in the order a player would, so
 * a step left out changes which page the following numbers land on.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterMenuTests
{
    /// <summary>Edit Characters > Select a Character, then the row of the list.</summary>
    private static Host Selected(int listRow) => new Host().Menu(1, 1, listRow);

    [Fact]
    public void M2_StudentListPagesSelectsAndPlaces()
    {
        Host host = new Host().Menu(1, 1);
        Assert.Equal("1- Aiko Sato", host.Rows[1]);
        // Choose(6) hits Rows[5], the DOWN entry; five pages bring the list to its last students,
        // 5 to 90.
        host.Choose(6, 6, 6, 6, 6);
        Assert.Equal(new[] { "UP", "5- Yui Mori", "6- Kenji Ueda", "7- Hana Ono", "90- Kaori Endo", "DOWN", "Back" }, host.Rows);
        // On the last page the test expects label 6 of the pray window, counted over all its
        // UILabels, to be dimmed to half alpha.
        Assert.Equal(0.5f, host.Mod.Turtle.PrayWindow.GetComponentsInChildren<UILabel>()[6].color.a);
        // Picking a student returns to the Edit Characters page, which then shows the chosen name
        // in Rows[1].
        host.Choose(3);
        Assert.Equal("Kenji Ueda", host.Mod.EditCharacter.Name);
        Assert.Equal("Kenji Ueda", host.Rows[1]);
        // Reopening the list keeps the page it was left on, so Kaori Endo is still at Rows[4].
        host.Choose(1);
        Assert.Equal("90- Kaori Endo", host.Rows[4]);
        host.Choose(8);
        // Option 3 of the Edit Characters page places the selected student at the player's
        // position, so Yan is moved first to give a known point.
        host.Mod.Yan.transform.position = new Vector3(7, 0, 3);
        host.Choose(3);
        Assert.Equal(new Vector3(7, 0, 3), host.Mod.EditCharacter.transform.position);
    }

    [Fact]
    public void M2_PlaceWithoutAStudentDoesNothing()
    {
        // With nothing selected, Place leaves the row at "None Selected" and Menu at 1, so the
        // page does not change.
        Host host = new Host().Menu(1, 3);
        Assert.Equal("None Selected", host.Rows[1]);
        Assert.Equal(1, host.Mod.Menu);
    }

    [Fact]
    public void M3_ClothesAccessoriesHairAndTextures()
    {
        // Row 2 of the list selects the student whose meshes are named Student_1, as the mesh
        // check below shows.
        Host host = Selected(2);
        StudentScript student = host.Mod.EditCharacter;
        // Page 4 then row 1 moves Schoolwear to 2 and swaps the body mesh to the matching
        // Student_1_Schoolwear2; the three picks after the check bring it back to 1.
        host.Choose(4, 1);
        Assert.Equal(2, student.Schoolwear);
        Assert.Equal("Student_1_Schoolwear2", student.MyRenderer.sharedMesh.name);
        host.Choose(1, 1, 1);
        Assert.Equal(1, student.Schoolwear);

        // Each accessory pick turns its object on; the Rows[3] check expects the phone's name on
        // the accessory page once it is on.
        host.Choose(2, 2);
        Assert.True(student.OccultBook.activeSelf);
        host.Choose(5, 4);
        Assert.True(student.SmartPhone.activeSelf);
        Assert.Equal("Phone", host.Rows[3]);
        host.Choose(3);
        Assert.True(student.Bento.activeSelf);
        host.Choose(5, 4, 4);
        Assert.True(student.Chopsticks[0].activeSelf);
        host.Choose(8);

        // The colour is saved before the hairstyle change so the test can check that switching
        // styles keeps it.
        Color color = student.Cosmetic.HairRenderer.material.color;
        host.Choose(3);
        Assert.Equal(2, student.Cosmetic.Hairstyle);
        Assert.True(student.Cosmetic.FemaleHair[2].activeSelf);
        Assert.False(student.Cosmetic.FemaleHair[1].activeSelf);
        Assert.Equal(color, student.Cosmetic.HairRenderer.material.color);

        host.Choose(4);
        // The expected deltas put the step at 0.05 per count: 4 Y adds 0.2 to red, and after one
        // down 2 X takes 0.1 off green.
        host.Do("up", "up", "up", "4 Y");
        Assert.Equal(color.r + 0.2f, student.Cosmetic.HairRenderer.material.color.r, 3);
        host.Do("down", "2 X");
        Assert.Equal(color.g - 0.1f, student.Cosmetic.HairRenderer.material.color.g, 3);
        host.Choose(8);

        // A 64-wide PNG replaces skin.png so its width tells the new texture apart; materials 0
        // and 2 take it while material 1 stays without a texture.
        File.WriteAllBytes(host.File("skin.png"), Texture2D.BlankPng(64, 32));
        host.Choose(5, 1, 3);
        Assert.Equal(64, student.MyRenderer.materials[0].mainTexture.width);
        Assert.Equal(64, student.MyRenderer.materials[2].mainTexture.width);
        Assert.Null(student.MyRenderer.materials[1].mainTexture);
    }

    [Fact]
    public void M4_EditModeAnimationsAndCustomPose()
    {
        Host host = Selected(2);
        StudentScript student = host.Mod.EditCharacter;
        // Entering edit mode is expected to set Stop and turn off Pathfinding.canMove before any
        // animation is chosen.
        host.Choose(5, 1);
        Assert.True(student.Stop);
        Assert.False(student.Pathfinding.canMove);

        host.Choose(2);
        // The animation list starts with Stop and UP, then the clip names; after paging, rows past
        // the last clip are left blank, as the later check expects.
        Assert.Equal(new[] { "Stop", "UP", "f02_idle_00", "f02_walk_00", "f02_run_00" }, host.Rows[..5]);
        host.Choose(2, 4);
        Assert.True(student.CharacterAnimation.IsPlaying("f02_run_00"));
        host.Choose(1);
        Assert.False(student.CharacterAnimation.isPlaying);
        host.Choose(2, 2, 2);
        Assert.Equal(new[] { "f02_wave_00", "f02_laugh_00", "" }, host.Rows[2..5]);
        host.Choose(8);

        host.Choose(4, 2);
        // Thirty picks of row 6 page to the end of the bone list, which ends at eye_Left and
        // eye_Right.
        for (int i = 0; i < 30; i++) host.Choose(6);
        Assert.Equal(new[] { "UP", "RightForeArmRoll", "RightHand", "eye_Left", "eye_Right" }, host.Rows[..5]);
        host.Choose(5);
        Assert.Equal("Bone: eye_Right", host.Rows[1]);
        host.Choose(2);
        Assert.Equal("eye_Right", host.Rows[4]);
        host.Choose(5, 5);

        // FindBone looks the bone up by name under the student, so the assertions read the live
        // transform the pose page moves.
        Transform bone = host.Mod.FindBone(student.gameObject, "eye_Right");
        host.Do("up", "up", "up", "3 Y");
        // The expected value is 0.1 plus three Y steps of 0.005; the later keys bring it back to
        // 0.1, and Choose(5) then zeroes the whole local position.
        Assert.Equal(0.1f + 0.015f, bone.localPosition.y, 3);
        host.Do("down", "down", "2 Y", "up", "up", "X");
        Assert.Equal(0.1f, bone.localPosition.y, 3);
        host.Choose(5);
        Assert.Equal(Vector3.zero, bone.localPosition);
    }

    [Fact]
    public void M4_SaveAndLoadPose()
    {
        Host host = Selected(2);
        StudentScript student = host.Mod.EditCharacter;
        Transform hips = host.Mod.FindBone(student.gameObject, "Hips");
        hips.localPosition = new Vector3(1, 2, 3);
        // The saved file holds one line per bone, 27 here, each starting with the bone's name and
        // a slash, Hips first.
        host.Choose(5, 4, 1, 1);
        string[] pose = File.ReadAllLines(host.File("PoseMode/Poses/Pose_0.txt"));
        Assert.Equal(27, pose.Length);
        Assert.StartsWith("Hips/", pose[0]);

        hips.localPosition = Vector3.zero;
        // Loading lists Pose_0, the list is still there after option 5, and picking the pose puts
        // Hips back at (1, 2, 3) after it was zeroed.
        host.Choose(2);
        Assert.Equal("Pose_0", host.Rows[1]);
        host.Choose(5);
        Assert.Equal("Pose_0", host.Rows[1]);
        host.Choose(2);
        Assert.Equal(new Vector3(1, 2, 3), hips.localPosition);
    }

    [Fact]
    public void M4_LoadPoseWithNoPoseFilesShowsTheCrashPageAndBackLeavesIt()
    {
        // With no pose files the load list is blank between UP and DOWN; picking a blank row shows
        // the Crash! page, and Back returns to Edit Characters.
        Host host = Selected(2).Choose(5, 4, 1, 2);
        Assert.Equal(new[] { "UP", "", "", "", "DOWN" }, host.Rows[..5]);
        host.Choose(2);
        Assert.Equal("Crash!", host.Rows[1]);
        host.Choose(8);
        Assert.Equal("Edit Characters", host.Rows[0]);
    }
}
