using Pathfinding;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Pose-mode controller. Update drives scene bootstrapping and the menu state machine, ShowMenu
/// draws labels for the current Menu, and the helpers save and load transforms as slash-separated
/// text lines.
/// </summary>
public class zaltaRix : MonoBehaviour
{
    /// <summary>
    /// Set once SchoolStart has run for SchoolScene. While false, Update only handles per-scene
    /// cutscene and key logic and never reaches the menu code.
    /// </summary>
    private bool SchoolSetUp;
    /// <summary>
    /// Makes the HomeScene cutscene start only once until SchoolSetUp and HomeScriptStarted are
    /// both reset.
    /// </summary>
    private bool HomeScriptStarted;
    /// <summary>
    /// Makes the per-level cutscene start only once until it is reset with SchoolSetUp and
    /// HomeScriptStarted.
    /// </summary>
    private bool LevelScriptStarted;

    public PoseModeScript PoseModeThing; // The 'phone' edition

    public PrayScript Turtle;
    public YandereScript Yan;
    public bool UsePhoneMenu;
    public StudentScript EditCharacter;
    private UILabel[] Labels;
    public UILabel Subtitle;
    public UILabel Subtitle2;
    /// <summary>
    /// Highlighted row of the classic menu. UpdateHighlight wraps it to 1..8, and row 8 always
    /// means Back or Leave.
    /// </summary>
    public int Selected;
    public int i;
    public int x;
    public int n;
    public int Anim;
    /// <summary>
    /// Current menu page. It picks the branch in Update and the labels in ShowMenu. 200 marks the
    /// page shown after a caught exception.
    /// </summary>
    public int Menu;
    /// <summary>
    /// First index of the four-entry student page. For a selected row it becomes that student's
    /// index in FindObjectsOfType&lt;StudentScript&gt;().
    /// </summary>
    public int CharacterID;
    public int Bone;
    public int PoseFiles;
    public int PoseFile;
    public int Tex0i;
    public int Tex1i;
    public int Tex2i;
    public int EditObject;
    public int Accessory;
    public int RayCastValue;
    public int SelectedSpecial;
    public GameObject[] _oc1_suits = new GameObject[3]; // New assets
    public bool FreeCam;
    public bool PoseMode;
    public bool NoCharacterSelected;
    public bool ObjectSelected;
    public bool ShowGUI;
    public bool RotationByEuler;
    public bool YanNoclip;
    public bool YanNoclipStart;
    public bool YanVisible;
    public bool YanVisibleCheck;
    public bool PoseMenuEnabled;
    public bool LevelRestarted;
    public bool[] EditStudents;
    public string[] Bones;
    public string[] LabelNames;
    public string[] FoundObjects;
    public string[] Accessories;
    public string[] Specials;
    public Color SavedColor;
    public string AnimName;
    public string GUICollider;
    public string GUITransform;
    public string GUIRigidBody;
    public string EditAddedCurrent;
    public string erroemsg;
    private Transform EditTransform;
    public GameObject[] EditObjectRef;
    public GameObject[] SpecialsRefs;
    private RaycastHit hit;
    private float Amount;
    public Vector3 guiTextPos;
    public GameObject TrashCan;
    public GameObject CompareObject;
    /// <summary>
    /// Vertical pixel offset for the OnGUI debug labels. It is read from the "gui_StartingAddress"
    /// key in Settings.txt each time the menu opens.
    /// </summary>
    public int gui_StartingAddress;
    public int oc1_currentSuit;
    private bool Snowing;
    private Material DefaultSkybox;
    private GameObject SnowMaker;

    // Custom atmosphere
    public bool AudioScaling = false;
    public GameObject VoiceClip;

    public YandereScript YandereChan;
    public StudentManagerScript StudentManager;
    public GameObject YandereKun;
    public float OsanaTimer = 0;

	// Portrait Mode
	public bool Portrait;

	public float PortraitTimer;
    public string PortraitStudName;

	// Debug Menu Activator
	public DebugEnablerScript DebugEnabler;

    /// <summary>
    /// Draws the player's position, rotation and free-camera raycast hit names while ShowGUI is on.
    /// Rows are 20 px apart, starting at gui_StartingAddress + 20.
    /// </summary>
    private void OnGUI()
    {
        if (Turtle)
        {
            if (Turtle.Show)
            {
                GUI.color = Color.red;
            }
            if (ShowGUI)
            {
                // Text
                GUI.color = Color.red;

                // Character's position and rotation
                GUI.Label(new Rect(0, gui_StartingAddress + 20, 1000, 20), "x " + Turtle.Yandere.transform.position.x);
                GUI.Label(new Rect(0, gui_StartingAddress + 40, 1000, 20), "y " + Turtle.Yandere.transform.position.y);         
                GUI.Label(new Rect(0, gui_StartingAddress + 60, 1000, 20), "z " + Turtle.Yandere.transform.position.z);
               
                if (RotationByEuler)
                {
                    GUI.Label(new Rect(0, gui_StartingAddress + 80, 1000, 20), "rx " + Turtle.Yandere.transform.eulerAngles.x);
                    GUI.Label(new Rect(0, gui_StartingAddress + 100, 1000, 20), "ry " + Turtle.Yandere.transform.eulerAngles.y);
                    GUI.Label(new Rect(0, gui_StartingAddress + 120, 1000, 20), "rz " + Turtle.Yandere.transform.eulerAngles.z);
                }
                else
                {
                    // These are raw quaternion components in the range -1..1, not angles, so w is
                    // listed as a fourth row.
                    GUI.Label(new Rect(0, gui_StartingAddress + 80, 1000, 20), "rx " + Turtle.Yandere.transform.rotation.x);
                    GUI.Label(new Rect(0, gui_StartingAddress + 100, 1000, 20), "ry " + Turtle.Yandere.transform.rotation.y);
                    GUI.Label(new Rect(0, gui_StartingAddress + 120, 1000, 20), "rz " + Turtle.Yandere.transform.rotation.z);
                    GUI.Label(new Rect(0, gui_StartingAddress + 140, 1000, 20), "rw " + Turtle.Yandere.transform.rotation.w);
                }

                // Camera position and rotation
                if (FreeCam)
                {
                    GUI.Label(new Rect(0, gui_StartingAddress + 160, 1000, 20), GUICollider ?? "");
                    GUI.Label(new Rect(0, gui_StartingAddress + 180, 1000, 20), GUITransform ?? "");
                    GUI.Label(new Rect(0, gui_StartingAddress + 200, 1000, 20), GUIRigidBody ?? "");
                }
            }
        }
    }
    
    /// <summary>
    /// Finds the scene objects the mod depends on and resets all menu state. Any exception aborts
    /// the rest silently, so fields after the failing line keep their previous values.
    /// </summary>
    private void SchoolStart()
    {
        try
        {
            DebugEnabler = FindObjectOfType<DebugEnablerScript>();
            PoseModeThing = FindObjectOfType<PoseModeScript>();
            Turtle = GameObject.Find("AquariumMesh").GetComponent<PrayScript>();

            // Labels[0..6] are the PrayWindow rows. Index 5 is the Back or Leave row, and index 6
            // is the extra DOWN row used by some pages.
            Labels = Turtle.PrayWindow.GetComponentsInChildren<UILabel>(true);
            Yan = FindObjectOfType<YandereScript>();

            if (Turtle.Yandere.GetComponent<kg_HighLightBugScript>() == null)
            {
                Turtle.Yandere.gameObject.AddComponent<kg_HighLightBugScript>().PoseMode = this;
            }

            Subtitle2 = FindObjectOfType<ArmDetectorScript>().DemonSubtitle;
            Subtitle = GameObject.Find("EventSubtitle").GetComponent<UILabel>();
            TrashCan = FindObjectOfType<TrashCanScript>().gameObject;

            EditObjectRef = new GameObject[3];
            FoundObjects = new string[3];
            // int.MaxValue sets every bit of the layer mask, so the free-camera raycast hits all
            // layers.
            RayCastValue = int.MaxValue;
            NoCharacterSelected = true;
            YanVisibleCheck = false;
            PoseMenuEnabled = true;
            RotationByEuler = true;
            ObjectSelected = false;
            LevelRestarted = false;
            Turtle.Show = false;
            YanVisible = true;
            YanNoclip = false;
            PoseMode = false;
            FreeCam = false;
            Amount = .005f;
            ShowGUI = false;
            CharacterID = 0;
            EditObject = 0;
            erroemsg = "";
            Selected = 0;
            PoseFile = 0;
            Menu = 0;

            // Holds one edit-mode flag per CharacterID. CharacterID indexes FindObjectsOfType
            // results, so the array must be at least as long as the student count.
            EditStudents = new bool[110];
            for (x = 0; x < EditStudents.Length; x++)
            {
                EditStudents[x] = false;
            }

            Bone = 0;
            Bones = new string[29];
            Bones[0] = "Hips";
            Bones[1] = "LeftUpLeg";
            Bones[2] = "LeftLeg";
            Bones[3] = "LeftFoot";
            Bones[4] = "LeftToes";
            Bones[5] = "RightUpLeg";
            Bones[6] = "RightLeg";
            Bones[7] = "RightFoot";
            Bones[8] = "RightToes";
            Bones[9] = "Spine";
            Bones[10] = "Spine1";
            Bones[11] = "Spine2";
            Bones[12] = "Spine3";
            Bones[13] = "LeftShoulder";
            Bones[14] = "LeftArm";
            Bones[15] = "LeftArmRoll";
            Bones[16] = "LeftForeArm";
            Bones[17] = "LeftForeArmRoll";
            Bones[18] = "LeftHand";
            Bones[19] = "Neck";
            Bones[20] = "Head";
            Bones[21] = "RightShoulder";
            Bones[22] = "RightArm";
            Bones[23] = "RightArmRoll";
            Bones[24] = "RightForeArm";
            Bones[25] = "RightForeArmRoll";
            Bones[26] = "RightHand";
            Bones[27] = "eye_Left";
            Bones[28] = "eye_Right";

            // Keeps the original PrayWindow texts so CloseMenu can restore the window to its
            // normal use.
            LabelNames = new string[7];
            LabelNames[0] = Labels[0].text;
            LabelNames[1] = Labels[1].text;
            LabelNames[2] = Labels[2].text;
            LabelNames[3] = Labels[3].text;
            LabelNames[4] = Labels[4].text;
            LabelNames[5] = Labels[5].text;
            LabelNames[6] = Labels[6].text;

            StudentScript[] Students = FindObjectsOfType<StudentScript>();
            foreach (StudentScript Student in Students)
            {
                // Only the first student whose name contains "TurtleStudent" is renamed.
                if (Student.name.Contains("TurtleStudent"))
                {
                    Student.name = "TurtleLookTransform";
                    break;
                }
            }

            GUITransform = GUICollider = GUIRigidBody = "";

            // -1 means no texture has been picked yet, so the first press loads file index 0.
            Tex0i = Tex1i = Tex2i = -1;

            Accessory = 0;
            Accessories = new string[8];
            Accessories[0] = "Book";
            Accessories[1] = "ArmBand";
            Accessories[2] = "Lunch box";
            Accessories[3] = "Phone";
            Accessories[4] = "Chopsticks";
            Accessories[5] = "Green Phone";
            Accessories[6] = "Pen";
            Accessories[7] = "Leg warmers";

            SelectedSpecial = 0;
            Specials = new string[17];
            Specials[0] = "Osana Najimi";
            Specials[1] = "RivalChan";
            Specials[2] = "Ghost-chan";
            Specials[3] = "Kitten";
            Specials[4] = "NurseChan";
            Specials[5] = "GardeningClubLeader";
            Specials[6] = "ArmDemon";
            Specials[7] = "Succubus";
            Specials[8] = "FlameDemon";
            Specials[9] = "Fun-chan";
            Specials[10] = "Delinquent 1";
            Specials[11] = "Delinquent 2";
            Specials[12] = "Delinquent 3";
            Specials[13] = "Delinquent 4";
            Specials[14] = "Delinquent 5";
            Specials[15] = "Nemesis";
            Specials[16] = "Megami";

            SpecialsRefs = new GameObject[Specials.Length];

            // Only indices 1..8 are looked up by object name. Index 0 is spawned through the
            // student manager, 10..14 are matched by hair child names, and 15..16 are set below.
            int i = 1;
            do
            {
                try
                {
                    SpecialsRefs[i] = GameObject.Find(Specials[i]);
                }
                catch
                {
                    Specials[i] = Specials[i] + " - Crashed!";
                }

                i++;
            }
            while (i <= 8);

            // A delinquent is mapped to its Specials slot by the name of one of its child
            // transforms, FemaleDelinquentHair1..5 giving slots 10..14.
            foreach (DelinquentScript Delinquent in FindObjectOfType<DelinquentManagerScript>().Delinquents.GetComponentsInChildren<DelinquentScript>(true))
            {
                foreach (Transform T in Delinquent.GetComponentsInChildren<Transform>(true))
                {
                    string NAME = T.name;

                    if (NAME == ("FemaleDelinquentHair1"))
                    {
                        SpecialsRefs[10] = Delinquent.gameObject;
                    }
                    else if (NAME == ("FemaleDelinquentHair2"))
                    {
                        SpecialsRefs[11] = Delinquent.gameObject;
                    }
                    else if (NAME == ("FemaleDelinquentHair3"))
                    {
                        SpecialsRefs[12] = Delinquent.gameObject;
                    }
                    else if (NAME == ("FemaleDelinquentHair4"))
                    {
                        SpecialsRefs[13] = Delinquent.gameObject;
                    }
                    else if (NAME == ("FemaleDelinquentHair5"))
                    {
                        SpecialsRefs[14] = Delinquent.gameObject;
                    }
                }
            }

            SpecialsRefs[15] = FindObjectOfType<NemesisScript>().gameObject;

            try
            {
                SpecialsRefs[16] = GameObject.Find("SCP");
            }
            catch
            {
                Specials[16] = "Megami - Crashed!";
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Makes sure the PoseMode folder tree and a default Settings.txt exist, then plays welcome.txt
    /// when starting in WelcomeScene.
    /// </summary>
    public void Start()
    {
        SchoolSetUp = HomeScriptStarted = LevelScriptStarted = false;

        try
        {
            // To make sure that everything exist otherwise create it.
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/Cutscenes/ModScript");
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/Plugins/");
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/Sounds/");
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/Poses/");
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/Saves/");
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/Phone/");
        }
        catch
        {
        }

        /* 
         * Create Settings.txt
        */
        if (!File.Exists(Application.streamingAssetsPath + "/PoseMode/Settings.txt"))
        {
            try
            {
                // The handle from File.Create must be closed before WriteAllLines reopens the
                // file, or the write would fail on a sharing violation.
                File.Create(Application.streamingAssetsPath + "/PoseMode/Settings.txt").Close();
                File.WriteAllLines(Application.streamingAssetsPath + "/PoseMode/Settings.txt", new string[] { "UseNewMenu:false", "CustomBackground:", "" });
            }
            catch
            {
            }
        }

        if (Application.loadedLevelName == "WelcomeScene")
        {
            if (File.Exists(Application.streamingAssetsPath + "/PoseMode/Cutscenes/ModScript/welcome.txt"))
            {
                try
                {
                    // The path is relative to PoseMode/Cutscenes and has no extension.
                    // StartCutscene appends ".txt".
                    StartCutscene("/ModScript/welcome", true);
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Per-frame entry point. Before the school is set up it only runs scene-specific startup.
    /// After that it runs the menu input, free camera, visibility, noclip, proximity audio and
    /// portrait capture.
    /// </summary>
    public void Update()
    {
        if (Input.GetKeyUp("k"))
        {
            oc1_currentSuit++;
            // Wraps back to the first suit. For example, with 3 suits the index goes 0→1→2→0.
            if (oc1_currentSuit >= _oc1_suits.Length)
            {
                oc1_currentSuit = 0;
            }

            for (int i = 0; i < _oc1_suits.Length; i++)
            {
                // The slots are only filled by the 3D-mesh import. Before that they are null, and
                // pressing "k" throws here.
                _oc1_suits[i].SetActive(i == oc1_currentSuit);
            }
        }

        if (Input.GetKeyUp("g"))
        {
            Snowing = !Snowing;
            if (Snowing)
            {
                // The current skybox is saved so that toggling off restores it.
                DefaultSkybox = RenderSettings.skybox;
                RenderSettings.skybox = Turtle.Yandere.SlenderSkybox;
                SnowMaker = new GameObject();
                SnowMaker.transform.SetParent(Turtle.Yandere.transform);
                SnowMaker.transform.localPosition = new Vector3(0f, 10f, 0f);
                SnowMaker.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
                AssetBundle assetBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/PoseMode/2.unity3d");
                GameObject Particles = assetBundle.LoadAssetAsync("particles", typeof(GameObject)).asset as GameObject;
                GameObject Snow = Instantiate(Particles, Vector3.zero, Quaternion.identity);
                // Unload(false) frees the bundle but keeps the instantiated particles alive.
                assetBundle.Unload(false);
                Snow.transform.SetParent(SnowMaker.transform);
                Snow.transform.localPosition = Vector3.zero;
                Snow.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                RenderSettings.skybox = DefaultSkybox;
                Destroy(SnowMaker);
            }
        }

        if (SchoolSetUp == false)
        {
            switch (SceneManager.GetActiveScene().name)
            {
                case "WelcomeScene":
                    if (Input.GetKeyUp("l"))
                    {
                        SceneManager.LoadScene("LoadingScene");
                    }
                    break;
                case "HomeScene":
                    if (!HomeScriptStarted)
                    {
                        HomeScriptStarted = true;
                        if (File.Exists(Application.streamingAssetsPath + "/PoseMode/Cutscenes/ModScript/home.txt"))
                        {
                            try
                            {
                                StartCutscene("/ModScript/home", true);
                            }
                            catch
                            {
                            }
                        }
                    }
                    break;
                case "SchoolScene":
                    SchoolStart();
                    SchoolSetUp = true;

                    if (File.Exists(Application.streamingAssetsPath + "/PoseMode/Cutscenes/ModScript/yan.txt"))
                    {
                        try
                        {
                            StartCutscene("/ModScript/yan", false);
                        }
                        catch
                        {
                        }
                    }
                    break;
            }

            // Runs once while SchoolSetUp is false and the level has a matching cutscene file.
            if (!LevelScriptStarted && File.Exists(Application.streamingAssetsPath + "/PoseMode/Cutscenes/ModScript/" + Application.loadedLevelName + ".txt"))
            {
                LevelScriptStarted = true;
                try
                {
                    StartCutscene("/ModScript/" + Application.loadedLevelName, true);
                }
                catch
                {
                }
            }
        }
        // SchoolScene
        else
        {
            // The backquote key marks the level as restarted. The next frame then clears
            // SchoolSetUp, so SchoolStart runs again.
            if (Input.GetKeyUp("`"))
            {
                LevelRestarted = true;

                if (PoseMode)
                {
                    CloseMenu();
                }
            }

            if (LevelRestarted)
            {
                SchoolSetUp = HomeScriptStarted = LevelScriptStarted = false;
            }
            else
            {
                if (Input.GetKeyUp(KeyCode.X) && FreeCam == false)
                {
                    if (PoseMode)
                    {
                        CloseMenu();
                    }
                    else
                    {
                        try
                        {
                            OpenMenu();
                        }
                        catch
                        {
                            // If opening fails, usually because references were lost, the scene is
                            // re-scanned once and the open is tried again without protection.
                            SchoolStart();
                            OpenMenu();
                        }
                    }
                }

                if (Turtle != null)
                {
                    // Enables the game's debug content once per session, then destroys the enabler
                    // so it cannot run its own logic.
                    if (!GameGlobals.Debug)
                    {
                        GameGlobals.Debug = true;
                        Turtle.enabled = true;
                        DebugEnabler.Yandere.Inventory.PantyShots = 100;
                        DebugEnabler.StandWeapons.SetActive(true);
                        DebugEnabler.VoidGoddess.SetActive(true);
                        DebugEnabler.MurderKit.SetActive(true);
                        DebugEnabler.Memes.SetActive(true);
                        DebugEnabler.Keys.SetActive(true);
                        DebugEnabler.DebugMenu.MissionMode = false;
                        DebugEnabler.DebugMenu.NoDebug = false;
                        DebugEnabler.Yandere.NoDebug = false;
                        DebugEnabler.MemeClosetDoor.Locked = false;
                        DebugEnabler.Prompt.Hide();
                        DebugEnabler.Prompt.enabled = false;
                        Destroy(DebugEnabler.gameObject);
                    }

                    if (Turtle.Show && PoseMode)
                    {
                        if (Input.GetButtonDown("A"))
                        {
                            // Row 8 is Back. The ranges map each submenu to its parent, for
                            // example Menus 8–10 go back to 6 and Menus 14–19 go back to 13. Back
                            // on Menu 0 closes the window.
                            if (Selected == 8)
                            {
                                if (Menu == 0)
                                {
                                    CloseMenu();
                                    return;
                                }

                                if (Menu < 5)
                                    Menu = 0;
                                else if (Menu <= 7)
                                    Menu = 1;
                                else if (Menu <= 10)
                                    Menu = 6;
                                else if (Menu <= 13)
                                    Menu = 7;
                                else if (Menu <= 19)
                                    Menu = 13;
                                else if (Menu >= 20)
                                    Menu = 0;
                                else
                                    Menu = 0;

                                ShowMenu(Menu);
                                return;
                            }

                            try
                            {
                                // Main Menu
                                if (Menu == 0)
                                {
                                    if (Selected == 5)
                                    {
                                        Turtle.Yandere.CinematicCamera.transform.position = Turtle.Yandere.RPGCamera.transform.position;
                                        Turtle.Yandere.CinematicCamera.SetActive(true);
                                        FreeCam = true;
                                        CloseMenu();
                                        Turtle.Yandere.CanMove = false;
                                    }
                                    else
                                        Menu += Selected;
                                }
                                // Edit Character
                                else if (Menu == 1)
                                {
                                    if (Selected == 1)
                                    {
                                        Menu = 5;
                                        // Keeps the four-entry student page in range before it
                                        // opens.
                                        if (CharacterID > FindObjectsOfType<StudentScript>().Length - 4)
                                            CharacterID = FindObjectsOfType<StudentScript>().Length - 4;
                                    }

                                    if (!NoCharacterSelected)
                                    {
                                        if (Selected == 3)
                                        {
                                            EditCharacter.transform.position = Turtle.Yandere.transform.position;
                                            EditCharacter.transform.rotation = Turtle.Yandere.transform.rotation;
                                        }
                                        else if (Selected == 4)
                                            Menu = 6;
                                        else if (Selected == 5)
                                            Menu = 7;
                                    }
                                }
                                // Edit Scene
                                else if (Menu == 2)
                                {
                                    // Select Special
                                    if (Selected == 1)
                                    {
                                        Menu = 20;
                                        SelectedSpecial = 0;
                                        ObjectSelected = false;
                                    }
                                    // Select Object
                                    else if (Selected == 2)
                                    { return; }
                                    // Old Edit System
                                    else if (Selected == 3)
                                    {
                                        try
                                        {
                                            // Reading GetComponent(...).name throws when the
                                            // component is absent. The catch then adds it, so the
                                            // object is marked for SaveScene only once.
                                            EditAddedCurrent = EditObjectRef[0].GetComponent<kg_OldEditScript>().name;
                                        }
                                        catch
                                        {
                                            EditObjectRef[0].AddComponent<kg_OldEditScript>().PoseMode = this;
                                            EditAddedCurrent = EditObjectRef[0].name;
                                        }
                                        return;
                                    }
                                    // Edit Transform
                                    else if (Selected == 4)
                                    {
                                        EditTransform = EditObjectRef[0].transform;
                                        Menu = 21;
                                    }
                                    // Find Components
                                    else if (Selected == 5)
                                    {
                                        Menu = 22;
                                    }
                                }
                                // Stuff
                                else if (Menu == 3)
                                {
                                    // Start / Stop time
                                    if (Selected == 1)
                                    {
                                        Turtle.Yandere.Police.Clock.StopTime = !Turtle.Yandere.Police.Clock.StopTime;
                                    }
                                    // Cutscenes
                                    else if (Selected == 4)
                                    {
                                        Menu = 30;
                                        PoseFile = 0;
                                    }
                                    // Player's Weather
                                    else if (Selected == 5)
                                        Menu = 27;
                                }
                                // Open Advance Menu
                                else if (Menu == 4)
                                {
                                    // Save
                                    if (Selected == 1)
                                    {
                                        SaveScene();
                                    }
                                    // Load
                                    else if (Selected == 2)
                                    {
                                        Menu = 25;
                                        PoseFile = 0;
                                    }
                                    // Screens
                                    else if (Selected == 3)
                                    {
                                        Menu = 31;
                                    }
                                    // Import 3D Mesh
                                    else if (Selected == 4)
                                    {
                                        // Loads "somedude2" from the PoseMode asset bundle,
                                        // parents it to the player, stores three head children for
                                        // the "k" suit cycle, and hides the player's Kun model.
                                        AssetBundle assetBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/PoseMode/2.unity3d");
                                        GameObject ModelAsset = assetBundle.LoadAssetAsync("somedude2", typeof(GameObject)).asset as GameObject;
                                        GameObject Model = Instantiate(ModelAsset, Vector3.zero, Quaternion.identity);
                                        assetBundle.Unload(false);
                                        YandereChan = FindObjectOfType<YandereScript>();
                                        Model.transform.SetParent(YandereChan.transform);
                                        Model.transform.localPosition = Vector3.zero;
                                        Model.transform.localEulerAngles = Vector3.zero;
                                        // These paths must match the bundle's armature exactly.
                                        // Find returns null otherwise, and .gameObject then
                                        // throws.
                                        _oc1_suits[0] = Model.transform.Find("Armature/PelvisRoot/Hips/Spine/Spine1/Spine2/Spine3/Neck/Head/_hair").gameObject;
                                        _oc1_suits[1] = Model.transform.Find("Armature/PelvisRoot/Hips/Spine/Spine1/Spine2/Spine3/Neck/Head/_mask").gameObject;
                                        _oc1_suits[2] = Model.transform.Find("Armature/PelvisRoot/Hips/Spine/Spine1/Spine2/Spine3/Neck/Head/_mask2").gameObject;
                                        YandereChan.Kun.SetActive(false);
                                        YandereChan.KunHair.SetActive(false);
                                        ModelAttacher modelAttacher = Model.AddComponent<ModelAttacher>();
                                        modelAttacher.Attachment = Model;
                                        modelAttacher.PelvisRoot = YandereChan.transform.Find("Character");
                                        modelAttacher.Attach(true);
                                        CloseMenu();
                                    }
                                    // Placeholder
                                    else if (Selected == 5)
                                    {
                                    }
                                }
                                // Character Selection Menu
                                else if (Menu == 5)
                                {
                                    // Previous Page
                                    if (Selected == 1)
                                    {
                                        CharacterID--;
                                        if (CharacterID < 0)
                                            CharacterID = 0;
                                    }
                                    // Select 1st Character
                                    else if (Selected == 2)
                                    {
                                        Menu = 1;
                                    }
                                    // Select 2nd Character
                                    else if (Selected == 3)
                                    {
                                        CharacterID++;
                                        Menu = 1;
                                    }
                                    // Select 3rd Character
                                    else if (Selected == 4)
                                    {
                                        CharacterID += 2;
                                        Menu = 1;
                                    }
                                    // Select 4th Character
                                    else if (Selected == 5)
                                    {
                                        CharacterID += 3;
                                        Menu = 1;
                                    }
                                    // Next Page
                                    else if (Selected == 6)
                                    {
                                        CharacterID++;
                                        // The upper bound is count - 4, so the page can still show
                                        // entries at CharacterID..CharacterID+3.
                                        if (CharacterID >= FindObjectsOfType<StudentScript>().Length - 4)
                                            CharacterID = FindObjectsOfType<StudentScript>().Length - 4;
                                    }

                                    // A Previous or Next press also selects the student at
                                    // CharacterID.
                                    EditCharacter = FindObjectsOfType<StudentScript>()[CharacterID];
                                    EditTransform = FindBone(EditCharacter.gameObject, Bones[Bone]);
                                    EditObjectRef[0] = EditCharacter.gameObject;
                                    NoCharacterSelected = false;
                                }
                                // Custom Student
                                else if (Menu == 6)
                                {
                                    // Change Outfit / Clothe
                                    if (Selected == 1)
                                    {
                                        EditCharacter.Schoolwear++;
                                        // Schoolwear cycles through 1..4. For example, 4 wraps to
                                        // 1, so value 0 is never reached from here.
                                        if (EditCharacter.Schoolwear > 4)
                                            EditCharacter.Schoolwear = 1;
                                        EditCharacter.ChangeSchoolwear();
                                    }
                                    // Change Hair Style
                                    else if (Selected == 3)
                                    {
                                        if (EditCharacter.Male)
                                        {
                                            // The hair color is kept across the style change,
                                            // because the new style has its own renderer and
                                            // material.
                                            SavedColor = EditCharacter.Cosmetic.HairRenderer.material.color;
                                            EditCharacter.Cosmetic.MaleHair[EditCharacter.Cosmetic.Hairstyle].SetActive(false);
                                            EditCharacter.Cosmetic.Hairstyle++;
                                            // Index 0 is skipped on wrap, so styles cycle through
                                            // 1..Length-1.
                                            if (EditCharacter.Cosmetic.Hairstyle > EditCharacter.Cosmetic.MaleHair.Length - 1)
                                                EditCharacter.Cosmetic.Hairstyle = 1;
                                            EditCharacter.Cosmetic.MaleHair[EditCharacter.Cosmetic.Hairstyle].SetActive(true);
                                            EditCharacter.Cosmetic.HairRenderer = EditCharacter.Cosmetic.MaleHairRenderers[EditCharacter.Cosmetic.Hairstyle];
                                            EditCharacter.Cosmetic.HairRenderer.material.color = SavedColor;
                                        }
                                        else
                                        {
                                            SavedColor = EditCharacter.Cosmetic.HairRenderer.material.color;
                                            EditCharacter.Cosmetic.FemaleHair[EditCharacter.Cosmetic.Hairstyle].SetActive(false);
                                            EditCharacter.Cosmetic.Hairstyle++;
                                            if (EditCharacter.Cosmetic.Hairstyle > EditCharacter.Cosmetic.FemaleHair.Length - 1)
                                                EditCharacter.Cosmetic.Hairstyle = 1;
                                            EditCharacter.Cosmetic.FemaleHair[EditCharacter.Cosmetic.Hairstyle].SetActive(true);
                                            EditCharacter.Cosmetic.HairRenderer = EditCharacter.Cosmetic.FemaleHairRenderers[EditCharacter.Cosmetic.Hairstyle];
                                            EditCharacter.Cosmetic.HairRenderer.material.color = SavedColor;
                                        }
                                    }
                                    // Textures
                                    else if (Selected == 5)
                                    {
                                        Menu = 26;
                                    }
                                    else
                                        Menu += Selected;
                                }
                                // Edit Animations / Positions
                                else if (Menu == 7)
                                {
                                    // Edit Mode
                                    if (Selected == 1)
                                    {
                                        // Edit mode freezes the student: Stop and ClubActivity are
                                        // raised and pathfinding is turned off so the pose is not
                                        // overwritten.
                                        EditStudents[CharacterID] = !EditStudents[CharacterID];
                                        EditCharacter.Stop = EditStudents[CharacterID];
                                        EditCharacter.ClubActivity = EditStudents[CharacterID];
                                        EditCharacter.Pathfinding.canMove = !EditStudents[CharacterID];
                                        EditCharacter.Pathfinding.canSearch = !EditStudents[CharacterID];
                                    }
                                    else if (Selected == 5)
                                    { return; }
                                    else
                                        Menu += Selected + 2;
                                }
                                // Student: Change Accessory
                                else if (Menu == 8)
                                {
                                    if (Selected == 1)
                                    {
                                        Accessory--;
                                        if (Accessory < 0)
                                            Accessory = 0;
                                    }
                                    else if (Selected == 2)
                                    {
                                        SetAccessory();
                                        return;
                                    }
                                    else if (Selected == 3)
                                    {
                                        int PageStart = Accessory;
                                        Accessory++;
                                        SetAccessory();
                                        Accessory = PageStart;
                                        return;
                                    }
                                    else if (Selected == 4)
                                    {
                                        int PageStart = Accessory;
                                        Accessory += 2;
                                        SetAccessory();
                                        Accessory = PageStart;
                                        return;
                                    }
                                    else if (Selected == 5)
                                    {
                                        Accessory++;
                                        // Clamps to Length - 3 so the three listed accessories
                                        // stay in range.
                                        if (Accessory >= Accessories.Length - 3)
                                            Accessory = Accessories.Length - 3;
                                    }
                                }
                                // Character: Play animation
                                else if (Menu == 11)
                                {
                                    x = 0;

                                    if (Selected == 1)
                                    {
                                        EditCharacter.CharacterAnimation.Stop();
                                    }
                                    else if (Selected == 2)
                                    {
                                        Anim++;
                                        // Anim may equal GetClipCount. That index matches no clip,
                                        // so play then does nothing.
                                        if (Anim > EditCharacter.CharacterAnimation.GetClipCount())
                                            Anim = 0;
                                    }
                                    else if (Selected == 3)
                                    {
                                        // Animation can only be enumerated, so the n-th clip is
                                        // found by counting with x.
                                        foreach (AnimationState state in EditCharacter.CharacterAnimation)
                                        {
                                            if (x == Anim)
                                            {
                                                EditCharacter.CharacterAnimation.Stop();
                                                AnimName = state.name;
                                                EditCharacter.CharacterAnimation.Play(AnimName);
                                                break;
                                            }
                                            x++;
                                        }
                                    }
                                    else if (Selected == 4)
                                    {
                                        foreach (AnimationState state in EditCharacter.CharacterAnimation)
                                        {
                                            if (x == Anim + 1)
                                            {
                                                EditCharacter.CharacterAnimation.Stop();
                                                AnimName = state.name;
                                                EditCharacter.CharacterAnimation.Play(AnimName);
                                                break;
                                            }
                                            x++;
                                        }
                                    }
                                    else if (Selected == 5)
                                    {
                                        foreach (AnimationState state in EditCharacter.CharacterAnimation)
                                        {
                                            if (x == Anim + 2)
                                            {
                                                EditCharacter.CharacterAnimation.Stop();
                                                AnimName = state.name;
                                                EditCharacter.CharacterAnimation.Play(AnimName);
                                                break;
                                            }
                                            x++;
                                        }
                                    }
                                    else if (Selected == 6)
                                    {
                                        Anim--;
                                        if (Anim < 0)
                                            Anim = EditCharacter.CharacterAnimation.GetClipCount();
                                    }
                                }
                                // Edit Pose / Animation: Custom Pose - Select Bone
                                else if (Menu == 12)
                                {
                                }
                                // Edit Pose / Animation: Custom Pose - Select Type
                                else if (Menu == 13)
                                {
                                    // The bone page shows four entries from Bone, so Bone is
                                    // clamped to Length - 4 before opening it.
                                    if (Selected == 2)
                                        if (Bone > Bones.Length - 4)
                                            Bone = Bones.Length - 4;
                                    Menu += Selected;
                                }
                                // Pose -  Save and Load
                                else if (Menu == 14)
                                {
                                    if (Selected == 1)
                                    {
                                        n = 0;
                                        // Picks the first unused Pose_n.txt, so existing poses are
                                        // never overwritten.
                                        while (File.Exists(Application.streamingAssetsPath + "/PoseMode/Poses/" + "Pose_" + n + ".txt"))
                                        {
                                            n++;
                                        }
                                        if (!Directory.Exists(Application.streamingAssetsPath + "/PoseMode/Poses/"))
                                        {
                                            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/Poses/");
                                        }
                                        File.Create(Application.streamingAssetsPath + "/PoseMode/Poses/" + "Pose_" + n + ".txt").Close();
                                        // Writes bones 0–26, leaving out the two eye bones. The
                                        // load then maps line k to Bones[k].
                                        for (x = 0; x <= 26; x++)
                                        {
                                            SaveTransform(Application.streamingAssetsPath + "/PoseMode/Poses/" + "Pose_" + n + ".txt", FindBone(EditCharacter.gameObject, Bones[x]));
                                        }
                                    }
                                    else if (Selected == 2)
                                    {
                                        Menu = 19;
                                        PoseFile = 0;
                                    }
                                    else
                                        return;
                                }
                                // Edit Pose / Animation: Change bone
                                else if (Menu == 15)
                                {
                                    if (Selected == 1)
                                    {
                                        Bone--;
                                        if (Bone < 0)
                                            Bone = 0;
                                    }
                                    else if (Selected == 2)
                                    {
                                        Menu = 13;
                                    }
                                    else if (Selected == 3)
                                    {
                                        Bone++;
                                        Menu = 13;
                                    }
                                    else if (Selected == 4)
                                    {
                                        Bone += 2;
                                        Menu = 13;
                                    }
                                    else if (Selected == 5)
                                    {
                                        Bone += 3;
                                        Menu = 13;
                                    }
                                    else if (Selected == 6)
                                    {
                                        Bone++;
                                        if (Bone >= Bones.Length - 4)
                                            Bone = Bones.Length - 4;
                                    }
                                    // Recomputed after every press, so EditTransform follows the
                                    // bone that is now selected.
                                    EditTransform = FindBone(EditCharacter.gameObject, Bones[Bone]);
                                }
                                // Edit Pose / Animation: Custom Pose / Rotation - Reset to zero
                                else if (Menu == 16)
                                {
                                    if (Selected == 5)
                                        EditTransform.localRotation = new Quaternion(0, 0, 0, EditTransform.localRotation.w);
                                }
                                // Edit Pose / Animation: Custom Pose / Scale - Reset to one
                                else if (Menu == 17)
                                {
                                    if (Selected == 5)
                                        EditTransform.localScale = new Vector3(1, 1, 1);
                                }
                                // Edit Pose / Animation: Custom Pose / Position - Reset to zero
                                else if (Menu == 18)
                                {
                                    if (Selected == 5)
                                        EditTransform.localPosition = new Vector3(0, 0, 0);
                                }
                                // Pose: Load - Select a Pose
                                else if (Menu == 19)
                                {
                                    // Previous Page
                                    if (Selected == 1)
                                    {
                                        PoseFile--;
                                        if (PoseFile < 0)
                                            PoseFile = 0;
                                    }
                                    // Select pose
                                    else if (Selected == 2)
                                    {
                                        x = 0;
                                        // Line k of the file is applied to Bones[k], so the line
                                        // order must match the Bones array.
                                        foreach (string lines in File.ReadAllLines(Application.streamingAssetsPath + "/PoseMode/Poses/" + Labels[1].text + ".txt"))
                                        {
                                            LoadTransform(lines, FindBone(EditCharacter.gameObject, Bones[x]), GUITransform);
                                            x++;
                                        }
                                    }
                                    // Select pose
                                    else if (Selected == 3)
                                    {
                                        x = 0;
                                        foreach (string lines in File.ReadAllLines(Application.streamingAssetsPath + "/PoseMode/Poses/" + Labels[2].text + ".txt"))
                                        {
                                            LoadTransform(lines, FindBone(EditCharacter.gameObject, Bones[x]), GUITransform);
                                            x++;
                                        }
                                    }
                                    // Select pose
                                    else if (Selected == 4)
                                    {
                                        x = 0;
                                        foreach (string lines in File.ReadAllLines(Application.streamingAssetsPath + "/PoseMode/Poses/" + Labels[3].text + ".txt"))
                                        {
                                            LoadTransform(lines, FindBone(EditCharacter.gameObject, Bones[x]), GUITransform);
                                            x++;
                                        }
                                    }
                                    // Next Page
                                    else if (Selected == 5)
                                    {
                                        PoseFile++;
                                        if (PoseFile >= PoseFiles - 3)
                                            PoseFile = PoseFiles - 3;
                                        if (PoseFile < 0)
                                            PoseFile = 0;
                                    }
                                }
                                // Add Special
                                else if (Menu == 20)
                                {
                                    if (Selected == 1)
                                    {
                                        ObjectSelected = true;
                                        SelectedSpecial--;
                                        if (SelectedSpecial < 0)
                                            SelectedSpecial = 0;
                                    }
                                    else if (Selected == 2)
                                    {
                                        ObjectSelected = true;
                                        Menu = 2;
                                    }
                                    else if (Selected == 3)
                                    {
                                        ObjectSelected = true;
                                        SelectedSpecial++;
                                        Menu = 2;
                                    }
                                    else if (Selected == 4)
                                    {
                                        ObjectSelected = true;
                                        SelectedSpecial += 2;
                                        Menu = 2;
                                    }
                                    else if (Selected == 5)
                                    {
                                        ObjectSelected = true;
                                        SelectedSpecial++;
                                        if (SelectedSpecial > Specials.Length - 3)
                                            SelectedSpecial = Specials.Length - 3;
                                    }

                                    // UP and DOWN keep SelectedSpecial inside the list, so both
                                    // assignments below find their slot.
                                    try
                                    {
                                        EditObjectRef[0] = SpecialsRefs[SelectedSpecial];
                                    }
                                    catch
                                    {
                                    }

                                    SpawnSpecial(Specials[SelectedSpecial]);
                                    EditObjectRef[0] = SpecialsRefs[SelectedSpecial];
                                }
                                // Edit Transform
                                else if (Menu == 21)
                                {
                                    // Rotation
                                    if (Selected == 1)
                                    {
                                        Menu = 16;
                                    }
                                    // Scale
                                    else if (Selected == 2)
                                    {
                                        Menu = 17;
                                    }
                                    // Position
                                    else if (Selected == 3)
                                    {
                                        Menu = 18;
                                    }
                                    // Duplicate Selected
                                    else if (Selected == 4)
                                    {
                                        EditObjectRef[0] = Instantiate(EditObjectRef[0], Turtle.Yandere.transform.position, Turtle.Yandere.transform.rotation);
                                    }
                                    // Move selected to player's position
                                    else if (Selected == 5)
                                    {
                                        EditTransform.position = Turtle.Yandere.transform.position;
                                        EditTransform.rotation = Turtle.Yandere.transform.rotation;
                                    }
                                }
                                // Find Components: Selecting methods
                                else if (Menu == 22)
                                {
                                    // Rows 1 and 2 open the parent list (23) or the child list
                                    // (24), starting from a snapshot of the current object.
                                    if (Selected <= 2)
                                    {
                                        EditObject = 0;
                                        EditObjectRef[1] = EditObjectRef[0];
                                        Menu += Selected;
                                    }
                                }
                                // Find Components: Parent Components
                                else if (Menu == 23)
                                {
                                    if (Selected == 1)
                                    {
                                        EditObject--;
                                        if (EditObject < 0)
                                            EditObject = EditObjectRef[1].GetComponentsInParent<Transform>().Length - 4;
                                    }
                                    else if (Selected == 2)
                                    {
                                        Menu = 2;
                                    }
                                    else if (Selected == 3)
                                    {
                                        EditObject++;
                                        Menu = 2;
                                    }
                                    else if (Selected == 4)
                                    {
                                        EditObject += 2;
                                        Menu = 2;
                                    }
                                    else if (Selected == 5)
                                    {
                                        EditObject++;
                                        // Wraps from past the last page start back to 0, for
                                        // example 5 transforms means 3 goes to 0.
                                        if (EditObject > EditObjectRef[1].GetComponentsInParent<Transform>().Length - 3)
                                            EditObject = 0;
                                    }
                                    EditObjectRef[0] = EditObjectRef[1].GetComponentsInParent<Transform>()[EditObject].gameObject;
                                }
                                // Find Components: Child Components
                                else if (Menu == 24)
                                {
                                    if (Selected == 1)
                                    {
                                        EditObject--;
                                        if (EditObject < 0)
                                            EditObject = EditObjectRef[1].GetComponentsInChildren<Transform>(true).Length - 4;
                                    }
                                    else if (Selected == 2)
                                    {
                                        Menu = 2;
                                    }
                                    else if (Selected == 3)
                                    {
                                        EditObject++;
                                        Menu = 2;
                                    }
                                    else if (Selected == 4)
                                    {
                                        EditObject += 2;
                                        Menu = 2;
                                    }
                                    else if (Selected == 5)
                                    {
                                        EditObject++;
                                        if (EditObject > EditObjectRef[1].GetComponentsInChildren<Transform>(true).Length - 3)
                                            EditObject = 0;
                                    }
                                    EditObjectRef[0] = EditObjectRef[1].GetComponentsInChildren<Transform>(true)[EditObject].gameObject;
                                }
                                // Stuff / Load Pose
                                else if (Menu == 25)
                                {
                                    // Previous Page
                                    if (Selected == 1)
                                    {
                                        PoseFile--;
                                        if (PoseFile < 0)
                                            PoseFile = 0;
                                    }
                                    // Pose 1
                                    else if (Selected == 2)
                                    {
                                        // The label holds a file name without extension. LoadScene
                                        // reads PoseMode/<name>.txt.
                                        LoadScene(Labels[1].text);
                                    }
                                    // Pose 2
                                    else if (Selected == 3)
                                    {
                                        LoadScene(Labels[2].text);
                                    }
                                    // Pose 3
                                    else if (Selected == 4)
                                    {
                                        LoadScene(Labels[3].text);
                                    }
                                    // Next Page
                                    else if (Selected == 5)
                                    {
                                        PoseFiles = Directory.GetFiles(Application.streamingAssetsPath + "/PoseMode/", "save_*.txt").Length;
                                        PoseFile++;
                                        if (PoseFile >= PoseFiles - 3)
                                            PoseFile = PoseFiles - 3;
                                        if (PoseFile < 0)
                                            PoseFile = 0;
                                    }
                                }
                                // Change Textures
                                else if (Menu == 26)
                                {
                                    // Takes PNGs only from the top level of StreamingAssets. The
                                    // index cycles through 0..count-1, and with no files the read
                                    // throws.
                                    string[] allFiles = Directory.GetFiles(Application.streamingAssetsPath, "*.png");

                                    if (Selected == 1)
                                    {
                                        Tex0i++;
                                        if (Tex0i >= allFiles.Length)
                                            Tex0i = 0;
                                        try
                                        {
                                            // GetComponentInChildren returns null when the module
                                            // is missing. The NullReferenceException sends control
                                            // to the catch, which adds it.
                                            EditObjectRef[0].GetComponentInChildren<kg_TextureModule>().Tex0.LoadImage(File.ReadAllBytes(allFiles[Tex0i]));
                                        }
                                        catch
                                        {
                                            EditObjectRef[0].AddComponent<kg_TextureModule>().Tex0.LoadImage(File.ReadAllBytes(allFiles[Tex0i]));
                                        }
                                        // Material slots 0–2 each get their own texture module
                                        // field.
                                        EditCharacter.MyRenderer.materials[0].mainTexture = EditObjectRef[0].GetComponentInChildren<kg_TextureModule>().Tex0;
                                    }
                                    else if (Selected == 2)
                                    {
                                        Tex1i++;
                                        if (Tex1i >= allFiles.Length)
                                            Tex1i = 0;
                                        try
                                        {
                                            EditObjectRef[0].GetComponentInChildren<kg_TextureModule>().Tex1.LoadImage(File.ReadAllBytes(allFiles[Tex1i]));
                                        }
                                        catch
                                        {
                                            EditObjectRef[0].AddComponent<kg_TextureModule>().Tex1.LoadImage(File.ReadAllBytes(allFiles[Tex1i]));
                                        }
                                        EditCharacter.MyRenderer.materials[1].mainTexture = EditObjectRef[0].GetComponentInChildren<kg_TextureModule>().Tex1;
                                    }
                                    else if (Selected == 3)
                                    {
                                        Tex2i++;
                                        if (Tex2i >= allFiles.Length)
                                            Tex2i = 0;
                                        try
                                        {
                                            EditObjectRef[0].GetComponentInChildren<kg_TextureModule>().Tex2.LoadImage(File.ReadAllBytes(allFiles[Tex2i]));
                                        }
                                        catch
                                        {
                                            EditObjectRef[0].AddComponent<kg_TextureModule>().Tex2.LoadImage(File.ReadAllBytes(allFiles[Tex2i]));
                                        }
                                        EditCharacter.MyRenderer.materials[2].mainTexture = EditObjectRef[0].GetComponentInChildren<kg_TextureModule>().Tex2;
                                    }
                                }
                                // Grayscale
                                else if (Menu == 27)
                                {
                                    // Grayscale
                                    if (Selected == 1)
                                        Menu = 28;
                                    // Camera
                                    else if (Selected == 2)
                                        Menu = 29;
                                    // Rainy Sky
                                    else if (Selected == 5)
                                        RenderSettings.skybox = Turtle.Yandere.SlenderSkybox;
                                }
                                // Grayscale: Selective grayscale
                                else if (Menu == 28)
                                {
                                    // Toggle
                                    if (Selected == 1)
                                        Turtle.Yandere.SelectGrayscale.enabled = !Turtle.Yandere.SelectGrayscale.enabled;
                                }
                                else if (Menu == 30)
                                {
                                    // Previous Page
                                    if (Selected == 1)
                                    {
                                        PoseFile--;
                                        if (PoseFile < 0)
                                            PoseFile = 0;
                                    }
                                    // 1
                                    else if (Selected == 2)
                                    {
                                        try
                                        {
                                            StartCutscene(Labels[1].text, false);
                                        }
                                        catch (Exception ex)
                                        {
                                            // The error is written to a file relative to the
                                            // working directory.
                                            File.WriteAllText("eeeeee.txt", ex.Message);
                                        }
                                    }
                                    // 2
                                    else if (Selected == 3)
                                    {

                                        StartCutscene(Labels[2].text, false);
                                    }
                                    // 3
                                    else if (Selected == 4)
                                    {

                                        StartCutscene(Labels[3].text, false);
                                    }
                                    // 4
                                    else if (Selected == 5)
                                    {

                                        StartCutscene(Labels[4].text, false);
                                    }
                                    // Next Page
                                    else if (Selected == 6)
                                    {
                                        PoseFiles = Directory.GetFiles(Application.streamingAssetsPath + "/PoseMode/Cutscenes/", "*.txt").Length;
                                        PoseFile++;
                                        if (PoseFile >= PoseFiles - 4)
                                            PoseFile = PoseFiles - 4;
                                        if (PoseFile < 0)
                                            PoseFile = 0;
                                    }
                                }
                                // Screens
                                else if (Menu == 31)
                                {
                                    // Show Yandere Chan
                                    if (Selected == 1)
                                    {
                                        YanVisible = !YanVisible;
                                        YanVisibleCheck = true;
                                    }
                                    // Show Hud
                                    else if (Selected == 2)
                                    {
                                        Turtle.Yandere.HeartCamera.enabled = !Turtle.Yandere.HeartCamera.enabled;
                                        Turtle.Yandere.UICamera.gameObject.SetActive(Turtle.Yandere.HeartCamera.enabled);

                                        CloseMenu();
                                    }
                                    // Noclip
                                    else if (Selected == 3)
                                    {
                                        YanNoclip = !YanNoclip;
                                        Turtle.Yandere.MyController.enabled = !YanNoclip;
                                    }
                                    // Show GUI
                                    else if (Selected == 4)
                                    {
                                        ShowGUI = !ShowGUI;
                                    }
                                    // Rotation
                                    else if (Selected == 5)
                                    {
                                        RotationByEuler = !RotationByEuler;
                                    }
                                }
                                // Find Missing Students
                                else if (Menu == 32)
                                {
                                }
                            }
                            catch
                            {
                                Menu = 200;
                            }

                            // Every confirm press redraws the current page.
                            ShowMenu(Menu);
                        }
                        // Y and X are held buttons, so values change every frame while they are
                        // down, not once per press.
                        if (Turtle.PromptBar.Show)
                        {
                            if (Input.GetButton("Y"))
                            {
                                // Increase current time
                                if (Menu == 3)
                                {
                                    // Current Time
                                    if (Selected == 2)
                                    {
                                        // One frame of holding changes the clock by 0.2. At 60 fps
                                        // that is 12 units per second.
                                        Turtle.Yandere.Police.Clock.PresentTime += 0.2f;
                                    }
                                    // Atmosphere
                                    else if (Selected == 3)
                                    {
                                        // SetAtmosphere is called after writing the PlayerPrefs
                                        // value, so the scene reads the new value.
                                        PlayerPrefs.SetFloat("SchoolAtmosphere", PlayerPrefs.GetFloat("SchoolAtmosphere") + 10f);
                                        Turtle.Yandere.StudentManager.SetAtmosphere();
                                    }
                                }
                                // Hair Color
                                else if (Menu == 10)
                                {
                                    // Red
                                    if (Selected == 1)
                                    {
                                        EditCharacter.Cosmetic.HairRenderer.material.color += new Color(.05f, 0, 0);
                                    }
                                    // Green
                                    else if (Selected == 2)
                                    {
                                        EditCharacter.Cosmetic.HairRenderer.material.color += new Color(0, .05f, 0);
                                    }
                                    // Blue
                                    else if (Selected == 3)
                                    {
                                        EditCharacter.Cosmetic.HairRenderer.material.color += new Color(0, 0, .05f);
                                    }
                                }
                                // Custom Pose: Change rotation - Increase amount
                                else if (Menu == 16)
                                {
                                    if (Selected == 1)
                                        EditTransform.localRotation = new Quaternion(EditTransform.localRotation.x + Amount, EditTransform.localRotation.y, EditTransform.localRotation.z, EditTransform.localRotation.w);
                                    else if (Selected == 2)
                                        EditTransform.localRotation = new Quaternion(EditTransform.localRotation.x, EditTransform.localRotation.y + Amount, EditTransform.localRotation.z, EditTransform.localRotation.w);
                                    else if (Selected == 3)
                                        EditTransform.localRotation = new Quaternion(EditTransform.localRotation.x, EditTransform.localRotation.y, EditTransform.localRotation.z + Amount, EditTransform.localRotation.w);
                                    else if (Selected == 4)
                                        Amount += .005f;
                                }
                                // Custom Pose: Change scale - Increase amount
                                else if (Menu == 17)
                                {
                                    if (Selected == 1)
                                        EditTransform.localScale += new Vector3(Amount, 0, 0);
                                    else if (Selected == 2)
                                        EditTransform.localScale += new Vector3(0, Amount, 0);
                                    else if (Selected == 3)
                                        EditTransform.localScale += new Vector3(0, 0, Amount);
                                    else if (Selected == 4)
                                        Amount += .005f;
                                }
                                // Custom Pose: Change position - Increase amount
                                else if (Menu == 18)
                                {
                                    if (Selected == 1)
                                        EditTransform.localPosition += new Vector3(Amount, 0, 0);
                                    else if (Selected == 2)
                                        EditTransform.localPosition += new Vector3(0, Amount, 0);
                                    else if (Selected == 3)
                                        EditTransform.localPosition += new Vector3(0, 0, Amount);
                                    else if (Selected == 4)
                                        Amount += .005f;
                                }
                                // Grayscale: Selective Grayscale
                                else if (Menu == 28)
                                {
                                    // Desaturation
                                    if (Selected == 2)
                                    {
                                        Turtle.Yandere.SelectGrayscale.desaturation += 0.5f;
                                    }
                                    // Tolerance
                                    else if (Selected == 3)
                                    {
                                        Turtle.Yandere.SelectGrayscale.tolerance += 0.5f;
                                    }
                                    // Sensitivity
                                    else if (Selected == 4)
                                    {
                                        Turtle.Yandere.SelectGrayscale.sensitivity += 0.5f;
                                    }
                                }
                                // Grayscale: Camera
                                else if (Menu == 29)
                                {
                                    // BlurDistance
                                    if (Selected == 1)
                                    {
                                        // Relies on the main camera having at least three
                                        // Vignetting components. Index 2 is the one that is
                                        // changed.
                                        Camera.main.GetComponents<Vignetting>()[2].blurDistance += 0.5f;
                                    }
                                    // Blur
                                    else if (Selected == 2)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].blur += 0.5f;
                                    }
                                    // ChromaticAberration
                                    else if (Selected == 3)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].chromaticAberration += 0.5f;
                                    }
                                    // Intensity
                                    else if (Selected == 4)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].intensity += 0.5f;
                                    }
                                    // BlurSpread
                                    else if (Selected == 5)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].blurSpread += 0.5f;
                                    }
                                }
                            }
                            else if (Input.GetButton("X"))
                            {
                                // Decrease current time
                                if (Menu == 3)
                                {
                                    // Current Time
                                    if (Selected == 2)
                                    {
                                        Turtle.Yandere.Police.Clock.PresentTime -= 0.2f;
                                    }
                                    // Atmosphere
                                    else if (Selected == 3)
                                    {
                                        PlayerPrefs.SetFloat("SchoolAtmosphere", PlayerPrefs.GetFloat("SchoolAtmosphere") - 10f);
                                        Turtle.Yandere.StudentManager.SetAtmosphere();
                                    }
                                }
                                // Hair Color
                                else if (Menu == 10)
                                {
                                    // Red
                                    if (Selected == 1)
                                    {
                                        EditCharacter.Cosmetic.HairRenderer.material.color -= new Color(.05f, 0, 0);
                                    }
                                    // Green
                                    else if (Selected == 2)
                                    {
                                        EditCharacter.Cosmetic.HairRenderer.material.color -= new Color(0, .05f, 0);
                                    }
                                    // Blue
                                    else if (Selected == 3)
                                    {
                                        EditCharacter.Cosmetic.HairRenderer.material.color -= new Color(0, 0, .05f);
                                    }
                                }
                                // Custom Pose: Change rotation - Decrease amount
                                else if (Menu == 16)
                                {
                                    if (Selected == 1)
                                        EditTransform.localRotation = new Quaternion(EditTransform.localRotation.x - Amount, EditTransform.localRotation.y, EditTransform.localRotation.z, EditTransform.localRotation.w);
                                    else if (Selected == 2)
                                        EditTransform.localRotation = new Quaternion(EditTransform.localRotation.x, EditTransform.localRotation.y - Amount, EditTransform.localRotation.z, EditTransform.localRotation.w);
                                    else if (Selected == 3)
                                        EditTransform.localRotation = new Quaternion(EditTransform.localRotation.x, EditTransform.localRotation.y, EditTransform.localRotation.z - Amount, EditTransform.localRotation.w);
                                    else if (Selected == 4)
                                        Amount -= .005f;
                                }
                                // Custom Pose: Change scale - Decrease amount
                                else if (Menu == 17)
                                {
                                    if (Selected == 1)
                                        EditTransform.localScale -= new Vector3(Amount, 0, 0);
                                    else if (Selected == 2)
                                        EditTransform.localScale -= new Vector3(0, Amount, 0);
                                    else if (Selected == 3)
                                        EditTransform.localScale -= new Vector3(0, 0, Amount);
                                    else if (Selected == 4)
                                        Amount -= .005f;
                                }
                                // Custom Pose: Change position - Decrease amount
                                else if (Menu == 18)
                                {
                                    if (Selected == 1)
                                        EditTransform.localPosition -= new Vector3(Amount, 0, 0);
                                    else if (Selected == 2)
                                        EditTransform.localPosition -= new Vector3(0, Amount, 0);
                                    else if (Selected == 3)
                                        EditTransform.localPosition -= new Vector3(0, 0, Amount);
                                    else if (Selected == 4)
                                        Amount -= .005f;
                                }
                                // Grayscale: Selective Grayscale
                                else if (Menu == 28)
                                {
                                    // Desaturation
                                    if (Selected == 2)
                                    {
                                        Turtle.Yandere.SelectGrayscale.desaturation -= 0.5f;
                                    }
                                    // Tolerance
                                    else if (Selected == 3)
                                    {
                                        Turtle.Yandere.SelectGrayscale.tolerance -= 0.5f;
                                    }
                                    // Sensitivity
                                    else if (Selected == 4)
                                    {
                                        Turtle.Yandere.SelectGrayscale.sensitivity -= 0.5f;
                                    }
                                }
                                // Grayscale: Camera
                                else if (Menu == 29)
                                {
                                    // BlurDistance
                                    if (Selected == 1)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].blurDistance -= 0.5f;
                                    }
                                    // Blur
                                    else if (Selected == 2)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].blur -= 0.5f;
                                    }
                                    // ChromaticAberration
                                    else if (Selected == 3)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].chromaticAberration -= 0.5f;
                                    }
                                    // Intensity
                                    else if (Selected == 4)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].intensity -= 0.5f;
                                    }
                                    // BlurSpread
                                    else if (Selected == 5)
                                    {
                                        Camera.main.GetComponents<Vignetting>()[2].blurSpread -= 0.5f;
                                    }
                                }
                            }
                            ShowMenu(Menu);
                        }
                    }

                    // Moves the cinematic camera along the player camera's facing by axis input
                    // divided by 3 each frame, and copies its angles.
                    if (FreeCam)
                    {
                        Turtle.Yandere.CinematicCamera.transform.position += (Turtle.Yandere.RPGCamera.transform.TransformDirection(new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical")))) / 3f;
                        Turtle.Yandere.CinematicCamera.transform.eulerAngles = Turtle.Yandere.RPGCamera.transform.eulerAngles;

                        if (Physics.Raycast(Turtle.Yandere.CinematicCamera.transform.position, Turtle.Yandere.RPGCamera.transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, RayCastValue))
                        {
                            try
                            {
                                // Each name is caught separately, because hit.rigidbody is null
                                // for static colliders.
                                GUICollider = hit.collider.name;
                            }
                            catch
                            {
                                GUICollider = "";
                            }

                            try
                            {
                                GUITransform = hit.transform.name;
                            }
                            catch
                            {
                                GUITransform = "";
                            }

                            try
                            {
                                GUIRigidBody = hit.rigidbody.name;
                            }
                            catch
                            {
                                GUIRigidBody = "";
                            }

                            if (Input.GetButtonDown("Y"))
                            {
                                EditObjectRef[0] = hit.transform.gameObject;
                            }
                        }

                        // Screenshot
                        if (Input.GetButtonDown("X"))
                        {
                            i = 0;
                            // Uses the first free PoseMode_i.png index, so earlier shots are kept.
                            while (File.Exists(Application.streamingAssetsPath + "/Photographs/PoseMode_" + i + ".png"))
                            {
                                i++;
                            }
                            ScreenCapture.CaptureScreenshot(Application.streamingAssetsPath + "/Photographs/PoseMode_" + i + ".png");
                        }
                        // Leave the free camera
                        else if (Input.GetButtonDown("B"))
                        {
                            Turtle.Yandere.CinematicCamera.active = false;
                            Turtle.Yandere.CanMove = true;
                            FreeCam = false;
                        }
                    }
                    // Can see Yandere Chan
                    if (YanVisibleCheck)
                    {
                        YanVisibleCheck = false;

                        // Hides the player by clearing the mesh, hair and eye scale. Showing her
                        // again rebuilds these through SetUniform and UpdateHair.
                        if (!YanVisible)
                        {
                            Turtle.Yandere.MyRenderer.sharedMesh = null;
                            // Starts at 1, so hairstyle 0 is left unchanged.
                            for (x = 1; x < Turtle.Yandere.Hairstyles.Length; x++)
                            {
                                Turtle.Yandere.Hairstyles[x].SetActive(false);
                            }
                            Turtle.Yandere.LeftEye.localScale = new Vector3(0f, 0f, 0f);
                            Turtle.Yandere.RightEye.localScale = new Vector3(0f, 0f, 0f);
                            Turtle.Yandere.Barcode.SetActive(false);
                            Turtle.Yandere.Punching = true;
                        }
                        else
                        {
                            Turtle.Yandere.SetUniform();
                            Turtle.Yandere.LeftEye.localScale = new Vector3(1f, 1f, 1f);
                            Turtle.Yandere.RightEye.localScale = new Vector3(1f, 1f, 1f);
                            Turtle.Yandere.UpdateHair();
                            Turtle.Yandere.Barcode.SetActive(true);
                            Turtle.Yandere.Punching = false;
                        }
                    }

                    // Noclip
                    if (YanNoclip)
                    {
                        Turtle.Yandere.transform.position += (Turtle.Yandere.RPGCamera.transform.TransformDirection(new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical")))) / 3f;
                    }

                    //CompareObject
                    if (CompareObject != null)
                    {
                        // Within 10 units, scale and volume are |d - 10| × 0.2 clamped to 0..1.
                        // For example, d = 8 gives 0.4, and d ≤ 5 gives 1.
                        float Distance = Vector3.Distance(Yan.transform.position, CompareObject.transform.position);
                        float MaxDistance = 10f;

                        if (Distance < MaxDistance)
                        {
                            float Clamped = Mathf.Abs((Distance - MaxDistance) * 0.2f);
                            
                            if(Clamped < 0)
                            {
                                Clamped = 0;
                            }

                            if(Clamped > 1)
                            {
                                Clamped = 1;
                            }

                            Subtitle.transform.localScale = new Vector3(Clamped, Clamped, Clamped);
                            if(VoiceClip != null)
                            {
                                VoiceClip.GetComponent<AudioSource>().volume = Clamped;
                            }
                            
                        }
                        else
                        {
                            Subtitle.transform.localScale = Vector3.zero;
                            if(VoiceClip != null)
                            {
                                VoiceClip.GetComponent<AudioSource>().volume = 0;
                            }
                        }

                        if(VoiceClip != null && AudioScaling)
                        {
                            VoiceClip.GetComponent<AudioSource>().pitch = Time.timeScale;
                        }
                    }

                    OsanaTimer += Time.deltaTime;

                    // Portrait
                    if (Portrait)
                    {
                        PortraitTimer += Time.deltaTime;
                        // Captures from 1.5 s on, then after 1.65 s returns to LoadingScene and
                        // restores 1920×1080.
                        if (PortraitTimer >= 1.5f)
                        {
                            ScreenCapture.CaptureScreenshot(Application.streamingAssetsPath + "/Portraits/" + PortraitStudName + ".png");

                            if(PortraitTimer >= 1.65f)
                            {
                                SceneManager.LoadScene("LoadingScene");
                                Screen.SetResolution(1920, 1080, false);
                                Portrait = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps and moves the highlight and shows the Increase/Decrease prompt on pages with
    /// held-button values. Errors are shown on the player's subtitle.
    /// </summary>
    public void UpdateHighlight()
    {
        try
        {
            if (UsePhoneMenu)
            {
                PoseModeThing.UpdateHighlight();
            }
            else
            {
                // Row 2 on Menu 2 is the name display and cannot be selected.
                if (Menu == 2 && Selected == 2)
                    Selected = 1;

                if (Selected < 1)
                {
                    Selected = 8;
                }
                else if (Selected > 8)
                {
                    Selected = 1;
                }

                // Rows are 50 px apart, going down from y = 175 for row 1.
                Turtle.Highlight.localPosition = new Vector3(Turtle.Highlight.transform.localPosition.x, 225 - (50 * Selected), Turtle.Highlight.transform.localPosition.z);
            }

            if (Menu == 3 || Menu == 10 || Menu == 16 || Menu == 17 || Menu == 18 || Menu == 28 || Menu == 29)
            {
                Turtle.PromptBar.ClearButtons();
                Turtle.PromptBar.Label[2].text = "Decrease";
                Turtle.PromptBar.Label[3].text = "Increase";
                Turtle.PromptBar.UpdateButtons();
                Turtle.PromptBar.Show = true;
            }
            else
            {
                Turtle.PromptBar.ClearButtons();
                Turtle.PromptBar.Show = false;
            }
        }
        catch (Exception ex)
        {
            Yan.Subtitle.Label.text = ex.ToString();
        }
    }

    /// <summary>
    /// Fills the seven labels for a menu page. Any exception switches to the crash page, except on
    /// Menu 26.
    /// </summary>
    private void ShowMenu(int Menu)
    {
        Labels[6].text = "";

        if (Menu > 0)
        {
            Labels[5].text = "Back";
        }
        else if (Menu < 0)
        {
            Menu = 0;
        }

        if (!UsePhoneMenu)
        {
            // Resets the row colors from the Back row, undoing the dimming applied by earlier
            // pages.
            Labels[0].color = Labels[5].color;
            Labels[1].color = Labels[5].color;
            Labels[2].color = Labels[5].color;
            Labels[3].color = Labels[5].color;
            Labels[4].color = Labels[5].color;
            Labels[6].color = Labels[5].color;
        }

        try
        {
            // Regular Menu
            if (Menu == 0)
            {
                Labels[0].text = "Edit Characters";
                Labels[1].text = "Edit Scene";
                Labels[2].text = "Stuff";
                Labels[3].text = "Advanced Edit";
                Labels[4].text = "Fly with Camera";
                Labels[5].text = "Leave";
            }
            // Edit Character
            else if (Menu == 1)
            {
                Labels[0].text = "Select a Character";

                Labels[1].color -= new Color(.5f, .5f, 0, 0);


                try
                {
                    // This throws when no character is selected. The catch then dims the rows that
                    // need one.
                    if (EditCharacter.Name == "")
                        Labels[1].text = EditCharacter.name;
                    else
                        Labels[1].text = EditCharacter.Name;
                }
                catch
                {
                    NoCharacterSelected = true;
                    Labels[1].text = "None Selected";
                    Labels[2].color -= new Color(0, 0, 0, .5f);
                    Labels[3].color -= new Color(0, 0, 0, .5f);
                    Labels[4].color -= new Color(0, 0, 0, .5f);
                }

                Labels[2].text = "Place Character";
                Labels[3].text = "Customize Character";
                Labels[4].text = "Edit Pose / Animation";

                if (Selected == 2)
                    Selected = 3;
            }
            // Select Special
            else if (Menu == 2)
            {
                Labels[0].text = "Select Special";

                Labels[1].color -= new Color(.5f, .5f, 0, 0);

                try
                {
                    Labels[1].text = EditObjectRef[0].name;
                }
                catch
                {
                    ObjectSelected = false;
                    Labels[1].text = "None Selected";
                    Labels[2].color -= new Color(0, 0, 0, .5f);
                    Labels[3].color -= new Color(0, 0, 0, .5f);
                    Labels[4].color -= new Color(0, 0, 0, .5f);
                }

                Labels[2].text = "Old Edit System";
                Labels[3].text = "Edit Transform";
                Labels[4].text = "Find Components";
            }
            // Stuff
            else if (Menu == 3)
            {
                Labels[0].text = "Time: " + !Turtle.Yandere.Police.Clock.StopTime;
                Labels[1].text = "Time: " + Turtle.Yandere.Police.Clock.TimeText;
                Labels[2].text = "Atmosphere: " + PlayerPrefs.GetFloat("SchoolAtmosphere");
                Labels[3].text = "Cutscenes";
                Labels[4].text = "Sky and Camera effects";
            }
            // Add Advance Menu
            else if (Menu == 4)
            {
                Labels[0].text = "Save Scene";
                Labels[1].text = "Load Scene";
                Labels[2].text = "Screen";
                Labels[3].text = "3D Meshes";
                Labels[4].text = "";
            }
            // Character Selection
            else if (Menu == 5)
            {
                StudentScript[] Students = FindObjectsOfType<StudentScript>();
                if (CharacterID <= 0)
                    Labels[0].color -= new Color(0, 0, 0, .5f);
                if (CharacterID >= Students.Length - 4)
                    Labels[6].color -= new Color(0, 0, 0, .5f);

                Labels[0].text = "UP";

                // Reads CharacterID + 3, so fewer than four students from CharacterID sends
                // control to the crash page.
                if (Students[CharacterID + 3].StudentID != 0)
                {
                    Labels[1].text = Students[CharacterID].StudentID + "- " + Students[CharacterID].Name;
                    Labels[2].text = Students[CharacterID + 1].StudentID + "- " + Students[CharacterID + 1].Name;
                    Labels[3].text = Students[CharacterID + 2].StudentID + "- " + Students[CharacterID + 2].Name;
                    Labels[4].text = Students[CharacterID + 3].StudentID + "- " + Students[CharacterID + 3].Name;
                }
                else
                {
                    Labels[1].text = Students[CharacterID].name;
                    Labels[2].text = Students[CharacterID + 1].name;
                    Labels[3].text = Students[CharacterID + 2].name;
                    Labels[4].text = Students[CharacterID + 3].name;
                }

                Labels[6].text = "DOWN";
            }
            // Custom Student
            else if (Menu == 6)
            {
                Labels[0].text = "Clothes";
                Labels[1].text = "Accessories";
                Labels[2].text = "Hair Style";
                Labels[3].text = "Hair Color";
                Labels[4].text = "Textures";
            }
            // Edit Animations / Positions
            else if (Menu == 7)
            {
                Labels[2].color -= new Color(0, 0, 0, .5f);
                Labels[4].color -= new Color(0, 0, 0, .5f);

                // EditStudents is indexed by CharacterID, so edit mode belongs to the list
                // position, not to the student.
                Labels[0].text = "Edit Mode : " + EditStudents[CharacterID].ToString();
                Labels[1].text = "Existing Animations";
                Labels[2].text = "Create Portrait";
                Labels[3].text = "Custom Pose";
                Labels[4].text = "Custom Animation";
            }
            // Student: Change Accessories
            else if (Menu == 8)
            {
                if (Accessory <= 0)
                    Labels[0].color -= new Color(0, 0, 0, .5f);
                if (Accessory >= Accessories.Length - 3)
                    Labels[4].color -= new Color(0, 0, 0, .5f);

                Labels[0].text = "UP";
                Labels[1].text = Accessories[Accessory];
                Labels[2].text = Accessories[Accessory + 1];
                Labels[3].text = Accessories[Accessory + 2];
                Labels[4].text = "DOWN";
            }
            // Student: Hair Color
            else if (Menu == 10)
            {
                Labels[0].text = "Red " + EditCharacter.Cosmetic.HairRenderer.material.color.r.ToString("0.00");
                Labels[1].text = "Green " + EditCharacter.Cosmetic.HairRenderer.material.color.g.ToString("0.00");
                Labels[2].text = "Blue " + EditCharacter.Cosmetic.HairRenderer.material.color.b.ToString("0.00");
                Labels[3].text = "";
                Labels[4].text = "";
            }
            // Animation Select - Play Animation for Characters
            else if (Menu == 11)
            {
                Labels[0].text = "Stop";
                Labels[1].text = "UP";
                Labels[2].text = Labels[3].text = Labels[4].text = "";
                x = 0;
                foreach (AnimationState state in EditCharacter.CharacterAnimation)
                {
                    if (x == Anim)
                    {
                        Labels[2].text = state.name;
                    }
                    else if (x == Anim + 1)
                    {
                        Labels[3].text = state.name;
                    }
                    else if (x == Anim + 2)
                    {
                        Labels[4].text = state.name;
                        break;
                    }
                    x++;
                }
                Labels[6].text = "DOWN";
            }
            // Edit Animations / Positions
            else if (Menu == 12)
            {
                Labels[0].color -= new Color(0, 0, 0, .5f);
                Labels[1].color -= new Color(0, 0, 0, .5f);
                Labels[2].color -= new Color(0, 0, 0, .5f);
                Labels[4].color -= new Color(0, 0, 0, .5f);

                Labels[0].text = "Locations";
                Labels[1].text = "Animations / Poses";
                Labels[2].text = "Subtitles";
                Labels[3].text = "";
                Labels[4].text = "How long can the text of a button be, I wonder.";
            }
            // Edit Animations / Positions
            else if (Menu == 13)
            {
                Labels[0].text = "Save Pose / Load Pose";
                Labels[1].text = "Bone: " + Bones[Bone];
                Labels[2].text = "Rotation";
                Labels[3].text = "Scale";
                Labels[4].text = "Position";
            }
            // Pose: Save / Load Pose
            else if (Menu == 14)
            {
                Labels[0].text = "Save Pose";
                Labels[1].text = "Load Pose";
                Labels[2].text = "";
                Labels[3].text = "";
                Labels[4].text = "";
            }
            // Change bone
            else if (Menu == 15)
            {
                if (Bone <= 0)
                    Labels[0].color -= new Color(0, 0, 0, .5f);
                if (Bone >= Bones.Length - 3)
                    Labels[4].color -= new Color(0, 0, 0, .5f);

                Labels[0].text = "UP";
                Labels[1].text = Bones[Bone];
                Labels[2].text = Bones[Bone + 1];
                Labels[3].text = Bones[Bone + 2];
                Labels[4].text = Bones[Bone + 3];
                Labels[6].text = "DOWN";
            }
            // EditObject: Change rotation
            else if (Menu == 16)
            {
                Labels[0].text = "X " + EditTransform.localRotation.x.ToString("0.000");
                Labels[1].text = "Y " + EditTransform.localRotation.y.ToString("0.000");
                Labels[2].text = "Z " + EditTransform.localRotation.z.ToString("0.000");
                Labels[3].text = "Amount: " + Amount.ToString("0.000");
                Labels[4].text = "Reset to Zero";
            }
            // EditObject: Change Scale
            else if (Menu == 17)
            {
                Labels[0].text = "X " + EditTransform.localScale.x.ToString("0.000");
                Labels[1].text = "Y " + EditTransform.localScale.y.ToString("0.000");
                Labels[2].text = "Z " + EditTransform.localScale.z.ToString("0.000");
                Labels[3].text = "Amount: " + Amount.ToString("0.000");
                Labels[4].text = "Reset to One";
            }
            // EditObject: Change position
            else if (Menu == 18)
            {
                Labels[0].text = "X " + EditTransform.localPosition.x.ToString("0.000");
                Labels[1].text = "Y " + EditTransform.localPosition.y.ToString("0.000");
                Labels[2].text = "Z " + EditTransform.localPosition.z.ToString("0.000");
                Labels[3].text = "Amount: " + Amount.ToString("0.000");
                Labels[4].text = "Reset to Zero";
            }
            // Select Pose: PoseFiles "Saveable Zone"
            else if (Menu == 19)
            {
                string[] allFiles = Directory.GetFiles(Application.streamingAssetsPath + "/PoseMode/Poses/", "*.txt");
                PoseFiles = allFiles.Length;

                if (PoseFile <= 0)
                    Labels[0].color -= new Color(0, 0, 0, .5f);
                if (PoseFile >= PoseFiles - 3)
                    Labels[4].color -= new Color(0, 0, 0, .5f);

                Labels[0].text = "UP";
                if (PoseFiles >= 1)
                    Labels[1].text = allFiles[PoseFile].Split('/')[allFiles[PoseFile].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[1].text = "";

                if (PoseFiles >= 2)
                    Labels[2].text = allFiles[PoseFile + 1].Split('/')[allFiles[PoseFile + 1].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[2].text = "";

                if (PoseFiles >= 3)
                    Labels[3].text = allFiles[PoseFile + 2].Split('/')[allFiles[PoseFile + 2].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[3].text = "";

                Labels[4].text = "DOWN";
            }
            // Add specials
            else if (Menu == 20)
            {
                Labels[0].text = "UP";
                Labels[1].text = Specials[SelectedSpecial];
                Labels[2].text = Specials[SelectedSpecial + 1];
                Labels[3].text = Specials[SelectedSpecial + 2];
                Labels[4].text = "DOWN";

                if (SelectedSpecial >= SpecialsRefs.Length - 3)
                    Labels[4].color -= new Color(0, 0, 0, .5f);
            }
            // Edit Transform
            else if (Menu == 21)
            {
                Labels[0].text = "Rotation";
                Labels[1].text = "Scale";
                Labels[2].text = "Position";
                Labels[3].text = "Duplicate";
                Labels[4].text = "Place";
            }
            // Find Components: Selecting methods
            else if (Menu == 22)
            {
                Labels[0].text = "Parent Components";
                Labels[1].text = "Child Components";
                Labels[2].text = "";
                Labels[3].text = "";
                Labels[4].text = "";
            }
            // Find Components: Parent Components
            else if (Menu == 23)
            {
                Labels[0].text = "UP";

                Labels[1].text = EditObjectRef[1].GetComponentsInParent<Transform>(true)[EditObject].name;
                Labels[2].text = EditObjectRef[1].GetComponentsInParent<Transform>(true)[EditObject + 1].name;
                Labels[3].text = EditObjectRef[1].GetComponentsInParent<Transform>(true)[EditObject + 2].name;

                Labels[4].text = "DOWN";
            }
            // Find Components: Child Components
            else if (Menu == 24)
            {
                Labels[0].text = "UP";

                Labels[1].text = EditObjectRef[1].GetComponentsInChildren<Transform>(true)[EditObject].name;
                Labels[2].text = EditObjectRef[1].GetComponentsInChildren<Transform>(true)[EditObject + 1].name;
                Labels[3].text = EditObjectRef[1].GetComponentsInChildren<Transform>(true)[EditObject + 2].name;

                Labels[4].text = "DOWN";
            }
            // Pose: Select a Pose
            else if (Menu == 25)
            {
                string[] allFiles = Directory.GetFiles(Application.streamingAssetsPath + "/PoseMode/", "save_*.txt");

                if (PoseFile <= 0)
                    Labels[0].color -= new Color(0, 0, 0, .5f);
                if (PoseFile >= allFiles.Length - 3)
                    Labels[4].color -= new Color(0, 0, 0, .5f);

                Labels[0].text = "UP";
                if (allFiles.Length >= 1)
                    Labels[1].text = allFiles[PoseFile].Split('/')[allFiles[PoseFile].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[1].text = "";

                if (allFiles.Length >= 2)
                    Labels[2].text = allFiles[PoseFile + 1].Split('/')[allFiles[PoseFile + 1].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[2].text = "";

                if (allFiles.Length >= 3)
                    Labels[3].text = allFiles[PoseFile + 2].Split('/')[allFiles[PoseFile + 2].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[3].text = "";

                Labels[4].text = "DOWN";
            }
            // Change Textures
            else if (Menu == 26)
            {
                Labels[0].text = "Texture 1";
                Labels[1].text = "Texture 2";
                Labels[2].text = "Texture 3";
                Labels[3].text = "";
                Labels[4].text = "";

            }
            // Grayscale
            else if(Menu == 27)
            {
                Labels[0].text = "Grayscale";
                Labels[1].text = "Camera";
                Labels[2].text = "";
                Labels[3].text = "";
                Labels[4].text = "Rainy Sky";
            }
            // Grayscale: Selective Grayscale
            else if(Menu == 28)
            {
                Labels[0].text = "Enabled: " + Turtle.Yandere.SelectGrayscale.enabled;
                Labels[1].text = "Desaturation: " + Turtle.Yandere.SelectGrayscale.desaturation.ToString("0.0");                
                Labels[2].text = "Tolerance" + Turtle.Yandere.SelectGrayscale.tolerance.ToString("0.0");
                Labels[3].text = "Sensitivity" + Turtle.Yandere.SelectGrayscale.sensitivity.ToString("0.0");
                Labels[4].text = "";
            }
            // Grayscale: Camera
            else if (Menu == 29)
            {
                Labels[0].text = "BlurDistance " + Camera.main.GetComponents<Vignetting>()[2].blurDistance.ToString("0.0");
                Labels[1].text = "Blur " + Camera.main.GetComponents<Vignetting>()[2].blur.ToString("0.0");
                Labels[2].text = "ChromaticAberration " + Camera.main.GetComponents<Vignetting>()[2].chromaticAberration.ToString("0.0");
                Labels[3].text = "Intensity " + Camera.main.GetComponents<Vignetting>()[2].intensity.ToString("0.0");
                Labels[4].text = "BlurSpread " + Camera.main.GetComponents<Vignetting>()[2].blurSpread.ToString("0.0");
            }
            // Cutscenes
            else if (Menu == 30)
            {
                string[] allFiles = Directory.GetFiles(Application.streamingAssetsPath + "/PoseMode/Cutscenes/", "*.txt");

                if (PoseFile <= 0)
                    Labels[0].color -= new Color(0, 0, 0, .5f);
                if (PoseFile >= allFiles.Length - 4)
                    Labels[6].color -= new Color(0, 0, 0, .5f);

                Labels[0].text = "UP";
                if (allFiles.Length >= 1)
                    Labels[1].text = allFiles[PoseFile].Split('/')[allFiles[PoseFile].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[1].text = "";

                if (allFiles.Length >= 2)
                    Labels[2].text = allFiles[PoseFile + 1].Split('/')[allFiles[PoseFile + 1].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[2].text = "";

                if (allFiles.Length >= 3)
                    Labels[3].text = allFiles[PoseFile + 2].Split('/')[allFiles[PoseFile + 2].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[3].text = "";

                if (allFiles.Length >= 4)
                    Labels[4].text = allFiles[PoseFile + 3].Split('/')[allFiles[PoseFile + 3].Split('/').Length - 1].Replace(".txt", "");
                else
                    Labels[4].text = "";

                Labels[6].text = "DOWN";
            }
            // Options
            else if (Menu == 31)
            {
                Labels[0].text = "Show Yandere Chan: " + YanVisible;
                Labels[1].text = "Show Hud: " + Turtle.Yandere.HeartCamera.enabled;
                Labels[2].text = "Noclip: " + YanNoclip;
                Labels[3].text = "Show GUI: " + ShowGUI;
                Labels[4].text = "Rotation by: " + (RotationByEuler ? "Euler" : "Quaternion");
            }
            // Find Missing Characters
            else if (Menu == 32)
            {
            }
            else if (Menu == 40)
            {
                Labels[0].text = "Start: 0.000";
                Labels[1].text = "End: 0.000";
                Labels[1].text = "Text Color";
                Labels[3].text = "Text Size";
                Labels[4].text = "";
            }
        }
        catch
        {
            // On Menu 26 a failure leaves the texture labels as they are.
            if (Menu != 26)
            {
                Menu = 200;
            }
        }

        if (Menu == 200)
        {
            Labels[0].text = "Crash!";
            Labels[1].text = "Crash!";
            Labels[2].text = "Crash!";
            Labels[3].text = "Crash!";
            Labels[4].text = "Crash!";
        }

        UpdateHighlight();

        // Removes the PrayWindow warning elements the first time they are found.
        if (GameObject.Find("PrayWindow/WarningLabel") != null)
        {
            Destroy(GameObject.Find("PrayWindow/WarningLabel"));
            Destroy(GameObject.Find("PrayWindow/WarningBG"));
        }
    }

    /// <summary>
    /// Re-reads Settings.txt on every open, then shows either the phone menu or the PrayWindow menu
    /// and freezes the player.
    /// </summary>
    public void OpenMenu()
    {
        try
        {
            string[] SettingsLines = File.ReadAllLines(Application.streamingAssetsPath + "/PoseMode/Settings.txt");
            foreach (string Line in SettingsLines)
            {
                // Only the text before the first ':' is taken as the key. A line with no ':' makes
                // Fields[1] throw, and the catch then falls back to the classic menu.
                string[] Fields = Line.Split(':');
                switch (Fields[0])
                {
                    case "UseNewMenu":
                        UsePhoneMenu = Fields[1] == "true";
                        break;
                    case "gui_StartingAddress":
                        gui_StartingAddress = Convert.ToInt32(Fields[1]);
                        break;
                    case "":
                        break;
                }
            }
        }
        catch
        {
            UsePhoneMenu = false;
        }

        if (UsePhoneMenu)
        {
            if (!PoseModeThing.Show)
            {
                if (PoseMenuEnabled)
                {
                    PoseMode = true;
                    PoseModeThing.Show = true;
                    Turtle.Yandere.CanMove = false;
                    Turtle.Yandere.CharacterAnimation.CrossFade(Turtle.Yandere.IdleAnim);
                    Menu = 0;
                    Anim = 0;
                    ShowMenu(0);
                }
            }
        }
        else
        {
            if (!Turtle.Show)
            {
                if (PoseMenuEnabled)
                {
                    PoseMode = true;
                    Turtle.Show = true;
                    Turtle.PrayWindow.gameObject.active = true;
                    Turtle.Yandere.CanMove = false;
                    Turtle.Yandere.CharacterAnimation.CrossFade(Turtle.Yandere.IdleAnim);
                    LabelNames[0] = (Turtle.Yandere.SanityBased) ? "Disable Sanity Anims" : "Enable Sanity Anims";
                    Menu = 0;
                    Anim = 0;
                    ShowMenu(0);
                }
            }
        }
        // Makes sure the HUD cameras are on so the menu can be seen.
        if (Turtle.Yandere.HeartCamera.enabled == false)
        {
            Turtle.Yandere.HeartCamera.enabled = !Turtle.Yandere.HeartCamera.enabled;
            Turtle.Yandere.UICamera.gameObject.SetActive(Turtle.Yandere.HeartCamera.enabled);
        }
    }

    /// <summary>
    /// Restores the PrayWindow texts and colors saved by SchoolStart and gives control back to the
    /// player.
    /// </summary>
    public void CloseMenu()
    {
        if (UsePhoneMenu)
        {
            PoseModeThing.Exit();
            PoseMode = false;
        }
        else
        {
            Labels[0].text = LabelNames[0];
            Labels[1].text = LabelNames[1];
            Labels[2].text = LabelNames[2];
            Labels[3].text = LabelNames[3];
            Labels[4].text = LabelNames[4];
            Labels[5].text = LabelNames[5];
            Labels[6].text = LabelNames[6];

            // Uses the Back row, which no page dims, as the reference color.
            Labels[0].color = Labels[5].color;
            Labels[1].color = Labels[5].color;
            Labels[2].color = Labels[5].color;
            Labels[3].color = Labels[5].color;
            Labels[4].color = Labels[5].color;
            Labels[5].color = Labels[5].color;
            Labels[6].color = Labels[5].color;

            Turtle.Yandere.CanMove = true;
            PoseMode = false;
            Selected = 1;
            Turtle.Exit();
        }
    }

    /// <summary>
    /// Activates the named special. Osana is spawned as student 33 after turning off the first
    /// "Happy" object found.
    /// </summary>
    public void SpawnSpecial(string Special)
    {
        try
        {
            switch (Special)
            {
                case "Osana Najimi":
                    {
                        bool HasFinishedOne = false;
                        // FindObjectsOfTypeAll also returns inactive objects and assets.
                        GameObject[] Objects = Resources.FindObjectsOfTypeAll<GameObject>();
                        for (int i = 0; i < Objects.Length; i++)
                        {
                            GameObject Candidate = Objects[i];
                            if (Candidate.name == "Happy")
                            {
                                if (!HasFinishedOne)
                                {
                                    Candidate.SetActive(false);
                                    HasFinishedOne = true;
                                }
                            }
                        }

                        if (HasFinishedOne)
                        {
                            FindObjectOfType<StudentManagerScript>().JSON.Students[33].Name = "Osana Najimi";
                            FindObjectOfType<StudentManagerScript>().SpawnID = 33;
                            FindObjectOfType<StudentManagerScript>().SpawnStudent(33);
                            FindObjectOfType<StudentManagerScript>().Students[33].Prompt.enabled = true;
                        }

                        MonoBehaviour[] OsanaScripts = GameObject.Find("OsanaEvents").GetComponentsInChildren<MonoBehaviour>();
                        for (int i = 0; i < OsanaScripts.Length; i++)
                        {
                            OsanaScripts[i].enabled = true;
                            BentoScript[] Bentos = FindObjectsOfType<BentoScript>();
                            for (int j = 0; j < Bentos.Length; j++)
                            {
                                Bentos[j].Prompt.Carried = true;
                            }
                        }
                    }
                    break;
                // Rival
                case "RivalChan":
                    SpecialsRefs[1].SetActive(true);
                    break;
                // Ghost
                case "Ghost-chan":
                    SpecialsRefs[2].GetComponent<GhostScript>().enabled = false;
                    SpecialsRefs[2].SetActive(true);
                    break;
                // Kitten
                case "Kitten":
                    SpecialsRefs[3].SetActive(true);
                    break;
                // NurseChan
                case "NurseChan":
                    SpecialsRefs[4].SetActive(true);
                    break;
                // Gardening Club's Leader
                case "GardeningClubLeader":
                    SpecialsRefs[5].SetActive(true);
                    break;
                // Arm Demon
                case "ArmDemon":
                    SpecialsRefs[6].SetActive(true);
                    break;
                // Succubus
                case "Succubus":
                    SpecialsRefs[7].SetActive(true);
                    break;
                // Flame Demon
                case "FlameDemon":
                    SpecialsRefs[8].SetActive(true);
                    break;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Loads a clip from PoseMode/Sounds synchronously by busy-waiting on WWW, which blocks the
    /// frame until it is loaded.
    /// </summary>
    public void PlaySound(string FileName, Vector3 Spot)
    {
        try
        {
            WWW Request = new WWW("file:///" + Application.streamingAssetsPath + "/PoseMode/Sounds/" + FileName);
            while (!Request.isDone)
            {
            }
            AudioSource.PlayClipAtPoint(Request.GetAudioClip(), Spot);

            Request.Dispose();
        }
        catch
        {
        }
    }

    public void PlaySound(string FileName, bool Loop, GameObject thing, float Volume)
    {
        try
        {
            WWW Request = new WWW("file:///" + Application.streamingAssetsPath + "/PoseMode/Sounds/" + FileName);
            while (!Request.isDone)
            {
            }
            AudioSource Source = thing.AddComponent<AudioSource>();
            Source.volume = Volume;
            Source.loop = Loop;
            Source.clip = Request.GetAudioClip();
            Source.Play();

            Request.Dispose();
            thing.AddComponent<kg_SoundMonitor>().MonitorSound(Source);
        }
        catch
        {
        }
    }

    public void PlaySound(string FileName, bool Loop, GameObject thing, float Volume, float Pitch)
    {
        try
        {
            WWW Request = new WWW("file:///" + Application.streamingAssetsPath + "/PoseMode/Sounds/" + FileName);
            while (!Request.isDone)
            {
            }
            AudioSource Source = thing.AddComponent<AudioSource>();
            Source.pitch = Pitch;
            Source.volume = Volume;
            Source.loop = Loop;
            Source.clip = Request.GetAudioClip();
            Source.Play();

            Request.Dispose();
            thing.AddComponent<kg_SoundMonitor>().MonitorSound(Source);
        }
        catch
        {
        }
    }

    public void Import3DMesh(string Filename)
    {
    }

    /// <summary>
    /// Reads a save made by SaveScene: a count line, then one world-space line per object, a child
    /// count, and local lines for each child.
    /// </summary>
    public void LoadScene(string FileName)
    {
        string[] Lines = File.ReadAllLines(Application.streamingAssetsPath + "/PoseMode/" + FileName + ".txt");

        int i;
        int y = i = 1;

        for (; y <= Convert.ToInt32(Lines[0]); y++)
        {
            // The object is looked up by the first field, its saved name. A missing object makes
            // the line below throw after the first fails silently.
            GameObject SavedObject = GameObject.Find(Lines[i].Split('/')[0]);
            try
            {
                LoadTransform2(Lines[i], SavedObject.transform);
            }
            catch
            {
            }
            // The child lines start two after the object line, skipping the child-count line. For
            // example, with 3 children, i moves past 1 + 1 + 3 lines.
            int z = 2;
            foreach (Transform Child in SavedObject.GetComponentsInChildren<Transform>(true))
            {
                try
                {
                    LoadTransform(Lines[i + z], Child);
                }
                catch
                {
                }
                z++;
            }
            i += z;
        }
    }

    /// <summary>
    /// Writes save_n.txt for the first free n. The format is an object count, then for each
    /// kg_OldEditScript one world transform line, a child count, and local lines.
    /// </summary>
    public void SaveScene()
    {
        n = 0;
        while (File.Exists(Application.streamingAssetsPath + "/PoseMode/save_" + n + ".txt"))
        {
            n++;
        }
        if (!Directory.Exists(Application.streamingAssetsPath + "/PoseMode/"))
        {
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/");
        }
        File.Create(Application.streamingAssetsPath + "/PoseMode/save_" + n + ".txt").Close();
        File.AppendAllText(Application.streamingAssetsPath + "/PoseMode/save_" + n + ".txt", FindObjectsOfType<kg_OldEditScript>().Length + "\r\n");
        foreach (kg_OldEditScript EditScript in FindObjectsOfType<kg_OldEditScript>())
        {
            SaveTransform2(Application.streamingAssetsPath + "/PoseMode/save_" + n + ".txt", EditScript.transform);
            File.AppendAllText(Application.streamingAssetsPath + "/PoseMode/save_" + n + ".txt", EditScript.GetComponentsInChildren<Transform>(true).Length + "\r\n");
            foreach (Transform Child in EditScript.GetComponentsInChildren<Transform>(true))
            {
                SaveTransform(Application.streamingAssetsPath + "/PoseMode/save_" + n + ".txt", Child);
            }
        }
    }

    /// <summary>
    /// Same as SaveScene() but with a given name. File.Create truncates an existing save.
    /// </summary>
    public void SaveScene(string FileName)
    {
        if (!Directory.Exists(Application.streamingAssetsPath + "/PoseMode/"))
        {
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMode/");
        }
        File.Create(Application.streamingAssetsPath + "/PoseMode/save_" + FileName + ".txt").Close();
        File.AppendAllText(Application.streamingAssetsPath + "/PoseMode/save_" + FileName + ".txt", FindObjectsOfType<kg_OldEditScript>().Length + "\r\n");
        foreach (kg_OldEditScript EditScript in FindObjectsOfType<kg_OldEditScript>())
        {
            SaveTransform2(Application.streamingAssetsPath + "/PoseMode/save_" + FileName + ".txt", EditScript.transform);
            File.AppendAllText(Application.streamingAssetsPath + "/PoseMode/save_" + FileName + ".txt", EditScript.GetComponentsInChildren<Transform>(true).Length + "\r\n");
            foreach (Transform Child in EditScript.GetComponentsInChildren<Transform>(true))
            {
                SaveTransform(Application.streamingAssetsPath + "/PoseMode/save_" + FileName + ".txt", Child);
            }
        }
    }

    /// <summary>
    /// Toggles the accessory at Accessory, using the Accessories order.
    /// </summary>
    public void SetAccessory()
    {
        switch (Accessory)
        {
            case 0:
                EditCharacter.OccultBook.active = !EditCharacter.OccultBook.active;
                break;
            case 1:
                EditCharacter.Armband.active = !EditCharacter.Armband.active;
                break;
            case 2:
                EditCharacter.Bento.active = !EditCharacter.Bento.active;
                break;
            case 3:
                EditCharacter.SmartPhone.active = !EditCharacter.SmartPhone.active;
                break;
            // Chopsticks
            case 4:
                EditCharacter.Chopsticks[0].active = EditCharacter.Chopsticks[1].active = !EditCharacter.Chopsticks[0].active;
                break;
            case 5:
                EditCharacter.SmartPhone.active = !EditCharacter.SmartPhone.active;
                break;
            case 6:
                EditCharacter.Pen.active = !EditCharacter.Pen.active;
                break;
            case 7:
                EditCharacter.Cosmetic.RightStockings[0].active = EditCharacter.Cosmetic.LeftStockings[0].active = !EditCharacter.Cosmetic.LeftStockings[0].active;
                break;
        }

        if (Accessory >= Accessories.Length - 3)
            Accessory = Accessories.Length - 3;
    }

    /// <summary>
    /// Sets rather than toggles. The case numbers are offset from the Accessories order after index
    /// 3.
    /// </summary>
    public void SetAccessory(bool Set)
    {
        switch (Accessory)
        {
            case 0:
                EditCharacter.OccultBook.active = Set;
                break;
            case 1:
                EditCharacter.Armband.active = Set;
                break;
            case 2:
                EditCharacter.Bento.active = Set;
                break;
            case 3:
                EditCharacter.SmartPhone.active = Set;
                break;
            case 4:
                EditCharacter.SmartPhone.active = Set;
                break;
            case 5:
                EditCharacter.Pen.active = Set;
                break;
            case 6:
                EditCharacter.Cosmetic.LeftStockings[0].active = EditCharacter.Cosmetic.RightStockings[0].active = Set;
                break;
        }

        if (Accessory >= Accessories.Length - 3)
            Accessory = Accessories.Length - 3;
    }

    public void SetClothing(StudentScript Student, int Clothe)
    {
        Student.SchoolSwimsuit = Turtle.Yandere.SchoolSwimsuit;
        Student.SwimsuitTexture = Turtle.Yandere.SwimsuitTexture;

        // Values below 4 go through the game's Schoolwear change. Value 4 swaps in the judogi
        // mesh, and the face material slot differs by gender.
        if (Clothe < 4)
        {
            Student.Schoolwear = Clothe;
            Student.ChangeSchoolwear();
        }
        else
        {
            switch (Clothe)
            {
                // Judogi
                case 4:
                    Student.MyRenderer.sharedMesh = Student.JudoGiMesh;
                    if (!Student.Male)
                    {
                        Student.MyRenderer.materials[0].mainTexture = Student.JudoGiTexture;
                        Student.MyRenderer.materials[1].mainTexture = Student.JudoGiTexture;
                        Student.MyRenderer.materials[2].mainTexture = Student.Cosmetic.FaceTexture;
                    }
                    else
                    {
                        Student.MyRenderer.materials[0].mainTexture = Student.JudoGiTexture;
                        Student.MyRenderer.materials[1].mainTexture = Student.Cosmetic.FaceTexture;
                        Student.MyRenderer.materials[2].mainTexture = Student.JudoGiTexture;
                    }
                    break;
            }
        }
    }

    public void SetUniform(StudentScript Student, int Clothe)
    {
        if (Student.Male)
        {
            Student.MyRenderer.sharedMesh = Student.Cosmetic.MaleUniforms[Clothe];
        }
        else
        {
            Student.MyRenderer.sharedMesh = Student.Cosmetic.FemaleUniforms[Clothe];
        }
    }

    public void StudentHair(StudentScript Student, int Hair)
    {
        if (Student.Male)
        {
            Color SavedColor = Student.Cosmetic.HairRenderer.material.color;
            Student.Cosmetic.MaleHair[Student.Cosmetic.Hairstyle].SetActive(false);
            Student.Cosmetic.Hairstyle = Hair;
            if (Student.Cosmetic.Hairstyle > Student.Cosmetic.MaleHair.Length - 1)
                Student.Cosmetic.Hairstyle = 1;
            Student.Cosmetic.MaleHair[Student.Cosmetic.Hairstyle].SetActive(true);
            Student.Cosmetic.HairRenderer = Student.Cosmetic.MaleHairRenderers[Student.Cosmetic.Hairstyle];
            Student.Cosmetic.HairRenderer.material.color = SavedColor;
        }
        else
        {
            Color SavedColor = Student.Cosmetic.HairRenderer.material.color;
            Student.Cosmetic.FemaleHair[Student.Cosmetic.Hairstyle].SetActive(false);
            Student.Cosmetic.Hairstyle = Hair;
            if (Student.Cosmetic.Hairstyle > Student.Cosmetic.FemaleHair.Length - 1)
                Student.Cosmetic.Hairstyle = 1;
            Student.Cosmetic.FemaleHair[Student.Cosmetic.Hairstyle].SetActive(true);
            Student.Cosmetic.HairRenderer = Student.Cosmetic.FemaleHairRenderers[Student.Cosmetic.Hairstyle];
            Student.Cosmetic.HairRenderer.material.color = SavedColor;
        }
    }

    /// <summary>
    /// Starts PoseMode/Cutscenes/&lt;Filename&gt;.txt. With Keep the module is placed on this
    /// object, otherwise on a new root object.
    /// </summary>
    public void StartCutscene(string Filename, bool Keep)
    {
        if (SchoolSetUp == true)
        {
            Turtle.Yandere = FindObjectOfType<YandereScript>();
        }

        GameObject CutsceneObject = new GameObject();
        CutsceneObject.transform.SetParent(null);
        CutsceneObject.SetActive(true);

        kg_CutsceneModule Module;
        if (Keep)
        {
            Module = base.gameObject.AddComponent<kg_CutsceneModule>();
        }
        else
        {
            Module = CutsceneObject.AddComponent<kg_CutsceneModule>();
        }
        Module.mPoseMode = this;
        if (SchoolSetUp)
        {
            Module.mPoseMode.Yan = (Module.mPoseMode.YandereChan = Turtle.Yandere);
        }
        Module.PlayCutscene(Application.streamingAssetsPath + "/PoseMode/Cutscenes/" + Filename + ".txt");
    }

    /// <summary>
    /// Depth-first search over all descendants, including inactive ones. Returns the first name
    /// match, or null.
    /// </summary>
    public Transform FindBone(GameObject Character, string BoneName)
    {
        foreach (Transform Trans in Character.transform.GetComponentsInChildren<Transform>(true))
        {
            if (Trans.name == BoneName)
                return Trans;
        }

        return null;
    }

    /// <summary>
    /// One line per transform: name, local rotation xyzw, scale xyz and local position xyz,
    /// separated by '/' with three decimals.
    /// </summary>
    public void SaveTransform(string FileName, Transform t)
    {
        // Names that contain '/' would shift the fields when the line is read back.
        File.AppendAllText(FileName, t.gameObject.name + "/" +
            t.localRotation.x.ToString("0.000") + "/" +
            t.localRotation.y.ToString("0.000") +
            "/" + t.localRotation.z.ToString("0.000") +
            "/" + t.localRotation.w.ToString("0.000") +
            "/" + t.localScale.x.ToString("0.000") +
            "/" + t.localScale.y.ToString("0.000") +
            "/" + t.localScale.z.ToString("0.000") +
            "/" + t.localPosition.x.ToString("0.000") +
            "/" + t.localPosition.y.ToString("0.000") +
            "/" + t.localPosition.z.ToString("0.000") + "\r\n");
    }

    /// <summary>
    /// Same layout as SaveTransform, but rotation and position are in world space.
    /// </summary>
    public void SaveTransform2(string FileName, Transform t)
    {
        File.AppendAllText(FileName, t.gameObject.name + "/" +
            t.rotation.x.ToString("0.000") + "/" +
            t.rotation.y.ToString("0.000") +
            "/" + t.rotation.z.ToString("0.000") +
            "/" + t.rotation.w.ToString("0.000") +
            "/" + t.localScale.x.ToString("0.000") +
            "/" + t.localScale.y.ToString("0.000") +
            "/" + t.localScale.z.ToString("0.000") +
            "/" + t.position.x.ToString("0.000") +
            "/" + t.position.y.ToString("0.000") +
            "/" + t.position.z.ToString("0.000") + "\r\n");
    }

    public void LoadTransform(string TextLine, Transform t, string ObjectName)
    {
        string[] values = TextLine.Split('/');
        // Assigns only the parameter, so the caller's string does not change.
        ObjectName = values[0];
        // Convert.ToSingle uses the current culture, so files must use the same decimal separator
        // as the one that wrote them.
        t.localRotation = new Quaternion(Convert.ToSingle(values[1]), Convert.ToSingle(values[2]), Convert.ToSingle(values[3]), Convert.ToSingle(values[4]));
        t.localScale = new Vector3(Convert.ToSingle(values[5]), Convert.ToSingle(values[6]), Convert.ToSingle(values[7]));
        t.localPosition = new Vector3(Convert.ToSingle(values[8]), Convert.ToSingle(values[9]), Convert.ToSingle(values[10]));
    }

    public void LoadTransform(string TextLine, Transform t)
    {
        string[] values = TextLine.Split('/');
        t.localRotation = new Quaternion(Convert.ToSingle(values[1]), Convert.ToSingle(values[2]), Convert.ToSingle(values[3]), Convert.ToSingle(values[4]));
        t.localScale = new Vector3(Convert.ToSingle(values[5]), Convert.ToSingle(values[6]), Convert.ToSingle(values[7]));
        t.localPosition = new Vector3(Convert.ToSingle(values[8]), Convert.ToSingle(values[9]), Convert.ToSingle(values[10]));
    }

    public void LoadTransform2(string TextLine, Transform t, string ObjectName)
    {
        string[] values = TextLine.Split('/');
        ObjectName = values[0];
        t.rotation = new Quaternion(Convert.ToSingle(values[1]), Convert.ToSingle(values[2]), Convert.ToSingle(values[3]), Convert.ToSingle(values[4]));
        t.localScale = new Vector3(Convert.ToSingle(values[5]), Convert.ToSingle(values[6]), Convert.ToSingle(values[7]));
        t.position = new Vector3(Convert.ToSingle(values[8]), Convert.ToSingle(values[9]), Convert.ToSingle(values[10]));
    }

    public void LoadTransform2(string TextLine, Transform t)
    {
        string[] values = TextLine.Split('/');
        t.rotation = new Quaternion(Convert.ToSingle(values[1]), Convert.ToSingle(values[2]), Convert.ToSingle(values[3]), Convert.ToSingle(values[4]));
        t.localScale = new Vector3(Convert.ToSingle(values[5]), Convert.ToSingle(values[6]), Convert.ToSingle(values[7]));
        t.position = new Vector3(Convert.ToSingle(values[8]), Convert.ToSingle(values[9]), Convert.ToSingle(values[10]));
    }

    /// <summary>
    /// Clones student 1 onto the player, reparents each bone onto the player bone with the same
    /// name, and hides the player's mesh.
    /// </summary>
    public void PlayAsYandereKun()
    {
        YandereChan = FindObjectOfType<YandereScript>();
        StudentManager = FindObjectOfType<StudentManagerScript>();
        YandereKun = Instantiate(StudentManager.Students[1].gameObject, Vector3.zero, Quaternion.identity);

        YandereKun.GetComponent<StudentScript>().enabled = false;
        Physics.IgnoreCollision(YandereChan.GetComponent<Collider>(), YandereKun.GetComponent<Collider>());

        YandereKun.transform.SetParent(YandereChan.transform, false);
        YandereKun.transform.position = YandereChan.transform.position;
        YandereKun.transform.localPosition = YandereChan.transform.localPosition;

        // Nested name search over both hierarchies, O(n·m) per call.
        foreach (Transform KunPart in YandereKun.GetComponentsInChildren<Transform>(true))
        {
            foreach (Transform ChanPart in YandereChan.GetComponentsInChildren<Transform>(true))
            {
                if(KunPart.name == ChanPart.name)
                {
                    KunPart.SetParent(ChanPart, false);
                    KunPart.localScale = new Vector3(0.97f, 0.97f, 0.97f);
                    KunPart.localEulerAngles = Vector3.zero;

                    switch (KunPart.name)
                    {
                        case "LeftShoulder":
                            KunPart.localPosition = new Vector3(0.02f, -0.03f, 0f);
                            break;
                        case "RightShoulder":
                            KunPart.localPosition = new Vector3(-0.02f, -0.03f, 0f);
                            break;
                        default:
                            KunPart.localPosition = Vector3.zero;
                            break;
                    }
                }
            }
        }

        YandereChan.MyRenderer.sharedMesh = null;
    }

    /// <summary>
    /// Plays a sound at a point with linear falloff from 5 to 10. It becomes VoiceClip for the
    /// distance scaling in Update.
    /// </summary>
    public void PlayClip(string FileName, Vector3 Position, bool Scaling, bool Loop)
    {
        GameObject TempAudio = new GameObject("TempAudio");
        TempAudio.transform.position = Position;
        AudioScaling = Scaling;

        AudioSource audioSource = TempAudio.AddComponent<AudioSource>();
        WWW Request = new WWW("file:///" + Application.streamingAssetsPath + "/PoseMode/Sounds/" + FileName);
        while (!Request.isDone)
        {
        }
        audioSource.clip = Request.GetAudioClip();
        audioSource.Play();
        Request.Dispose();

        if (Loop == false)
        {
            Destroy(TempAudio, audioSource.clip.length);
        }

        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.minDistance = 5;
        audioSource.maxDistance = 10;
        audioSource.loop = Loop;

        VoiceClip = TempAudio;

        // Muted when the player is more than 2 units below the source.
        if (Yan.transform.position.y < TempAudio.transform.position.y - 2)
            audioSource.volume = 0;
        else
            audioSource.volume = 1;
    }

    /// <summary>
    /// Spawns a student only if the slot is empty, the student is not dead, kidnapped, arrested or
    /// expelled, has a real name, and has reputation above -100.
    /// </summary>
    public void SpawnStudent2(int spawnID)
    {
        StudentManagerScript Manager = FindObjectOfType<StudentManagerScript>();

        if ((Manager.Students[spawnID] == null) && (!StudentGlobals.GetStudentDead(spawnID)) && (!StudentGlobals.GetStudentKidnapped(spawnID)) && (!StudentGlobals.GetStudentArrested(spawnID)) && (!StudentGlobals.GetStudentExpelled(spawnID)) && (Manager.JSON.Students[spawnID].Name != "Unknown") && (Manager.JSON.Students[spawnID].Name != "Reserved") && StudentGlobals.GetStudentReputation(spawnID) > -100)
        {
            GameObject NewStudent = Instantiate((Manager.JSON.Students[spawnID].Gender == 0) ? Manager.StudentChan : Manager.StudentKun, Manager.SpawnPositions[spawnID].position, Quaternion.identity);
            NewStudent.GetComponent<CosmeticScript>().LoveManager = Manager.LoveManager;
            NewStudent.GetComponent<CosmeticScript>().StudentManager = Manager.Yandere.StudentManager;
            NewStudent.GetComponent<CosmeticScript>().Randomize = Manager.Randomize;
            NewStudent.GetComponent<CosmeticScript>().StudentID = spawnID;
            NewStudent.GetComponent<CosmeticScript>().JSON = Manager.JSON;
            Manager.Students[spawnID] = NewStudent.GetComponent<StudentScript>();
            StudentScript Student = Manager.Students[spawnID];
            Student.Cosmetic.TextureManager = Manager.TextureManager;
            Student.WitnessCamera = Manager.WitnessCamera;
            Student.StudentManager = Manager;
            Student.StudentID = spawnID;
            Student.JSON = Manager.JSON;
            if (Manager.AoT)
            {
                Student.AoT = true;
            }
            if (Manager.DK)
            {
                Student.DK = true;
            }
            if (Manager.Spooky)
            {
                Student.Spooky = true;
            }
            if (Manager.Sans)
            {
                Student.BadTime = true;
            }
            if (spawnID == Manager.RivalID)
            {
                Student.Rival = true;
            }
            Manager.Invoke("OccupySeat", 0);
        }
        // These counters run even when nothing was spawned.
        Manager.NPCsSpawned++;
        Manager.TaskManager.UpdateTaskStatus();
        Manager.ForceSpawn = false;
    }

    /// <summary>
    /// Puts the student in front of an orthographic camera at y = 100 at 512×512 and applies a pose
    /// file. Update then captures the screen and reloads.
    /// </summary>
    public void CreatePortrait(StudentScript Student, string PoseName)
    {
        Screen.SetResolution(512, 512, false);

        Turtle.Yandere.HeartCamera.enabled = false;
        FindObjectOfType<DemonPortalScript>().HUD.active = false;
        CloseMenu();

        GameObject portraitScene = new GameObject("PortraitScene");
        portraitScene.transform.position = new Vector3(0, 100, 0);
        
        GameObject portraitSpot = new GameObject("PortraitSpot");
        GameObject portraitCameraObj = new GameObject("PortraitCamera");

        Student.transform.localScale = Vector3.one;
        portraitSpot.transform.parent = portraitScene.transform;
        if (!Student.Male)
            portraitSpot.transform.localPosition = Vector3.zero;
        else
            portraitSpot.transform.localPosition = new Vector3(0, -0.01f, 0);
        portraitSpot.transform.localEulerAngles = Vector3.zero;

        portraitCameraObj.transform.parent = portraitScene.transform;
        portraitCameraObj.transform.localPosition = new Vector3(0, 1.475f, 0.5f);
        // 180 - 360 is -180, which points the camera back toward the spot.
        portraitCameraObj.transform.localEulerAngles = new Vector3(0, 180 - 360, 0);
        portraitCameraObj.AddComponent<Camera>();

        GameObject canvasObj = new GameObject("Canvas");
        Canvas canvas = canvasObj.AddComponent<Canvas>();
        canvasObj.transform.parent = portraitCameraObj.transform;
        canvas.planeDistance = 1;
        canvasObj.transform.localPosition = new Vector3(0f, 0f, 1f);
        canvas.renderMode = RenderMode.WorldSpace;
        canvas.worldCamera = portraitCameraObj.GetComponent<Camera>();

        GameObject rawImageObj = new GameObject();
        UnityEngine.UI.RawImage BackgroundImage = rawImageObj.AddComponent<UnityEngine.UI.RawImage>();
        BackgroundImage.transform.parent = canvas.transform;
        Texture2D backgroundTexture = new Texture2D(0, 0);
        backgroundTexture.LoadImage(File.ReadAllBytes(Application.streamingAssetsPath + "/Portraits/Student_0.png"));
        BackgroundImage.texture = backgroundTexture;
        BackgroundImage.transform.localScale = Vector3.one;
        BackgroundImage.transform.localPosition = Vector3.zero;
        BackgroundImage.GetComponent<RectTransform>().sizeDelta = new Vector2(512, 512);
        BackgroundImage.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 1f);
        BackgroundImage.GetComponent<RectTransform>().localScale = Vector3.one;

        FindObjectOfType<YandereScript>().RPGCamera.gameObject.GetComponent<Camera>().enabled = false;

        Camera PortraitCamera = portraitCameraObj.GetComponent<Camera>();
        PortraitCamera.clearFlags = CameraClearFlags.SolidColor;
        PortraitCamera.backgroundColor = new Color(0, 0, 0);
        PortraitCamera.orthographic = true;
        // A half-height of 0.235 frames about 0.47 units around y = 1.475.
        PortraitCamera.orthographicSize = 0.235f;
        PortraitCamera.farClipPlane = 2f;
        PortraitCamera.nearClipPlane = 0.01f;
        PortraitCamera.depth = -1;

        EditCharacter = Student;
        EditCharacter.Stop = true;
        EditCharacter.ClubActivity = true;
        EditCharacter.Pathfinding.canMove = false;
        EditCharacter.Pathfinding.canSearch = false;
        Student.CharacterAnimation.Stop();

        Student.transform.position = portraitSpot.transform.position;
        Student.transform.rotation = portraitSpot.transform.rotation;

        EditObjectRef[0] = Student.gameObject;
        foreach (string lines in File.ReadAllLines(Application.streamingAssetsPath + "/PoseMode/Poses/" + PoseName + ".txt"))
        {
            // Each line's bone is looked up by the name in its first field, so the line order does
            // not matter here.
            LoadTransform(lines, FindBone(EditObjectRef[0], lines.Split('/')[0]), GUITransform);
        }
        PortraitTimer = 0;
        Portrait = true;
        PortraitStudName = Student.name;
    }
}
