/*
 * Runs short cutscene scripts through Host and checks what each command did to the scene, the
 * player and files written under the host's folder. Each script line is a command name followed by
 * colon-separated arguments. Host.Script starts a script from the given lines and Play starts
 * another named one; Do then runs frames or keys, so checks after it see lines that had to wait.
 * Most tests pack many commands into one script in order, so an early command that fails changes
 * the state the later ones work on.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;
using Object = UnityEngine.Object;

public class CutsceneCommandTests
{
    [Fact]
    public void C2_PlayerCommands()
    {
        // Atmosphere 30 then DecAtmosphere 5 gives 25, and Sanity 80 then DecSanity 10 gives 70,
        // as asserted below.
        Host host = Host.Script("Atmosphere:30", "DecAtmosphere:5", "Sanity:80", "DecSanity:10", "YanCanMove:false", "HUD:false",
            "TimePaused:true", "TimeText:Noon", "SetTime:720", "YanHair:2", "OpenTexture:tex.png", "YanUniformTex:2", "YanSetUniform:2",
            "YanEmptyHands", "DestroyYanPantys", "Shape:Yan:0:50", "LayerToYan:Kitten", "FlyCamera:true", "FirstPersonCam:true",
            "SanityBasedKills:true", "SetGameOver");
        YandereScript yan = host.Mod.Yan;
        Assert.Equal(25f, Object.FindObjectOfType<StudentManagerScript>().Atmosphere);
        Assert.Equal(70f, yan.Sanity);
        Assert.False(yan.CanMove);
        // HUD:false is expected both to turn off the heart camera and to hide the demon portal's
        // HUD object.
        Assert.False(yan.HeartCamera.enabled);
        Assert.False(Object.FindObjectOfType<DemonPortalScript>().HUD.activeSelf);
        ClockScript clock = yan.Police.Clock;
        Assert.True(clock.StopTime);
        Assert.Equal("Noon", clock.TimeText);
        Assert.Equal(720f, clock.PresentTime);
        Assert.True(yan.Hairstyles[2].activeSelf);
        Assert.False(yan.Hairstyles[1].activeSelf);
        // 8 is the width the tests expect from tex.png, so it shows the opened texture reached
        // uniform material 0.
        Assert.Equal(8, yan.MyRenderer.materials[0].mainTexture.width);
        Assert.Equal("YandereUniform2", yan.MyRenderer.sharedMesh.name);
        // DestroyYanPantys removes the Panties object, so looking it up by name gives null.
        Assert.Null(Host.Find("Panties"));
        Assert.Equal(50f, yan.MyRenderer.BlendShapeWeights[0]);
        Assert.Equal(13, Host.Find("Kitten").layer);
        Assert.True(host.Mod.FreeCam);
        Assert.True(Host.Find("FirstPersonCamera").activeSelf);
        Assert.True(yan.SanityBased);
        // SetGameOver is checked through three effects: the heartbroken camera, the game-over
        // music flag and the f02_down_22 animation.
        Assert.True(yan.ShoulderCamera.HeartbrokenCamera.activeSelf);
        Assert.True(yan.Jukebox.GameOverPlayed);
        Assert.True(yan.CharacterAnimation.IsPlaying("f02_down_22"));
    }

    [Fact]
    public void C2_PathfindingHandsThePlayerToAIPathAndBack()
    {
        // YanPathsu hands movement to pathfinding and turns the player's script off; YanContwol
        // later gives control back and reenables both the script and its character controller.
        Host host = Host.Script("YanPathsu:0:0:10");
        YandereScript yan = host.Mod.Yan;
        Assert.False(yan.enabled);
        host.Do("20");
        Assert.Equal(1f, yan.transform.position.z, 3);
        host.Play("back", "YanContwol").Do("1");
        Assert.True(yan.enabled);
        Assert.True(yan.MyController.enabled);
    }

    [Fact]
    public void C3_PlayerAnimationCommands()
    {
        // YanReplaceAnim makes f02_newWalk_00 a state playing the f02_down_22 clip, and the walk
        // speed command then lands on that state, as the speed 2 check shows.
        Host host = Host.Script("YanAddNew", "YanReplaceAnim:f02_newWalk_00:f02_down_22", "YanSetAnimWeight:f02_down_22:0.5",
            "YanExistingAnimationSpeed:f02_down_22:3", "YanSetAnimLoop:f02_down_22:1", "YandereAnimation.Layer:f02_down_22:2",
            "Walk_YanExistingAnimationSpeed:2", "YanSetIdleAnim:f02_down_22", "YanPlayExistingAnimation:delinquentIdle_01", "YanListAnims");
        Animation anims = host.Mod.Yan.CharacterAnimation;
        // YanAddNew is expected to add clips of other characters, such as delinquent and
        // headmaster animations, to the player.
        Assert.NotNull(anims["delinquentWalk_05"]);
        Assert.NotNull(anims["headmasterIdle"]);
        Assert.NotNull(anims["f02_laugh_00"]);
        Assert.Equal("f02_down_22", anims["f02_newWalk_00"].clip.name);
        Assert.Equal(2f, anims["f02_newWalk_00"].speed);
        AnimationState down = anims["f02_down_22"];
        // One tuple compares the weight 0.5, speed 3, looping wrap and layer 2 set by the four
        // commands.
        Assert.Equal((0.5f, 3f, WrapMode.Loop, 2), (down.weight, down.speed, down.wrapMode, down.layer));
        Assert.Equal("f02_down_22", host.Mod.Yan.IdleAnim);
        Assert.True(anims.IsPlaying("delinquentIdle_01"));
        // YanListAnims writes the state names to a file named "Yana nims.txt" in the host folder.
        Assert.Contains("headmasterIdle", File.ReadAllLines(host.File("Yana nims.txt")));
        // A separate script stops the animations after the checks above, leaving none playing.
        host.Play("stop", "YanStopExistingAnimation").Do("1");
        Assert.False(anims.isPlaying);
    }

    [Fact]
    public void C4_ObjectCommands()
    {
        // Order matters here: Kitten is scaled to 2 before Duplicate, so Kitten2 starts with that
        // scale, and Tail is renamed before SaveChilds writes the tree.
        Host host = Host.Script("RefPosition:Kitten:1:2:3", "RefRotation3:Kitten:0:90:0", "RefScale:Kitten:2:2:2", "Duplicate:Kitten:Kitten2",
            "Attach2:SCP:Kitten:false", "RenameRefChild:Kitten:Tail:Tail2", "ActivateChild:Kitten:Collar:true",
            "DuplicateChild:Kitten:Collar:Collar2", "SetLayer:Kitten2:5", "AddRigidbody:Kitten2", "Physics.Add:Kitten2:0.1:0.2:0.3:0:-1:0",
            "Physics.Gravity:Kitten2:0:-2:0", "SaveChilds:childs.txt:Kitten", "SaveParents:parents.txt:TailTip",
            "GetGameObjectInfos:Kitten2", "ListAllObjectAnims:Headmaster", "ListSceneObjects", "Destroy:Nemesis");
        GameObject kitten = Host.Find("Kitten");
        Assert.Equal(new Vector3(1, 2, 3), kitten.transform.position);
        Assert.Equal(new Vector3(2, 2, 2), Host.Find("Kitten2").transform.localScale);
        Assert.Equal(90f, kitten.transform.eulerAngles.y, 3);
        // Attach2 with false parents SCP under Kitten and zeroes its local position rather than
        // keeping its world position.
        Assert.Same(kitten.transform, Host.Find("SCP").transform.parent);
        Assert.Equal(Vector3.zero, Host.Find("SCP").transform.localPosition);
        Assert.True(kitten.transform.Find("Collar").gameObject.activeSelf);
        // SaveChilds writes Kitten and then its descendants depth first, each child's subtree
        // before the next child, with SCP last as the child added most recently; SaveParents walks
        // from TailTip up to the root.
        Assert.Equal(new[] { "Kitten", "Collar", "Tail2", "TailTip", "SCP" }, File.ReadAllLines(host.File("childs.txt")));
        Assert.Equal(new[] { "TailTip", "Tail2", "Kitten" }, File.ReadAllLines(host.File("parents.txt")));
        Assert.Equal("Name:Kitten2", File.ReadAllLines(host.File("Kitten2 Infos.txt"))[0]);
        // Holder gets two children with the same name, so Attach5 is checked to move every one of
        // them, not just the first match; Holder ends with none.
        GameObject holder = new GameObject("Holder");
        new GameObject("Collar").transform.parent = holder.transform;
        new GameObject("Collar").transform.parent = holder.transform;
        host.Play("attach", "Attach5:Kitten:Holder").Do("1");
        Assert.Equal(0, holder.transform.childCount);
        Assert.Contains("headmasterIdle", File.ReadAllLines(host.File("Headmaster Animations.txt")));
        Assert.Contains("Kitten2", File.ReadAllLines(host.File("SchoolScene Objects.txt")));
        Assert.Equal(5, Host.Find("Kitten2").layer);
        Assert.NotNull(Host.Find("Kitten2").GetComponent<Rigidbody>());
        // Physics.Add is expected to give Kitten2 a DynamicBone, whose m_Gravity Physics.Gravity
        // then sets.
        Assert.Equal(new Vector3(0, -2, 0), Host.Find("Kitten2").GetComponent<DynamicBone>().m_Gravity);
        Assert.Equal("Collar2", Host.Find("Collar2").name);
        Assert.Null(Host.Find("Nemesis"));
        // No stray empty object named "New Game Object", holding only its Transform, may be left
        // behind by the commands.
        Assert.DoesNotContain(Object.FindObjectsOfType<GameObject>(), g => g.name == "New Game Object" && g.GetComponents<Component>().Length == 1);
    }

    [Fact]
    public void C4_SmoothMovesHoldTheScriptUntilTheTarget()
    {
        // The err line waits behind the smooth moves: right after the script starts erroemsg is
        // still empty, and only once Kitten reaches 60,0,60 does it become "arrived".
        Host host = Host.Script("SmoothPosition:Kitten:60:0:60:10", "SmoothRotation3:Kitten:0:90:0:10", "err:arrived");
        Assert.Equal("", host.Mod.erroemsg);
        host.Do("60");
        Assert.Equal(new Vector3(60, 0, 60), Host.Find("Kitten").transform.position);
        Assert.Equal("arrived", host.Mod.erroemsg);

        // A far target with speed 2 over 400 frames checks that a long move still reaches x 100
        // before the err line runs.
        host.Play("far", "SmoothPosition:Kitten:100:0:0:2", "SmoothRotation3:Kitten:0:170:0:2", "err:far").Do("400");
        Assert.Equal(100f, Host.Find("Kitten").transform.position.x, 3);
        Assert.Equal("far", host.Mod.erroemsg);
    }

    [Fact]
    public void C4_MovesGoTowardTheirTarget()
    {
        // Only the distance, to one decimal, and the positive x and z side are checked, not an
        // exact point.
        Host host = Host.Script("RefMoveSomething:YandereChan:Kitten:1:4");
        host.Do("30");
        Vector3 position = host.Mod.Yan.transform.position;
        Assert.Equal(4f, position.magnitude, 1);
        Assert.True(position.x > 0 && position.z > 0);
    }

    [Fact]
    public void C5_TextureAndColourCommands()
    {
        // Each texture command uses the 8-wide tex.png, so a width of 8 shows which material a
        // command reached; NullTexture2 runs last and clears material 1 of Student_1 while Texture
        // set material 0.
        Host host = Host.Script("OpenTexture:tex.png", "OpenTexture2:tex.png", "Texture:0:Student_1", "SubTextures2:0:Hair_1",
            "RefTexture:1:Student_3:tex.png", "MergeTex", "StudTex:Student_4:2", "SetStudentFaceTexture:Student_5:tex.png",
            "SetStudentFaceTexture:Student_2:tex.png", "SetStudentFaceTexture:Teacher_90:tex.png", "SetStudentBodyTexture:Teacher_90:tex.png",
            "RendererColor:Hair_1:1:0:0", "SkinnedMeshColor:Student_2Body:0:0:1", "ChangeMaterialShader.ThroughFind:Hair_1:0:Toon",
            "ChangeShaderFloat.ThroughFind:Hair_1:0:_Gloss:0.5", "StudentBlush:Student_1:0.7", "AllLabelsColor:0:1:0",
            "RenderAmbientLight:0.1:0.2:0.3:1", "Outlines.Add:Kitten", "Outlines.Color:Kitten:1:0:0", "NullTexture2:1:Student_1");
        Assert.Equal(8, Host.Student(1).MyRenderer.materials[0].mainTexture.width);
        Assert.Null(Host.Student(1).MyRenderer.materials[1].mainTexture);
        Material hair = Host.Find("Hair_1").GetComponent<Renderer>().materials[0];
        Assert.Equal(8, hair.mainTexture.width);
        Assert.Equal(Color.red, hair.color);
        Assert.Equal("Toon", hair.shader.name);
        Assert.Equal(0.5f, hair.GetFloat("_Gloss"));
        Assert.Equal(8, Host.Student(3).MyRenderer.materials[1].mainTexture.width);
        Assert.Same(Host.Student(4).Cosmetic.UniformTexture, Host.Student(4).MyRenderer.materials[2].mainTexture);
        Assert.Equal(8, Host.Student(5).Cosmetic.FaceTexture.width);
        // Student_2's face is checked at index Cosmetic.FaceID rather than a fixed material slot.
        Assert.Equal(8, Host.Student(2).MyRenderer.materials[Host.Student(2).Cosmetic.FaceID].mainTexture.width);
        // Teacher_90 is found by name; both its texture commands are checked, on materials 1 and
        // 0.
        Renderer teacher = Host.Find("Teacher_90").GetComponent<StudentScript>().MyRenderer;
        Assert.Equal(8, teacher.materials[1].mainTexture.width);
        Assert.Equal(8, teacher.materials[0].mainTexture.width);
        Assert.Equal(new Color(0, 0, 1), Host.Student(2).MyRenderer.materials[0].color);
        Assert.Equal(0.7f, Host.Student(1).MyRenderer.materials[2].GetFloat("_BlendAmount"));
        // AllLabelsColor is checked on the EventSubtitle label only.
        Assert.Equal(new Color(0, 1, 0), Host.Find("EventSubtitle").GetComponent<UILabel>().color);
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 1), RenderSettings.ambientLight);
        Assert.Equal(Color.red, Host.Find("Kitten").GetComponent<OutlineScript>().color);
    }

    [Fact]
    public void C6_BundleAndModelCommands()
    {
        // Two frames run before the bundle file is written and the script played, as in the engine
        // tests' Run helper.
        Host host = new Host().Do("2");
        // Each line of bundle.txt names an asset type, a name and its parts; leading spaces nest a
        // line under the one above, so Pouch sits under Spine, Hips and Armature of dancer.
        host.Write("PoseMode/bundle.txt", "GameObject hat MeshRenderer", "GameObject dancer Animation=dance1,dance2",
            " Armature", "  Hips", "   Spine", "    Pouch", " DancerBody SkinnedMeshRenderer", "AnimationClip wave 2", "PostProcessingProfile dark", "PostProcessingProfile light");
        // OneFrame:true runs the whole list in one frame, so a single Do of 1 is enough to reach
        // end.
        host.Play("bundles", "OneFrame:true", "AssetBundle.CreateFromFile:PoseMode/bundle.txt", "AssetBundle.LoadAsync:hat",
            "NewAsset2:Hat1:1:2:3:0:90:0", "AssetBundle.LoadAsync:dancer", "NewAsset:Dancer1", "NewAsset:Dancer2", "AttachSkinnedMeshWithPrefix:Dancer2:S_", "SkinMeshChange", "AssetBundle.Unload",
            "CharacterAddAnimations:PoseMode/bundle.txt:Student_1", "PostProcessing.Profile:PoseMode/bundle.txt:dark",
            "ModelAttacher:Dancer1:Student_2", "HairToYan2:fHair_3:yanhair", "DoStudHair2:Student_2:Hair_3",
            "DeliYanHair:FemaleDelinquentHair1", "DoStudAccessory:Student_1:0:true", "ListHairs", "end").Do("1");
        Assert.Equal(new Vector3(1, 2, 3), Host.Find("Hat1").transform.position);
        Assert.Equal("DancerBody", host.Mod.Yan.MyRenderer.sharedMesh.name);
        Assert.True(Host.Student(1).CharacterAnimation["wave"].wrapMode == WrapMode.Loop);
        Assert.Equal("dark", Object.FindObjectOfType<PostProcessingBehaviour>().profile.name);
        host.Play("light", "PostProcessing.Profile:PoseMode/bundle.txt:light").Do("1");
        Assert.Equal("light", Object.FindObjectOfType<PostProcessingBehaviour>().profile.name);
        // ModelAttacher is expected to put a bone named Hips under Student_2's own Hips.
        Assert.Contains(host.Mod.FindBone(Host.Student(2).gameObject, "Hips").Cast<Transform>(), bone => bone.name == "Hips");
        // AttachSkinnedMeshWithPrefix gives Spine the S_ prefix, while the check finds Pouch still
        // under it by its own name.
        Assert.Equal("Pouch", Host.Find("S_Spine").transform.GetChild(0).name);
        Assert.Same(host.Mod.Yan.Head, Host.Find("yanhair").transform.parent);
        // DoStudHair2 moves the player's Hairstyles[3] under Student_2's head.
        Assert.Same(Host.Student(2).Head, host.Mod.Yan.Hairstyles[3].transform.parent);
        Assert.Same(host.Mod.Yan.Head, Host.Find("FemaleDelinquentHair1").transform.parent);
        Assert.Same(Host.Student(1).Head, host.Mod.Yan.ClubAccessories[0].transform.parent);
        // ListHairs writes hairs.txt with Hair_0 on its first line.
        Assert.Equal("Hair_0", File.ReadAllLines(host.File("hairs.txt"))[0]);
    }
}
