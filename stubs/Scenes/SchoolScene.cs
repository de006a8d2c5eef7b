// Stand-in for the host game's SchoolScene: every object the mod looks up by name or by type,
// filled so that the mod's set-up and jobs reach their results. Plain placeholders, no art.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.PostProcessing;

public static class SchoolScene
{
    private static readonly string[] SkeletonPaths =
    {
        "Hips", "Hips/LeftUpLeg", "Hips/LeftUpLeg/LeftLeg", "Hips/LeftUpLeg/LeftLeg/LeftFoot", "Hips/LeftUpLeg/LeftLeg/LeftFoot/LeftToes",
        "Hips/RightUpLeg", "Hips/RightUpLeg/RightLeg", "Hips/RightUpLeg/RightLeg/RightFoot", "Hips/RightUpLeg/RightLeg/RightFoot/RightToes",
        "Hips/Spine", "Hips/Spine/Spine1", "Hips/Spine/Spine1/Spine2", "Hips/Spine/Spine1/Spine2/Spine3",
        "Hips/Spine/Spine1/Spine2/LeftBreastRENAMED", "Hips/Spine/Spine1/Spine2/RightBreastRENAMED",
        "Hips/Spine/Spine1/Spine2/Spine3/LeftShoulder", "Hips/Spine/Spine1/Spine2/Spine3/LeftShoulder/LeftArm",
        "Hips/Spine/Spine1/Spine2/Spine3/LeftShoulder/LeftArm/LeftArmRoll", "Hips/Spine/Spine1/Spine2/Spine3/LeftShoulder/LeftArm/LeftArmRoll/LeftForeArm",
        "Hips/Spine/Spine1/Spine2/Spine3/LeftShoulder/LeftArm/LeftArmRoll/LeftForeArm/LeftForeArmRoll",
        "Hips/Spine/Spine1/Spine2/Spine3/LeftShoulder/LeftArm/LeftArmRoll/LeftForeArm/LeftForeArmRoll/LeftHand",
        "Hips/Spine/Spine1/Spine2/Spine3/Neck", "Hips/Spine/Spine1/Spine2/Spine3/Neck/Head",
        "Hips/Spine/Spine1/Spine2/Spine3/Neck/Head/eye_Left", "Hips/Spine/Spine1/Spine2/Spine3/Neck/Head/eye_Right",
        "Hips/Spine/Spine1/Spine2/Spine3/RightShoulder", "Hips/Spine/Spine1/Spine2/Spine3/RightShoulder/RightArm",
        "Hips/Spine/Spine1/Spine2/Spine3/RightShoulder/RightArm/RightArmRoll", "Hips/Spine/Spine1/Spine2/Spine3/RightShoulder/RightArm/RightArmRoll/RightForeArm",
        "Hips/Spine/Spine1/Spine2/Spine3/RightShoulder/RightArm/RightArmRoll/RightForeArm/RightForeArmRoll",
        "Hips/Spine/Spine1/Spine2/Spine3/RightShoulder/RightArm/RightArmRoll/RightForeArm/RightForeArmRoll/RightHand",
    };

    public static readonly string[] StudentNames = { "", "Aiko Sato", "Ren Kato", "Mei Ito", "Sora Abe", "Yui Mori", "Kenji Ueda", "Hana Ono" };

    private static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    private static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true) where T : Component, new()
        => Obj(name, parent, x, y, z, active).AddComponent<T>();

    private static Material[] Materials(string prefix, int count)
    {
        Material[] m = new Material[count];
        for (int i = 0; i < count; i++) m[i] = new Material((Shader)null) { name = prefix + "_" + i };
        return m;
    }

    private static Animation Animated(GameObject g, params string[] clips)
    {
        Animation a = g.AddComponent<Animation>();
        // Here each clip's length is set by hand. In Unity, AnimationClip.length is read-only and
        // comes from the clip's keyframes, so this assignment works only with this stub's clip.
        foreach (string c in clips) a.AddClip(new AnimationClip { name = c, length = 2f }, c);
        return a;
    }

    /// <summary>The 29 bones of zaltaRix.Bones (and two breast bones) under parent/PelvisRoot.</summary>
    private static Transform Skeleton(Transform parent)
    {
        Transform pelvis = Obj("PelvisRoot", parent, 0, 1, 0).transform;
        foreach (string path in SkeletonPaths)
        {
            int slash = path.LastIndexOf('/');
            Transform at = slash < 0 ? pelvis : pelvis.Find(path.Substring(0, slash));
            Obj(path.Substring(slash + 1), at, 0, 0.1f, 0);
        }
        return pelvis;
    }

    private static SkinnedMeshRenderer Body(Transform parent, string name)
    {
        SkinnedMeshRenderer r = Add<SkinnedMeshRenderer>(name + "Body", parent);
        r.sharedMesh = new Mesh { name = name + "Uniform" };
        r.materials = Materials(name, 3);
        return r;
    }

    public static void Build()
    {
        // The player
        YandereScript yan = Add<YandereScript>("YandereChan", null, 0, 0, 0);
        yan.tag = "Player";
        yan.gameObject.AddComponent<CharacterController>();
        yan.MyController = yan.GetComponent<CharacterController>();
        yan.Character = Obj("Character", yan.transform);
        yan.CharacterAnimation = Animated(yan.Character, "f02_idleShort_00", "f02_newWalk_00", "f02_newSprint_00", "f02_down_22");
        Transform pelvis = Skeleton(yan.Character.transform);
        yan.Head = pelvis.Find("Hips/Spine/Spine1/Spine2/Spine3/Neck/Head");
        yan.LeftEye = yan.Head.Find("eye_Left");
        yan.RightEye = yan.Head.Find("eye_Right");
        yan.MyRenderer = Body(yan.Character.transform, "Yandere");
        yan.Uniforms = new[] { new Mesh { name = "YandereNude" }, yan.MyRenderer.sharedMesh, new Mesh { name = "YandereUniform2" }, new Mesh { name = "YandereUniform3" }, new Mesh { name = "YandereUniform4" } };
        yan.NoTorsoMesh = new Mesh { name = "YandereNoTorso" };
        yan.SchoolSwimsuit = new Mesh { name = "Swimsuit" };
        yan.SwimsuitTexture = new Texture2D(2, 2) { name = "SwimsuitTexture" };
        yan.NudePanties = new Texture2D(2, 2) { name = "NudePanties" };
        yan.FaceTexture = new Texture2D(2, 2) { name = "YandereFace" };
        yan.UniformTextures = new Texture[] { null, new Texture2D(2, 2) { name = "Uniform1" }, null, null, null };
        yan.CasualTextures = new Texture[5];
        yan.Hairstyles = new GameObject[4];
        for (int i = 0; i < yan.Hairstyles.Length; i++)
        {
            yan.Hairstyles[i] = Obj("Hair_" + i, yan.Head, active: i == 1);
            yan.Hairstyles[i].AddComponent<MeshRenderer>().materials = Materials("Hair_" + i, 1);
        }
        yan.Hairstyle = 1;
        yan.Kun = Obj("Kun", yan.Character.transform);
        yan.KunHair = Obj("KunHair", yan.Head);
        yan.TornadoHair = Obj("TornadoHair", yan.Head, active: false);
        yan.TornadoHair.layer = 13;
        yan.Barcode = Obj("Barcode", yan.Character.transform);
        yan.EasterEggMenu = Obj("EasterEggMenu", yan.transform);
        yan.ClubAccessories = new[] { Obj("ClubAccessory_0", yan.Head, active: false), Obj("ClubAccessory_1", yan.Head, active: false) };
        yan.Weapon = new[] { Add<WeaponScript>("Knife", yan.transform, active: false), Add<WeaponScript>("Bat", yan.transform, active: false) };
        yan.SlenderSkybox = new Material((Shader)null) { name = "RainySkybox" };
        yan.HeartCamera = Add<Camera>("HeartCamera", yan.transform);
        yan.UICamera = Add<Camera>("UICamera", yan.transform);
        yan.CinematicCamera = Obj("CinematicCamera", null, active: false);
        yan.CinematicCamera.AddComponent<Camera>();
        yan.HUD = Add<UIPanel>("HUD", yan.transform);
        yan.Subtitle = Add<SubtitleScript>("Subtitle", yan.transform);
        yan.Subtitle.Label = yan.Subtitle.gameObject.AddComponent<UILabel>();
        yan.Inventory = Add<InventoryScript>("Inventory", yan.transform);
        yan.PantyAttacher = Add<PantyAttacherScript>("PantyAttacher", yan.transform);
        yan.PantyAttacher.newRenderer = Obj("Panties", yan.Character.transform);
        yan.PauseScreen = Add<PauseScreenScript>("PauseScreen", yan.transform);
        yan.PauseScreen.PhoneIcons = new[] { Add<UISprite>("PhoneIcon_0", yan.PauseScreen.transform), Add<UISprite>("PhoneIcon_1", yan.PauseScreen.transform), Add<UISprite>("PhoneIcon_2", yan.PauseScreen.transform) };
        Obj("FirstPersonCamera", yan.Head, active: false).AddComponent<Camera>();

        // Cameras
        GameObject main = Obj("Main Camera", null, 0, 1.5f, -3);
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        yan.RPGCamera = main.AddComponent<RPG_Camera>();
        for (int i = 0; i < 3; i++) main.AddComponent<Vignetting>();
        main.AddComponent<PostProcessingBehaviour>();
        yan.SelectGrayscale = main.AddComponent<GrayscaleEffect>();
        yan.SelectGrayscale.enabled = false;
        yan.ShoulderCamera = main.AddComponent<ShoulderCameraScript>();
        yan.ShoulderCamera.HeartbrokenCamera = Obj("HeartbrokenCamera", main.transform, active: false);

        // Clock and police
        yan.Police = Add<PoliceScript>("Police");
        yan.Police.Heartbroken = Add<HeartbrokenScript>("Heartbroken", yan.Police.transform);
        ClockScript clock = Add<ClockScript>("Clock");
        clock.PresentTime = 420f;
        clock.MainLight = Add<Light>("MainLight", clock.transform);
        clock.MainLight.type = LightType.Directional;
        yan.Police.Clock = clock;
        yan.Jukebox = Add<JukeboxScript>("Jukebox");
        yan.TheDebugMenuScript = Add<DebugMenuScript>("DebugMenu");
        yan.TheDebugMenuScript.Zoom = yan.ShoulderCamera;
        yan.TheDebugMenuScript.TeleportSpot = new[] { Obj("TeleportSpot_0", null, 10, 0, 0).transform, Obj("TeleportSpot_1", null, 20, 0, 0).transform, Obj("TeleportSpot_2", null, 30, 4, 0).transform };

        // Students
        StudentManagerScript manager = Add<StudentManagerScript>("StudentManager");
        yan.StudentManager = manager;
        manager.Yandere = yan;
        manager.JSON = manager.gameObject.AddComponent<JsonScript>();
        for (int i = 0; i < manager.JSON.Students.Length; i++) manager.JSON.Students[i] = new StudentJson();
        manager.TaskManager = manager.gameObject.AddComponent<TaskManagerScript>();
        manager.TextureManager = manager.gameObject.AddComponent<TextureManagerScript>();
        manager.LoveManager = manager.gameObject.AddComponent<LoveManagerScript>();
        manager.WitnessCamera = Add<WitnessCameraScript>("WitnessCamera", manager.transform);
        manager.WitnessCamera.MyCamera = manager.WitnessCamera.gameObject.AddComponent<Camera>();
        manager.WitnessCamera.MyCamera.enabled = false;
        for (int i = 0; i < manager.SpawnPositions.Length; i++) manager.SpawnPositions[i] = Obj("SpawnPosition_" + i, manager.transform, i, 0, 20).transform;
        manager.StudentChan = Student(manager, 0, false, "StudentChan", false);
        manager.StudentKun = Student(manager, 0, true, "StudentKun", false);
        for (int id = 1; id < StudentNames.Length; id++)
        {
            manager.JSON.Students[id].Name = StudentNames[id];
            manager.JSON.Students[id].Gender = id % 2 == 0 ? 1 : 0;
            manager.Students[id] = Student(manager, id, id % 2 == 0, "Student_" + id, true).GetComponent<StudentScript>();
        }
        manager.JSON.Students[33].Name = "Reserved";
        manager.JSON.Students[90].Name = "Kaori Endo";
        manager.Teachers = new[] { Student(manager, 90, false, "Teacher_90", true).GetComponent<StudentScript>() };
        manager.Teachers[0].Teacher = manager.Teachers[0].Cosmetic.Teacher = true;
        manager.Teachers[0].Cosmetic.Club = ClubType.Teacher;
        manager.Students[7].Indoors = false;

        // The PrayWindow the pose menu draws in
        PrayScript pray = Add<PrayScript>("AquariumMesh", null, 5, 0, 5);
        pray.enabled = false;
        pray.Yandere = yan;
        pray.StudentManager = manager;
        pray.PrayWindow = Obj("PrayWindow", null, active: false).transform;
        string[] rows = { "Ask for Protection", "Ask for Guidance", "Ask for Strength", "Ask for Silence", "Make an Offering", "Exit", "" };
        int[] rowOf = { 1, 2, 3, 4, 5, 8, 6 };
        for (int i = 0; i < rows.Length; i++) Add<UILabel>("Label_" + i, pray.PrayWindow, 0, 225 - 50 * rowOf[i]).text = rows[i];
        Add<UILabel>("WarningLabel", pray.PrayWindow, 0, 260).text = "Do not disturb the spirits.";
        Add<UISprite>("WarningBG", pray.PrayWindow, 0, 260);
        pray.Highlight = Obj("Highlight", pray.PrayWindow, 0, 175).transform;
        pray.PromptBar = Add<PromptBarScript>("PromptBar");
        for (int i = 0; i < pray.PromptBar.Label.Length; i++) pray.PromptBar.Label[i] = Add<UILabel>("PromptLabel_" + i, pray.PromptBar.transform);
        Add<PoseModeScript>("PoseModePhone", yan.transform);

        // The game's debug content, shown by the mod once
        DebugEnablerScript enabler = Add<DebugEnablerScript>("DebugEnabler");
        enabler.Yandere = yan;
        enabler.DebugMenu = yan.TheDebugMenuScript;
        enabler.Prompt = enabler.gameObject.AddComponent<PromptScript>();
        enabler.MemeClosetDoor = Add<DoorScript>("MemeClosetDoor", null, 40, 0, 10);
        enabler.MemeClosetDoor.Locked = true;
        enabler.StandWeapons = Obj("StandWeapons", active: false);
        enabler.VoidGoddess = Obj("VoidGoddess", active: false);
        enabler.MurderKit = Obj("MurderKit", active: false);
        enabler.Memes = Obj("Memes", active: false);
        enabler.Keys = Obj("Keys", active: false);

        // Labels, props and specials looked up by name or type
        Add<ArmDetectorScript>("ArmDetector").DemonSubtitle = Add<UILabel>("DemonSubtitle");
        Add<UILabel>("EventSubtitle");
        TrashCanScript trashCan = Add<TrashCanScript>("TrashCan", null, 0, 1.5f, 6);
        trashCan.gameObject.AddComponent<BoxCollider>();
        trashCan.gameObject.AddComponent<Rigidbody>();
        DelinquentManagerScript delinquents = Add<DelinquentManagerScript>("DelinquentManager");
        delinquents.Delinquents = Obj("Delinquents");
        delinquents.Panel = Obj("DelinquentPanel");
        for (int i = 1; i <= 5; i++)
        {
            DelinquentScript d = Add<DelinquentScript>("Delinquent_" + i, delinquents.Delinquents.transform, -10 - i, 0, 0);
            d.Character = Obj("Character", d.transform);
            Animated(d.Character, "delinquentIdle_0" + i, "delinquentWalk_0" + i);
            Obj("FemaleDelinquentHair" + i, d.Character.transform);
        }
        Add<NemesisScript>("Nemesis", null, -30, 0, 0);
        Obj("SCP", null, -40, 0, 0);
        string[] specials = { "RivalChan", "Ghost-chan", "Kitten", "NurseChan", "GardeningClubLeader", "ArmDemon", "Succubus", "FlameDemon" };
        for (int i = 0; i < specials.Length; i++) Obj(specials[i], null, 50 + 5 * i, 0, 50);
        GameObject.Find("Ghost-chan").AddComponent<GhostScript>();
        Obj("Collar", GameObject.Find("Kitten").transform, active: false);
        Obj("TailTip", Obj("Tail", GameObject.Find("Kitten").transform).transform);
        Add<GardeningClubMemberScript>("GardeningClubMember", null, 52, 0, 40).gameObject.AddComponent<Animation>();
        Add<HeadmasterScript>("Headmaster", null, 0, 10, 80).MyAnimation = Animated(GameObject.Find("Headmaster"), "headmasterIdle");
        Animated(Add<CounselorScript>("Counselor", null, 5, 10, 80).gameObject, "counselorIdle");
        GameObject osana = Obj("OsanaEvents");
        Add<BentoScript>("OsanaBento", osana.transform).Prompt = Add<PromptScript>("BentoPrompt", osana.transform);
        osana.GetComponentInChildren<BentoScript>().enabled = false;
        Obj("Happy", null, 0, 0, 30);
        Add<SpyScript>("Spy", null, 0, 0, 35);
        DemonPortalScript portal = Add<DemonPortalScript>("DemonPortal");
        portal.HUD = Obj("HUD", portal.transform);
        RooftopScript rooftop = Add<RooftopScript>("Rooftop", null, 0, 12, 0);
        rooftop.Fence = Obj("Fence", rooftop.transform, active: false);
        rooftop.Railing = Obj("Railing", rooftop.transform, active: false);
        Add<DoorScript>("Door_1", null, 10, 0, 10);
        Add<DoorScript>("Door_2", null, -10, 0, 10);
        Obj("AstarPath").AddComponent<AstarPath>();
        GameObject hell = Obj("Hell", null, 0, -100, 0);
        Obj("InvertedSphere", hell.transform).AddComponent<MeshRenderer>();
    }

    /// <summary>A student: body with three materials, skeleton, clips, hair, accessories, prompt, destinations.</summary>
    private static GameObject Student(StudentManagerScript manager, int id, bool male, string name, bool active)
    {
        GameObject g = Obj(name, manager.transform, 3 * id, 0, 10, active);
        StudentScript s = g.AddComponent<StudentScript>();
        CosmeticScript c = g.AddComponent<CosmeticScript>();
        g.AddComponent<BoxCollider>();
        s.StudentID = c.StudentID = id;
        s.Name = manager.JSON.Students[id].Name == "Unknown" ? "" : manager.JSON.Students[id].Name;
        s.Male = c.Male = male;
        s.Cosmetic = c;
        c.TextureManager = manager.TextureManager;
        s.StudentManager = manager;
        s.JSON = manager.JSON;
        s.Character = Obj("Character", g.transform);
        string p = male ? "m" : "f";
        s.CharacterAnimation = Animated(s.Character, p + "02_idle_00", p + "02_walk_00", p + "02_run_00", p + "02_sit_00", p + "02_wave_00", p + "02_laugh_00");
        s.IdleAnim = p + "02_idle_00"; s.WalkAnim = p + "02_walk_00"; s.RunAnim = p + "02_run_00";
        Transform pelvis = Skeleton(s.Character.transform);
        s.Head = pelvis.Find("Hips/Spine/Spine1/Spine2/Spine3/Neck/Head");
        s.MyRenderer = c.MyRenderer = Body(s.Character.transform, name);
        for (int i = 1; i <= 4; i++) s.SchoolwearMeshes[i] = new Mesh { name = name + "_Schoolwear" + i };
        s.JudoGiMesh = new Mesh { name = "JudoGi" };
        s.JudoGiTexture = new Texture2D(2, 2) { name = "JudoGiTexture" };
        for (int i = 0; i < c.MaleUniforms.Length; i++) { c.MaleUniforms[i] = new Mesh { name = "MaleUniform" + i }; c.FemaleUniforms[i] = new Mesh { name = "FemaleUniform" + i }; }
        GameObject[] hair = new GameObject[4];
        Renderer[] hairRenderers = new Renderer[4];
        for (int i = 0; i < hair.Length; i++)
        {
            hair[i] = Obj(p + "Hair_" + i, s.Head, active: i == 1);
            hairRenderers[i] = hair[i].AddComponent<MeshRenderer>();
            hairRenderers[i].materials = Materials(p + "Hair_" + i, 1);
            hairRenderers[i].material.color = new Color(0.2f, 0.1f, 0.05f);
        }
        if (male) { c.MaleHair = hair; c.MaleHairRenderers = hairRenderers; } else { c.FemaleHair = hair; c.FemaleHairRenderers = hairRenderers; }
        c.HairRenderer = hairRenderers[1];
        c.LeftEyeRenderer = Add<MeshRenderer>("LeftEye", s.Head);
        c.RightEyeRenderer = Add<MeshRenderer>("RightEye", s.Head);
        c.LeftStockings[0] = Obj("LeftStocking", s.Character.transform, active: false);
        c.RightStockings[0] = Obj("RightStocking", s.Character.transform, active: false);
        Transform hand = pelvis.Find("Hips/Spine/Spine1/Spine2/Spine3/RightShoulder/RightArm/RightArmRoll/RightForeArm/RightForeArmRoll/RightHand");
        s.OccultBook = Obj("OccultBook", hand, active: false);
        s.Armband = Obj("Armband", pelvis.Find("Hips/Spine/Spine1/Spine2/Spine3/LeftShoulder/LeftArm"), active: false);
        s.Bento = Obj("Bento", hand, active: false);
        s.SmartPhone = Obj("SmartPhone", hand, active: false);
        s.Chopsticks = new[] { Obj("Chopsticks_0", hand), Obj("Chopsticks_1", hand) };
        s.Pen = Obj("Pen", hand, active: false);
        s.Pathfinding = g.AddComponent<AIPath>();
        s.Pathfinding.canMove = false;
        s.Prompt = Add<PromptScript>("Prompt", g.transform);
        for (int i = 0; i < 4; i++) { s.Prompt.Label[i] = Add<UILabel>("PromptLabel_" + i, s.Prompt.transform); s.Prompt.Circle[i] = Add<UISprite>("Circle_" + i, s.Prompt.transform); }
        s.Reputation = g.AddComponent<ReputationScript>();
        s.Subtitle = Add<SubtitleScript>("Subtitle", g.transform);
        s.Subtitle.Label = s.Subtitle.gameObject.AddComponent<UILabel>();
        s.Police = FindPolice();
        s.ShoeRemoval = g.AddComponent<ShoeRemovalScript>();
        s.Countdown = Add<CountdownScript>("Countdown", g.transform);
        s.ChaseCamera = Obj("ChaseCamera", g.transform);
        s.WitnessCamera = manager.WitnessCamera;
        s.Outlines = new[] { s.MyRenderer.gameObject.AddComponent<OutlineScript>() };
        s.Destinations = new[] { Obj("Destination_" + id + "_0", null, 3 * id, 0, 15).transform, Obj("Destination_" + id + "_1", null, 3 * id, 0, 25).transform, Obj("Destination_" + id + "_2", null, 3 * id, 4, 35).transform };
        s.ScheduleBlocks = new[] { new ScheduleBlock { time = 7, destination = "Locker", action = "Stand" }, new ScheduleBlock { time = 8, destination = "Seat", action = "Sit" } };
        return g;
    }

    private static PoliceScript FindPolice() => Object.FindObjectOfType<PoliceScript>();
}
