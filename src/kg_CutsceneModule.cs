using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.PostProcessing;
using Pathfinding;

public class kg_CutsceneModule : MonoBehaviour {
    public zaltaRix mPoseMode;
    public bool CutsceneStarted;
    public bool OneFrame;
    string[] Commands;
    string[] FileLines;
    uint CurrentCommand = 0;
    float Timer;
    public Texture2D _tex;
    public Texture2D _tex2;
    GameObject EditObject;
    Transform Portal;
    AssetBundle bundle;
    GameObject NewAsset;
    GameObject AssetsObj;
    WWW www;
    AudioSource audioSource;
    StudentScript Stud;
    int IntRangeMin;
    int IntRangeMax;
    float FloatRangeMin;
    float FloatRangeMax;
    Rect ImageRect;

    /// <summary>
    /// Starts a script from the first line and turns the component on so Update runs it. Any script
    /// already running is dropped, and its position and wait timer start again from zero.
    /// </summary>
    public void PlayCutscene (string CutsceneToload) {
        // The whole file is read at once here. A missing file throws to the caller, and in that
        // case CutsceneStarted is left unchanged.
        FileLines = File.ReadAllLines (CutsceneToload);
        CutsceneStarted = true;
        CurrentCommand = 0;
        Timer = 0;
        OneFrame = false;
        base.enabled = true;
    }

    /// <summary>
    /// Joins name onto baseFolder and refuses any result whose full path falls outside baseFolder,
    /// so entries such as "../x" or an absolute path throw UnauthorizedAccessException. The
    /// comparison ignores case.
    /// </summary>
    private static string PathIn (string baseFolder, string name) {
        string path = baseFolder + "/" + name;
        // The trailing separator is required, so that a sibling folder sharing the same prefix
        // (say "Assets2" next to "Assets") does not pass the StartsWith check.
        string root = Path.GetFullPath (baseFolder).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        if (!Path.GetFullPath (path).StartsWith (root, StringComparison.OrdinalIgnoreCase)) {
            throw new UnauthorizedAccessException (path);
        }
        return path;
    }

    public int ReadInt (string i) {
        int RandInt = 0;
        // A first character of '?' means "pick at random in the range set by IntRange". The max is
        // exclusive, so "IntRange:1:4" gives 1, 2 or 3. An empty string throws here, because there
        // is no first character.
        if (i[0] == '?') {
            RandInt = UnityEngine.Random.Range (IntRangeMin, IntRangeMax);
        } else {
            RandInt = Convert.ToInt32 (i);
        }
        return RandInt;
    }

    public float ReadFloat (string f) {
        float RandFloat = 0f;
        // A first character of '?' draws from the range set by FloatRange, where both ends can
        // come up. Anything else goes through Convert.ToSingle, which uses the current culture's
        // decimal separator.
        if (f[0] == '?') {
            RandFloat = UnityEngine.Random.Range (FloatRangeMin, FloatRangeMax);
        } else {
            RandFloat = Convert.ToSingle (f);
        }
        return RandFloat;
    }

    void Update () {
        if (CutsceneStarted) {
            // Without OneFrame, one line runs per frame. With OneFrame true, lines keep running in
            // the same frame until a waiting command clears the flag or returns, or the script ends.
            do {
                // Each line of the script is split on ':', so no argument can itself contain a
                // colon; the command name is always field 0 and its arguments follow in order.
                Commands = FileLines[CurrentCommand].Split (':');
                // Any exception thrown by a command, such as a name GameObject.Find does not
                // match, a missing argument or a bad number, is swallowed by the empty catch
                // below, and the script simply moves on to the next line.
                try {
                    switch (Commands[0]) {
                        case "Wait":
                            // Clearing OneFrame here means a wait always stops a same-frame run;
                            // scripts have to turn OneFrame on again after the wait if they want
                            // it back.
                            OneFrame = false;
                            Timer += Time.deltaTime;
                            // The wait ends on the first frame where the total time passes the
                            // argument, so "Wait:2" finishes a little after 2 seconds. Returning
                            // early keeps CurrentCommand on this line, so the same line runs again
                            // next frame.
                            if (Timer > ReadFloat (Commands[1])) {
                                // Timer is shared by every timed command, so it has to go back to
                                // zero before the next timed line starts counting.
                                Timer = 0;
                            } else {
                                return;
                            }
                            break;

                        case "Atmosphere":
                            PlayerPrefs.SetFloat ("SchoolAtmosphere", ReadFloat (Commands[1]));
                            mPoseMode.Turtle.Yandere.StudentManager.SetAtmosphere ();
                            break;

                        case "DecAtmosphere":
                            PlayerPrefs.SetFloat ("SchoolAtmosphere", PlayerPrefs.GetFloat ("SchoolAtmosphere") - ReadFloat (Commands[1]));
                            mPoseMode.Turtle.Yandere.StudentManager.SetAtmosphere ();
                            break;

                        case "Sanity":
                            mPoseMode.Turtle.Yandere.Sanity = ReadFloat (Commands[1]);
                            break;

                        case "DecSanity":
                            mPoseMode.Turtle.Yandere.Sanity -= ReadFloat (Commands[1]);
                            break;

                        case "YanVisible":
                            mPoseMode.YanVisible = Convert.ToBoolean (Commands[1]);
                            mPoseMode.YanVisibleCheck = true;
                            break;

                        case "HUD":
                            mPoseMode.Turtle.Yandere.HeartCamera.enabled = Convert.ToBoolean (Commands[1]);
                            UnityEngine.Object.FindObjectOfType<DemonPortalScript> ().HUD.SetActive (mPoseMode.Turtle.Yandere.HeartCamera.enabled);
                            break;

                        case "HUD2":
                            mPoseMode.Turtle.Yandere.HeartCamera.enabled = Convert.ToBoolean (Commands[1]);
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().HUD.gameObject.SetActive (mPoseMode.Turtle.Yandere.HeartCamera.enabled);
                            break;

                        case "HUD3":
                            mPoseMode.Turtle.Yandere.HeartCamera.enabled = Convert.ToBoolean (Commands[1]);
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().HUD.alpha = mPoseMode.Turtle.Yandere.HeartCamera.enabled ? 1 : 0;
                            break;

                        case "TimePaused":
                            mPoseMode.Turtle.Yandere.Police.Clock.StopTime = Convert.ToBoolean (Commands[1]);
                            break;

                        case "TimeText":
                            mPoseMode.Turtle.Yandere.Police.Clock.TimeText = Commands[1];
                            break;

                        case "SetTime":
                            mPoseMode.Turtle.Yandere.Police.Clock.PresentTime = ReadFloat (Commands[1]);
                            break;

                        case "YanListAnims":
                            // The array has a fixed 1000 slots. Slots that are not used are
                            // written out as empty lines, and past 1000 states the loop throws,
                            // which the empty catch swallows, so the list is cut off.
                            string[] anims = new string[1000];
                            int count = 0;
                            try {
                                foreach (AnimationState a in mPoseMode.Turtle.Yandere.CharacterAnimation) {
                                    anims[count] = a.name;
                                    count++;
                                }
                            } catch { }
                            File.WriteAllLines (Application.streamingAssetsPath + "/Yana nims.txt", anims);
                            break;

                        // Each source is tried on its own, so a source that is missing or throws
                        // does not stop the sources after it. Clips are added under their own
                        // names.
                        case "YanAddNew":
                            try {
                                foreach (DelinquentScript DS in UnityEngine.Object.FindObjectsOfType<DelinquentScript>()) {
                                    foreach (AnimationState a in DS.Character.GetComponent<Animation>()) {
                                        mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                    }
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in mPoseMode.Turtle.StudentManager.Students[7].Character.GetComponent<Animation>()) {
                                    mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (StudentScript studentScript in mPoseMode.Turtle.StudentManager.Teachers) {
                                    try {
                                        foreach (AnimationState a in studentScript.Character.GetComponent<Animation>()) {
                                            mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                        }
                                    } catch { }
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in UnityEngine.Object.FindObjectOfType<PickpocketMinigameScript> ().GetComponent<Animation>()) {
                                    mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in AssetsObj.GetComponent<Animation>()) {
                                    mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in NewAsset.GetComponent<Animation>()) {
                                    mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in UnityEngine.Object.FindObjectOfType<CounselorScript> ().GetComponent<Animation>()) {
                                    mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in UnityEngine.Object.FindObjectOfType<HeadmasterScript> ().MyAnimation) {
                                    mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in mPoseMode.Turtle.StudentManager.Students[1].Character.GetComponent<Animation>()) {
                                    mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            break;

                        // The clip under Commands[1] is replaced by a copy of the clip under
                        // Commands[2], so code that plays the first name plays the second
                        // animation.
                        case "YanReplaceAnim":
                            mPoseMode.Turtle.Yandere.CharacterAnimation.RemoveClip (Commands[1]);
                            mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (mPoseMode.Turtle.Yandere.CharacterAnimation[Commands[2]].clip, Commands[1]);
                            break;

                        case "Walk_YanReplaceAnim":
                            mPoseMode.Turtle.Yandere.CharacterAnimation.RemoveClip (mPoseMode.Turtle.Yandere.WalkAnim);
                            mPoseMode.Turtle.Yandere.CharacterAnimation.AddClip (mPoseMode.Turtle.Yandere.CharacterAnimation[Commands[1]].clip, mPoseMode.Turtle.Yandere.WalkAnim);
                            break;

                        case "Walk_YanExistingAnimationSpeed":
                            mPoseMode.Turtle.Yandere.CharacterAnimation[mPoseMode.Turtle.Yandere.WalkAnim].speed = ReadFloat (Commands[1]);
                            break;

                        case "Walk_YanExistingAnimationSpeed2":
                            mPoseMode.Turtle.Yandere.CharacterAnimation[mPoseMode.Turtle.Yandere.WalkAnim].speed = 1.5f;
                            break;

                        case "SanityBasedKills":
                            mPoseMode.Turtle.Yandere.SanityBased = Convert.ToBoolean (Commands[1]);
                            break;

                        case "YanSetAnimWeight":
                            mPoseMode.Turtle.Yandere.CharacterAnimation[Commands[1]].weight = ReadFloat (Commands[2]);
                            break;

                        case "YanCanMove":
                            mPoseMode.Turtle.Yandere.CanMove = Convert.ToBoolean (Commands[1]);
                            break;

                        case "YanPlayExistingAnimation":
                            mPoseMode.Turtle.Yandere.CharacterAnimation.Play (Commands[1]);
                            break;

                        case "YanCrossFadeExistingAnimation":
                            mPoseMode.Turtle.Yandere.CharacterAnimation.CrossFade (Commands[1]);
                            break;

                        case "YanStopExistingAnimation":
                            mPoseMode.Turtle.Yandere.CharacterAnimation.Stop ();
                            break;

                        case "YanExistingAnimationSpeed":
                            mPoseMode.Turtle.Yandere.CharacterAnimation[Commands[1]].speed = ReadFloat (Commands[2]);
                            break;

                        case "YanHair":
                            mPoseMode.Turtle.Yandere.Hairstyle = Convert.ToInt32 (Commands[1]);
                            mPoseMode.Turtle.Yandere.UpdateHair ();
                            break;

                        case "ObjPosition":
                            GameObject[] objs = UnityEngine.Object.FindObjectsOfType<GameObject>();
                            for (int i = 0; i < objs.Length; i++) {
                                GameObject obj = objs[i];
                                // Positions are rounded to three decimals before the comparison,
                                // so the coordinates in the script have to match to that
                                // precision. For example, 1.23449 becomes "1.234".
                                if (ReadFloat (obj.transform.position.x.ToString ("0.000")) == ReadFloat (Commands[1]) &&
                                    ReadFloat (obj.transform.position.y.ToString ("0.000")) == ReadFloat (Commands[2]) &&
                                    ReadFloat (obj.transform.position.z.ToString ("0.000")) == ReadFloat (Commands[3]))
                                    obj.transform.position = new Vector3 (ReadFloat (Commands[4]), ReadFloat (Commands[5]), ReadFloat (Commands[6]));
                            }
                            break;

                        case "RefPositionRef":
                            GameObject.Find (Commands[1]).transform.position = GameObject.Find (Commands[2]).transform.position;
                            break;

                        case "RefPosition":
                            GameObject.Find (Commands[1]).transform.position = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "RefRotation":
                            GameObject.Find (Commands[1]).transform.rotation = new Quaternion (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5]));
                            break;

                        case "RefScale":
                            GameObject.Find (Commands[1]).transform.localScale = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "MusicVolume":
                            UnityEngine.Object.FindObjectOfType<JukeboxScript> ().LastVolume = UnityEngine.Object.FindObjectOfType<JukeboxScript> ().Volume;
                            UnityEngine.Object.FindObjectOfType<JukeboxScript> ().FadeSpeed = 10;
                            UnityEngine.Object.FindObjectOfType<JukeboxScript> ().Volume = ReadFloat (Commands[1]);
                            break;

                        case "ClassSeatPosition":
                            Portal.position = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "SaveClassSeat":
                            Portal = UnityEngine.Object.FindObjectOfType<DebugMenuScript> ().TeleportSpot[2];
                            break;

                        case "RefLocalPosition":
                            GameObject.Find (Commands[1]).transform.localPosition = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "EditObjectLocalPosition":
                            EditObject.transform.localPosition = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "RefPosition2":
                            mPoseMode.EditObjectRef[0].transform.position = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "RefRotation2":
                            mPoseMode.EditObjectRef[0].transform.rotation = new Quaternion (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "RefRotation3":
                            Quaternion eulerRotation = new Quaternion ();
                            eulerRotation.eulerAngles = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            GameObject.Find (Commands[1]).transform.rotation = eulerRotation;
                            break;

                        case "RefLocalRotation3":
                            Quaternion localEulerRotation = new Quaternion ();
                            localEulerRotation.eulerAngles = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            GameObject.Find (Commands[1]).transform.localRotation = localEulerRotation;
                            break;

                        case "FindTransform":
                            Transform[] FindTransform = UnityEngine.Object.FindObjectsOfType<Transform>();
                            for (int i = 0; i < FindTransform.Length; i++) {
                                try {
                                    if (FindTransform[i].name == Commands[1]) {
                                        mPoseMode.EditObjectRef[0] = FindTransform[i].gameObject;
                                    }
                                } catch { }
                            }
                            break;

                        case "SetEditObject":
                            mPoseMode.EditObjectRef[0] = GameObject.Find (Commands[1]);
                            break;

                        case "SetEditObjectToEditCharacter":
                            mPoseMode.EditObjectRef[0] = mPoseMode.EditCharacter.gameObject;
                            break;

                        case "SetEditObjectToClassSeat":
                            mPoseMode.EditObjectRef[0] = UnityEngine.Object.FindObjectOfType<DebugMenuScript> ().TeleportSpot[2].gameObject;
                            break;

                        case "RandStuds":
                            StudentScript[] studs = UnityEngine.Object.FindObjectsOfType<StudentScript>();
                            for (int i = 0; i < studs.Length; i++) {
                                StudentScript stud = studs[i];
                                if (stud.Name == Commands[1]) {
                                    int num;
                                    if (stud.Male) {
                                        num = UnityEngine.Random.Range (1, stud.Cosmetic.MaleHair.Length);
                                    } else {
                                        num = UnityEngine.Random.Range (1, stud.Cosmetic.FemaleHair.Length);
                                    }
                                    mPoseMode.StudentHair (stud, num);
                                    stud.Cosmetic.HairRenderer.material.color = new Color (UnityEngine.Random.Range (0f, 1f), UnityEngine.Random.Range (0f, 1f), UnityEngine.Random.Range (0f, 1f));
                                    stud.Cosmetic.RightEyeRenderer.material.color = stud.Cosmetic.HairRenderer.material.color;
                                    stud.Cosmetic.LeftEyeRenderer.material.color = stud.Cosmetic.HairRenderer.material.color;
                                }
                            }
                            break;

                        case "YanHairTex":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().Hairstyles[ReadInt (Commands[1])].GetComponent<Renderer>().materials[ReadInt (Commands[2])].mainTexture = _tex;
                            break;

                        case "YanFaceTex":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().FaceTexture = _tex;
                            break;

                        case "YanCasualTex":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().CasualTextures[ReadInt (Commands[1])] = _tex;
                            break;

                        case "YanUniformTex":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().UniformTextures[ReadInt (Commands[1])] = _tex;
                            break;

                        case "YanSetUniform":
                            YandereScript yandere = UnityEngine.Object.FindObjectOfType<YandereScript> ();
                            if (Commands.Length > 1) {
                                yandere.Schoolwear = ReadInt (Commands[1]);
                            }
                            yandere.SetUniform ();
                            break;

                        case "YanSetIdleAnim":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().IdleAnim = Commands[1];
                            break;

                        case "YanSetWalkAnim":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().WalkAnim = Commands[1];
                            break;

                        case "YanSetRunAnim":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().RunAnim = Commands[1];
                            break;

                        case "YanSetAnimLoop":
                            // A value of 0 means Once and 1 means Loop; any other value means
                            // PingPong.
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().CharacterAnimation[Commands[1]].wrapMode = ((ReadInt (Commands[2]) != 0) ? ((ReadInt (Commands[2]) == 1) ? WrapMode.Loop : WrapMode.PingPong) : WrapMode.Once);
                            break;

                        case "AssetBundle.CreateFromFile":
                            bundle = AssetBundle.LoadFromFile (PathIn (Application.streamingAssetsPath, Commands[1]));
                            break;

                        case "AssetBundle.LoadAsync":
                            // The asset is read at once from an async request, so it may still be
                            // null if loading has not finished. NewAsset and NewAsset2 need a
                            // loaded asset.
                            NewAsset = bundle.LoadAssetAsync (Commands[1], typeof (GameObject)).asset as GameObject;
                            break;

                        case "AssetBundle.Unload":
                            bundle.Unload (false);
                            break;

                        case "NewAsset":
                            // NewAsset needs an earlier AssetBundle.LoadAsync. The copy is placed
                            // at the origin.
                            AssetsObj = Instantiate<GameObject> (NewAsset, Vector3.zero, Quaternion.identity);
                            AssetsObj.name = Commands[1];
                            break;

                        case "NewAsset2":
                            Quaternion assetRotation = new Quaternion ();
                            assetRotation.eulerAngles = new Vector3 (ReadFloat (Commands[5]), ReadFloat (Commands[6]), ReadFloat (Commands[7]));
                            // The arguments are the name, then the position in fields 2–4, then
                            // the Euler angles in fields 5–7.
                            AssetsObj = Instantiate<GameObject> (NewAsset, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])), assetRotation);
                            AssetsObj.name = Commands[1];
                            break;

                        case "YanEmptyTorso":
                            YandereScript yan = UnityEngine.Object.FindObjectOfType<YandereScript>();
                            yan.MyRenderer.sharedMesh = yan.NoTorsoMesh;
                            yan.MyRenderer.materials[0].mainTexture = yan.FaceTexture;
                            yan.MyRenderer.materials[1].mainTexture = yan.NudePanties;
                            yan.MyRenderer.materials[2].mainTexture = yan.NudePanties;
                            yan.TheDebugMenuScript.UpdateCensor ();
                            break;

                        case "StudEmptyTorso":
                            StudentScript StudEmptyTorso = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            StudEmptyTorso.MyRenderer.sharedMesh = UnityEngine.Object.FindObjectOfType<YandereScript> ().NoTorsoMesh;
                            StudEmptyTorso.MyRenderer.materials[0].mainTexture = StudEmptyTorso.Cosmetic.FaceTexture;
                            break;

                        case "SkinMeshChange":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().MyRenderer.sharedMesh = NewAsset.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
                            break;

                        case "SkinMeshChange2":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().MyRenderer.sharedMesh = GameObject.Find (Commands[1]).GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
                            break;

                        case "StudsTex":
                            StudentScript[] studs2 = UnityEngine.Object.FindObjectsOfType<StudentScript>();
                            for (int i = 0; i < studs2.Length; i++) {
                                StudentScript stud = studs2[i];
                                // Fields 2 and 3 pick male and teacher. The material index in
                                // field 1 gets the merged uniform indoors and the plain texture
                                // outdoors.
                                if (stud.Male == Convert.ToBoolean (Commands[2]) && stud.Teacher == Convert.ToBoolean (Commands[3])) {
                                    stud.Cosmetic.CasualTexture = _tex;
                                    stud.Cosmetic.SocksTexture = _tex;
                                    stud.Cosmetic.UniformTexture = stud.Cosmetic.TextureManager.MergeTextures (_tex, _tex2);
                                    if (stud.Indoors) {
                                        stud.MyRenderer.materials[ReadInt (Commands[1])].mainTexture = stud.Cosmetic.UniformTexture;
                                    } else {
                                        stud.MyRenderer.materials[ReadInt (Commands[1])].mainTexture = _tex;
                                    }
                                }
                            }
                            break;

                        case "StudTex":
                            StudentScript studTex = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            studTex.Cosmetic.CasualTexture = _tex;
                            studTex.Cosmetic.SocksTexture = _tex;
                            studTex.Cosmetic.UniformTexture = studTex.Cosmetic.TextureManager.MergeTextures (_tex, _tex2);
                            if (studTex.Indoors) {
                                studTex.MyRenderer.materials[Convert.ToInt32 (Commands[2])].mainTexture = studTex.Cosmetic.UniformTexture;
                            } else {
                                studTex.MyRenderer.materials[Convert.ToInt32 (Commands[2])].mainTexture = _tex;
                            }
                            break;

                        case "StudTex2":
                            StudentScript studTex2 = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            studTex2.Cosmetic.CasualTexture = _tex;
                            studTex2.Cosmetic.SocksTexture = _tex;
                            studTex2.Cosmetic.UniformTexture = _tex;
                            if (studTex2.Male) {
                                studTex2.Cosmetic.SetMaleUniform ();
                            } else {
                                studTex2.Cosmetic.SetFemaleUniform ();
                            }
                            break;

                        case "StudTex3":
                            StudentScript studTex3 = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            studTex3.Cosmetic.CasualTexture = _tex;
                            studTex3.Cosmetic.SocksTexture = _tex;
                            studTex3.Cosmetic.UniformTexture = studTex3.Cosmetic.TextureManager.MergeTextures (_tex, _tex2);
                            if (studTex3.Male) {
                                studTex3.Cosmetic.SetMaleUniform ();
                            } else {
                                studTex3.Cosmetic.SetFemaleUniform ();
                            }
                            break;

                        case "OpenTexture":
                            // LoadImage resizes the texture to fit the image, so the 0×0 size
                            // given here does not matter.
                            _tex = new Texture2D (0, 0);
                            _tex.LoadImage (File.ReadAllBytes (PathIn (Application.streamingAssetsPath, Commands[1])));
                            break;

                        case "OpenTexture2":
                            _tex2 = new Texture2D (0, 0);
                            _tex2.LoadImage (File.ReadAllBytes (PathIn (Application.streamingAssetsPath, Commands[1])));
                            break;

                        case "Texture":
                            GameObject.Find (Commands[2]).GetComponentInChildren<SkinnedMeshRenderer>(false).materials[ReadInt (Commands[1])].mainTexture = _tex;
                            break;

                        case "Texture2":
                            GameObject.Find (Commands[2]).GetComponentInChildren<MeshRenderer>(false).materials[ReadInt (Commands[1])].mainTexture = _tex;
                            break;

                        case "Texture3":
                            GameObject.Find (Commands[2]).GetComponentInChildren<Renderer>(false).materials[ReadInt (Commands[1])].mainTexture = _tex;
                            break;

                        case "SubTextures":
                            GameObject[] objs2 = UnityEngine.Object.FindObjectsOfType<GameObject>();
                            for (int i = 0; i < objs2.Length; i++) {
                                GameObject obj = objs2[i];
                                try {
                                    if (obj.name == Commands[2]) {
                                        obj.GetComponentInChildren<SkinnedMeshRenderer>().materials[ReadInt (Commands[1])].mainTexture = _tex;
                                    }
                                } catch { }
                            }
                            break;

                        case "SubTextures2":
                            GameObject[] objs3 = UnityEngine.Object.FindObjectsOfType<GameObject>();
                            for (int i = 0; i < objs3.Length; i++) {
                                GameObject obj = objs3[i];
                                try {
                                    if (obj.name == Commands[2]) {
                                        obj.GetComponentInChildren<MeshRenderer>().materials[ReadInt (Commands[1])].mainTexture = _tex;
                                    }
                                } catch { }
                            }
                            break;

                        case "NullTexture":
                            GameObject.Find (Commands[2]).GetComponentInChildren<StudentScript>().MyRenderer.materials[ReadInt (Commands[1])].mainTexture = null;
                            break;

                        case "NullTexture2":
                            GameObject.Find (Commands[2]).GetComponentInChildren<SkinnedMeshRenderer>().materials[ReadInt (Commands[1])].mainTexture = null;
                            break;

                        case "RefTexture":
                            // This reuses an existing kg_TextureModule on the object or a child.
                            // Only when reading that one fails is a new one added to the object
                            // itself.
                            mPoseMode.EditObjectRef[0] = GameObject.Find (Commands[2]);
                            try {
                                mPoseMode.EditObjectRef[0].GetComponentInChildren<kg_TextureModule>().Tex0.LoadImage (File.ReadAllBytes (PathIn (Application.streamingAssetsPath, Commands[3])));
                            } catch {
                                mPoseMode.EditObjectRef[0].AddComponent<kg_TextureModule>().Tex0.LoadImage (File.ReadAllBytes (PathIn (Application.streamingAssetsPath, Commands[3])));
                            }
                            mPoseMode.EditObjectRef[0].GetComponentInChildren<SkinnedMeshRenderer>().materials[ReadInt (Commands[1])].mainTexture = mPoseMode.EditObjectRef[0].GetComponentInChildren<kg_TextureModule>().Tex0;
                            break;

                        case "MergeTex":
                            _tex = UnityEngine.Object.FindObjectOfType<TextureManagerScript> ().MergeTextures (_tex, _tex2);
                            break;

                        case "SaveObjs":
                            string objsPath = PathIn (Application.streamingAssetsPath, Commands[1]);
                            // File.Create truncates the file first, so each run replaces the last
                            // output instead of adding to it.
                            File.Create (objsPath).Close ();
                            foreach (UnityEngine.Object Obj in UnityEngine.Object.FindObjectsOfType<UnityEngine.Object>()) {
                                File.AppendAllText (objsPath, Obj.ToString () + "\r\n");
                            }
                            break;

                        case "SaveChilds":
                            string childsPath = PathIn (Application.streamingAssetsPath, Commands[1]);
                            File.Create (childsPath).Close ();
                            foreach (Transform child in GameObject.Find (Commands[2]).GetComponentsInChildren<Transform>()) {
                                File.AppendAllText (childsPath, child.name + "\r\n");
                            }
                            break;

                        case "SaveParents":
                            string parentsPath = PathIn (Application.streamingAssetsPath, Commands[1]);
                            File.Create (parentsPath).Close ();
                            Transform[] parents = GameObject.Find (Commands[2]).GetComponentsInParent<Transform>();
                            for (int i = 0; i < parents.Length; i++) {
                                Transform parent = parents[i];
                                File.AppendAllText (parentsPath, parent.name + "\r\n");
                            }
                            break;

                        case "CharacterToEdit":
                            mPoseMode.EditCharacter = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            // One flag sets both freezing and not freezing the character: true
                            // stops it and turns off path search and movement, and false gives
                            // control back.
                            mPoseMode.EditCharacter.Stop = Convert.ToBoolean (Commands[2]);
                            mPoseMode.EditCharacter.ClubActivity = Convert.ToBoolean (Commands[2]);
                            mPoseMode.EditCharacter.Pathfinding.canMove = !Convert.ToBoolean (Commands[2]);
                            mPoseMode.EditCharacter.Pathfinding.canSearch = !Convert.ToBoolean (Commands[2]);
                            break;

                        case "CharacterToEdit2":
                            mPoseMode.EditCharacter = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            mPoseMode.EditCharacter.Stop = Convert.ToBoolean (Commands[2]);
                            mPoseMode.EditCharacter.Pathfinding.enabled = !Convert.ToBoolean (Commands[2]);
                            mPoseMode.EditCharacter.enabled = !Convert.ToBoolean (Commands[2]);
                            break;

                        case "Prompt.Enabled":
                            // Only the lowercase or title-case "false" hides the prompt before it
                            // is disabled. Other spellings that Convert.ToBoolean accepts skip the
                            // hide.
                            if (Commands[2] == "false" || Commands[2] == "False") {
                                GameObject.Find (Commands[1]).GetComponent<PromptScript>().Hide ();
                            }
                            GameObject.Find (Commands[1]).GetComponent<PromptScript>().enabled = Convert.ToBoolean (Commands[2]);
                            break;

                        case "RefPrompts":
                            GameObject.Find (Commands[1]).GetComponent<PromptScript>().HideButton[0] =
                                GameObject.Find (Commands[1]).GetComponent<PromptScript>().HideButton[1] =
                                GameObject.Find (Commands[1]).GetComponent<PromptScript>().HideButton[2] = Convert.ToBoolean (Commands[2]);
                            break;

                        case "RefPrompts3":
                            GameObject.Find (Commands[1]).GetComponent<PromptScript>().HideButton[ReadInt (Commands[2])] = Convert.ToBoolean (Commands[3]);
                            break;

                        case "RefEnablePrompt":
                            GameObject.Find (Commands[1]).GetComponent<PromptScript>().enabled = Convert.ToBoolean (Commands[2]);
                            break;

                        case "Fence":
                            UnityEngine.Object.FindObjectOfType<RooftopScript> ().Fence.SetActive (true);
                            UnityEngine.Object.FindObjectOfType<RooftopScript> ().Railing.SetActive (true);
                            break;

                        case "Fence.Set":
                            UnityEngine.Object.FindObjectOfType<RooftopScript> ().Fence.SetActive (Convert.ToBoolean (Commands[1]));
                            UnityEngine.Object.FindObjectOfType<RooftopScript> ().Railing.SetActive (Convert.ToBoolean (Commands[1]));
                            break;

                        case "RefPathfinding":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.destination = GameObject.Find (Commands[2]).transform.position;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CurrentDestination = GameObject.Find (Commands[2]).transform;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.target = GameObject.Find (Commands[2]).transform;
                            break;

                        case "RefPathfindingSpeed":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.maxSpeed = ReadFloat (Commands[2]);
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.speed = ReadFloat (Commands[2]);
                            break;

                        case "RefMoveVector3":
                            OneFrame = false;
                            Timer += Time.deltaTime;
                            // The direction in fields 4–6, times the speed in field 3, is applied
                            // every frame until the time in field 2 has passed.
                            GameObject.Find (Commands[1]).GetComponent<CharacterController>().Move (new Vector3 (ReadFloat (Commands[4]), ReadFloat (Commands[5]), ReadFloat (Commands[6])) * ReadFloat (Commands[3]) * Time.deltaTime);
                            if (Timer > ReadFloat (Commands[2])) {
                                Timer = 0;
                            } else {
                                return;
                            }
                            break;

                        case "RefMoveSomething":
                            OneFrame = false;
                            Timer += Time.deltaTime;
                            // This moves toward the target at the speed in field 4.
                            GameObject.Find (Commands[1]).GetComponent<CharacterController>().Move ((GameObject.Find (Commands[2]).transform.position - GameObject.Find (Commands[1]).transform.position).normalized * ReadFloat (Commands[4]) * Time.deltaTime);
                            if (Timer > ReadFloat (Commands[3])) {
                                Timer = 0;
                            } else {
                                return;
                            }
                            break;

                        case "DoStudHair":
                            Transform[] Hair = mPoseMode.Turtle.Yandere.GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < Hair.Length; i++) {
                                Transform hair = Hair[i];
                                if (hair.name == Commands[2]) {
                                    hair.gameObject.SetActive (true);
                                    hair.transform.SetParent (GameObject.Find (Commands[1]).GetComponent<StudentScript>().Head, false);
                                    hair.gameObject.layer = mPoseMode.Turtle.Yandere.Character.layer;
                                    hair.gameObject.AddComponent<OutlineScript>();
                                }
                            }
                            break;

                        case "DoStudHair2":
                            GameObject[] Hairstyles = mPoseMode.Turtle.Yandere.Hairstyles;
                            for (int i = 0; i < Hairstyles.Length; i++) {
                                GameObject hair = Hairstyles[i];
                                try {
                                    if (hair.name == Commands[2]) {
                                        hair.SetActive (true);
                                        hair.transform.SetParent (GameObject.Find (Commands[1]).GetComponent<StudentScript>().Head, false);
                                        hair.gameObject.layer = mPoseMode.Turtle.Yandere.Character.layer;
                                        break;
                                    }
                                } catch { }
                            }
                            break;

                        case "DoStudHair3":
                            EditObject = GameObject.Find (Commands[1]);
                            EditObject.transform.SetParent (GameObject.Find (Commands[2]).GetComponent<StudentScript>().Head, false);
                            EditObject.gameObject.layer = mPoseMode.Turtle.Yandere.Character.layer;
                            break;

                        case "PrepDels":
                            UnityEngine.Object.FindObjectOfType<DelinquentManagerScript> ().Delinquents.active = true;
                            // The order matters: the Panel is destroyed and then the manager.
                            // Because Destroy is deferred to the end of the frame, the next line
                            // can still find the manager.
                            UnityEngine.Object.Destroy (UnityEngine.Object.FindObjectOfType<DelinquentManagerScript> ().Panel);
                            UnityEngine.Object.Destroy (UnityEngine.Object.FindObjectOfType<DelinquentManagerScript> ());
                            UnityEngine.Object.FindObjectOfType<DelinquentManagerScript> ().Delinquents.transform.position = new Vector3 (0, -50f, 0);
                            break;

                        case "DeliYanHair":
                            GameObject.Find (Commands[1]).transform.SetParent (mPoseMode.Turtle.Yandere.Head, false);
                            GameObject.Find (Commands[1]).layer = mPoseMode.Turtle.Yandere.Character.layer;
                            break;

                        case "DeliStudHair":
                            GameObject.Find (Commands[1]).transform.SetParent (GameObject.Find (Commands[2]).GetComponent<StudentScript>().Head, false);
                            break;

                        case "DeliYanHairTex":
                            GameObject.Find (Commands[1]).GetComponent<MeshRenderer>().material.mainTexture = _tex;
                            break;

                        case "DeliYanHairTex2":
                            GameObject.Find (Commands[1]).GetComponent<SkinnedMeshRenderer>().material.mainTexture = _tex;
                            break;

                        case "DoStudAccessory":
                            mPoseMode.Turtle.Yandere.ClubAccessories[Convert.ToInt32 (Commands[2])].active = Convert.ToBoolean (Commands[3]);
                            mPoseMode.Turtle.Yandere.ClubAccessories[Convert.ToInt32 (Commands[2])].transform.SetParent (GameObject.Find (Commands[1]).GetComponent<StudentScript>().Head, false);
                            mPoseMode.Turtle.Yandere.ClubAccessories[Convert.ToInt32 (Commands[2])].gameObject.layer = mPoseMode.Turtle.Yandere.Character.layer;
                            break;

                        case "FlyCamera":
                            mPoseMode.Turtle.Yandere.CinematicCamera.transform.position = mPoseMode.Turtle.Yandere.RPGCamera.transform.position;
                            mPoseMode.Turtle.Yandere.CinematicCamera.active = Convert.ToBoolean (Commands[1]);
                            mPoseMode.FreeCam = Convert.ToBoolean (Commands[1]);
                            break;

                        case "ScreenShot":
                            int shot = 0;
                            // This picks the first free number, so earlier shots are never
                            // overwritten.
                            while (File.Exists (Application.streamingAssetsPath + "/Photographs/PoseMode_" + shot + ".png")) {
                                shot++;
                            }
                            ScreenCapture.CaptureScreenshot (Application.streamingAssetsPath + "/Photographs/PoseMode_" + shot + ".png");
                            break;

                        case "SpawnSpecial":
                            mPoseMode.SpawnSpecial (Commands[1]);
                            break;

                        case "KillCharacter":
                            StudentGlobals.SetStudentDying (GameObject.Find (Commands[1]).GetComponent<StudentScript>().ID, true);
                            StudentGlobals.SetStudentDead (GameObject.Find (Commands[1]).GetComponent<StudentScript>().ID, true);
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().BecomeRagdoll ();
                            break;

                        case "SetLayer":
                            GameObject.Find (Commands[1]).layer = ReadInt (Commands[2]);
                            break;

                        case "LayerToYan":
                            GameObject.Find (Commands[1]).layer = UnityEngine.Object.FindObjectOfType<YandereScript> ().TornadoHair.layer;
                            break;

                        case "AttachSkinnedMeshTo":
                            Transform[] TransformArray = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            Transform[] TargetArray = GameObject.Find (Commands[2]).GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < TransformArray.Length; i++) {
                                Transform part = TransformArray[i];
                                try {
                                    foreach (Transform target in TargetArray) {
                                        try {
                                            if (part.name == target.name) {
                                                part.SetParent (target, false);
                                                part.localEulerAngles = Vector3.zero;
                                                part.localPosition = Vector3.zero;
                                                break;
                                            }
                                        } catch { }
                                    }
                                } catch { }
                            }
                            break;

                        case "AttachSkinnedMesh":
                            Transform[] TransformArray2 = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            Transform[] TargetArray2 = UnityEngine.Object.FindObjectOfType<YandereScript> ().GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < TransformArray2.Length; i++) {
                                Transform part = TransformArray2[i];
                                try {
                                    foreach (Transform target in TargetArray2) {
                                        try {
                                            if (part.name == target.name) {
                                                part.SetParent (target, false);
                                                part.localEulerAngles = Vector3.zero;
                                                part.localPosition = Vector3.zero;
                                                break;
                                            }
                                        } catch { }
                                    }
                                } catch { }
                            }
                            break;

                        case "AttachSkinnedMeshWithPrefix":
                            Transform[] TransformArray3 = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            Transform[] TargetArray3 = UnityEngine.Object.FindObjectOfType<YandereScript> ().GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < TransformArray3.Length; i++) {
                                Transform part = TransformArray3[i];
                                try {
                                    foreach (Transform target in TargetArray3) {
                                        try {
                                            if (part.name == target.name) {
                                                part.SetParent (target, false);
                                                part.name = Commands[2] + part.name;
                                                part.localEulerAngles = Vector3.zero;
                                                part.localPosition = Vector3.zero;
                                                break;
                                            }
                                        } catch { }
                                    }
                                } catch { }
                            }
                            break;

                        case "CharacterAddNew":
                            try {
                                foreach (DelinquentScript DS in UnityEngine.Object.FindObjectsOfType<DelinquentScript>()) {
                                    foreach (AnimationState a in DS.Character.GetComponent<Animation>()) {
                                        GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                    }
                                }
                            } catch { }
                            try {
                                foreach (StudentScript studentScript in mPoseMode.Turtle.StudentManager.Teachers) {
                                    try {
                                        foreach (AnimationState a in studentScript.Character.GetComponent<Animation>()) {
                                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                        }
                                    } catch { }
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in mPoseMode.Turtle.Yandere.CharacterAnimation) {
                                    GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in UnityEngine.Object.FindObjectOfType<PickpocketMinigameScript> ().GetComponent<Animation>()) {
                                    GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in AssetsObj.GetComponent<Animation>()) {
                                    GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in NewAsset.GetComponent<Animation>()) {
                                    GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in UnityEngine.Object.FindObjectOfType<CounselorScript> ().GetComponent<Animation>()) {
                                    GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in UnityEngine.Object.FindObjectOfType<HeadmasterScript> ().MyAnimation) {
                                    GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                foreach (AnimationState a in mPoseMode.Turtle.StudentManager.Students[0].Character.GetComponent<Animation>()) {
                                    GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                }
                            } catch { }
                            try {
                                RivalPoseScript[] RivalPoseScripts = UnityEngine.Object.FindObjectsOfType<RivalPoseScript>();
                                for (int i = 0; i < RivalPoseScripts.Length; i++) {
                                    foreach (AnimationState a in RivalPoseScripts[i].Character.GetComponent<Animation>()) {
                                        GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                    }
                                }
                            } catch { }
                            try {
                                EyeTestScript[] EyeTestScripts = UnityEngine.Object.FindObjectsOfType<EyeTestScript>();
                                for (int i = 0; i < EyeTestScripts.Length; i++) {
                                    foreach (AnimationState a in EyeTestScripts[i].MyAnimation.GetComponent<Animation>()) {
                                        GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                    }
                                }
                            } catch { }
                            try {
                                GardeningClubMemberScript[] GardeningClubMemberScripts = UnityEngine.Object.FindObjectsOfType<GardeningClubMemberScript>();
                                for (int i = 0; i < GardeningClubMemberScripts.Length; i++) {
                                    foreach (AnimationState a in GardeningClubMemberScripts[i].GetComponent<Animation>()) {
                                        GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (a.clip, a.name);
                                    }
                                }
                            } catch { }
                            break;

                        case "CharacterReplaceAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.RemoveClip (Commands[2]);
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.AddClip (GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation[Commands[3]].clip, Commands[2]);
                            break;

                        case "CharacterAnimationPlay":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.Play (Commands[2]);
                            break;

                        case "CharacterAnimationStop":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.Stop ();
                            break;

                        case "CharacterAnimationCrossfade":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation.CrossFade (Commands[2]);
                            break;

                        case "CharacterSetIdleAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().IdleAnim = Commands[2];
                            break;

                        case "CharacterSetWalkAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().WalkAnim = Commands[2];
                            break;

                        case "CharacterSetRunAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().RunAnim = Commands[2];
                            break;

                        case "CharacterSetAnimLoop":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation[Commands[2]].wrapMode = ((ReadInt (Commands[3]) != 0) ? ((ReadInt (Commands[3]) == 1) ? WrapMode.Loop : WrapMode.PingPong) : WrapMode.Once);
                            break;

                        case "ChangeCurrentDestinationLocation":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[GameObject.Find (Commands[1]).GetComponent<StudentScript>().Phase].position = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "ChangeCurrentDestinationRotation":
                            Quaternion currentDestinationRotation = new Quaternion (0, 0, 0, 0);
                            currentDestinationRotation.eulerAngles = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[GameObject.Find (Commands[1]).GetComponent<StudentScript>().Phase].rotation = currentDestinationRotation;
                            break;

                        case "ChangeDestinationLocation":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[ReadInt (Commands[2])].position = new Vector3 (ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5]));
                            break;

                        case "ChangeDestinationRotation":
                            Quaternion destinationRotation = new Quaternion (0, 0, 0, 0);
                            destinationRotation.eulerAngles = new Vector3 (ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5]));
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[ReadInt (Commands[2])].rotation = destinationRotation;
                            break;

                        case "CharacterGetDestinations":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().GetDestinations ();
                            break;

                        case "RefExistingAnimationStop":
                            try {
                                GameObject.Find (Commands[1]).GetComponent<Animation>().Stop ();
                            } catch { }
                            Animation[] animations = GameObject.Find (Commands[1]).GetComponents<Animation>();
                            for (int i = 0; i < animations.Length; i++) {
                                Animation existingAnimation = animations[i];
                                try { existingAnimation.Stop (); } catch { }
                            }
                            break;

                        case "RefExistingAnimationPlay":
                            GameObject.Find (Commands[1]).GetComponent<Animation>().Play (Commands[2]);
                            break;

                        case "RefExistingAnimationCrossfade":
                            GameObject.Find (Commands[1]).GetComponent<Animation>().CrossFade (Commands[2]);
                            break;

                        case "RefLoadPose":
                            mPoseMode.EditObjectRef[0] = GameObject.Find (Commands[1]);
                            // Pose files are looked up by name, with ".txt" added, inside
                            // PoseMode/Poses. The first field of each line, before '/', names the
                            // bone.
                            string[] poseLines = File.ReadAllLines(PathIn (Application.streamingAssetsPath + "/PoseMode/Poses", Commands[2] + ".txt"));
                            for (int i = 0; i < poseLines.Length; i++) {
                                string poseLine = poseLines[i];
                                mPoseMode.LoadTransform (poseLine, mPoseMode.FindBone (mPoseMode.EditObjectRef[0], poseLine.Split ('/')[0]), mPoseMode.GUITransform);
                            }
                            break;

                        case "RefOldEditSystem":
                            GameObject.Find (Commands[1]).AddComponent<kg_OldEditScript>();
                            break;

                        case "RefStatic":
                            GameObject.Find (Commands[1]).GetComponent<kg_OldEditScript>().Static = Convert.ToBoolean (Commands[2]);
                            break;

                        case "UILabelText":
                            GameObject.Find (Commands[1]).GetComponent<UILabel>().text = Commands[2];
                            break;

                        case "SetClothing":
                            mPoseMode.SetClothing (GameObject.Find (Commands[1]).GetComponent<StudentScript>(), ReadInt (Commands[2]));
                            break;

                        case "SetUniform":
                            mPoseMode.SetUniform (GameObject.Find (Commands[1]).GetComponent<StudentScript>(), ReadInt (Commands[2]));
                            break;

                        case "HairColor":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Cosmetic.HairRenderer.material.color = new Color (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "HairStyle":
                            mPoseMode.EditCharacter = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            mPoseMode.StudentHair (mPoseMode.EditCharacter, Convert.ToInt32 (Commands[2]));
                            break;

                        case "SetAccessory":
                            mPoseMode.EditCharacter = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            mPoseMode.Accessory = ReadInt (Commands[2]);
                            mPoseMode.SetAccessory (Convert.ToBoolean (Commands[3]));
                            break;

                        case "RightEyeColor":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Cosmetic.RightEyeRenderer.material.color = new Color (Convert.ToSingle (Commands[2]), Convert.ToSingle (Commands[3]), Convert.ToSingle (Commands[4]));
                            break;

                        case "LeftEyeColor":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Cosmetic.LeftEyeRenderer.material.color = new Color (Convert.ToSingle (Commands[2]), Convert.ToSingle (Commands[3]), Convert.ToSingle (Commands[4]));
                            break;

                        case "Teacher":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Teacher = Convert.ToBoolean (Commands[2]);
                            break;

                        case "InEvent":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().InEvent = Convert.ToBoolean (Commands[2]);
                            break;

                        case "ChangeShoes":
                            Stud = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            // This only applies to a student before phase 2. It then moves the
                            // student on to the phase 2 destination.
                            if (Stud.Phase < 2) {
                                Stud.ShoeRemoval.Start ();
                                Stud.ShoeRemoval.PutOnShoes ();
                                Stud.Phase = 2;
                                Stud.CurrentDestination = Stud.Destinations[2];
                                Stud.Pathfinding.target = Stud.Destinations[2];
                            }
                            break;

                        case "ChangeShoes2":
                            Stud = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            if (!Stud.Indoors) {
                                Stud.ShoeRemoval.Start ();
                                Stud.ShoeRemoval.PutOnShoes ();
                            }
                            break;

                        case "RendererColor":
                            GameObject.Find (Commands[1]).GetComponent<Renderer>().material.color = new Color (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "MeshColor":
                            GameObject.Find (Commands[1]).GetComponent<MeshRenderer>().material.color = new Color (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "SkinnedMeshColor":
                            GameObject.Find (Commands[1]).GetComponent<SkinnedMeshRenderer>().material.color = new Color (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "ChildMeshColor":
                            Transform[] ChildMeshColor = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < ChildMeshColor.Length; i++) {
                                Transform child = ChildMeshColor[i];
                                try {
                                    if (child.gameObject.name == Commands[2]) {
                                        MeshRenderer[] meshRenderers = child.gameObject.GetComponents<MeshRenderer>();
                                        for (int h = 0; h < meshRenderers.Length; h++) {
                                            MeshRenderer meshRenderer = meshRenderers[h];
                                            foreach (Material material in meshRenderer.materials) {
                                                try { material.color = new Color (ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5])); } catch { }
                                            }
                                        }
                                    }
                                } catch { }
                            }
                            break;

                        case "ChildSkinnedMeshColor":
                            Transform[] ChildSkinnedMeshColor = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < ChildSkinnedMeshColor.Length; i++) {
                                Transform child = ChildSkinnedMeshColor[i];
                                try {
                                    if (child.gameObject.name == Commands[2]) {
                                        child.gameObject.GetComponent<SkinnedMeshRenderer>().material.color = new Color (ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5]));
                                        break;
                                    }
                                } catch { }
                            }
                            break;

                        case "PhoneIconEnabled":
                            Color iconColor = mPoseMode.Turtle.Yandere.PauseScreen.PhoneIcons[Convert.ToInt32 (Commands[1])].color;
                            iconColor.a = 0.5f;
                            mPoseMode.Turtle.Yandere.PauseScreen.PhoneIcons[Convert.ToInt32 (Commands[1])].color = iconColor;
                            mPoseMode.Turtle.Yandere.PauseScreen.UpdateSelection ();
                            break;

                        case "PlayerPrefString":
                            PlayerPrefs.SetString (Commands[1], Commands[2]);
                            break;

                        case "PlayerPrefFloat":
                            PlayerPrefs.SetFloat (Commands[1], ReadFloat (Commands[2]));
                            break;

                        case "PlayerPrefInt":
                            PlayerPrefs.SetInt (Commands[1], ReadInt (Commands[2]));
                            break;

                        case "PlayerPrefDeleteAll":
                            PlayerPrefs.DeleteAll ();
                            break;

                        case "Duplicate":
                            GameObject duplicate = Instantiate<GameObject> (GameObject.Find (Commands[1]));
                            duplicate.name = Commands[2];
                            break;

                        case "Duplicate2":
                            GameObject duplicate2 = Instantiate<GameObject> (GameObject.Find (Commands[1]), new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])), new Quaternion (ReadFloat (Commands[5]), ReadFloat (Commands[6]), ReadFloat (Commands[7]), ReadFloat (Commands[8])));
                            duplicate2.name = Commands[9];
                            break;

                        case "DuplicateChild":
                            GameObject duplicateChild;
                            Transform[] duplicateCandidates = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < duplicateCandidates.Length; i++) {
                                Transform candidate = duplicateCandidates[i];
                                if (candidate.gameObject.name == Commands[2]) {
                                    duplicateChild = Instantiate<GameObject> (candidate.gameObject);
                                    duplicateChild.name = Commands[3];
                                    break;
                                }
                            }
                            break;

                        case "Activate":
                            GameObject.Find (Commands[1]).SetActive (Convert.ToBoolean (Commands[2]));
                            break;

                        case "ActivateChild":
                            Transform[] activateChildren = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < activateChildren.Length; i++) {
                                Transform child = activateChildren[i];
                                if (child.name == Commands[2]) {
                                    child.gameObject.SetActive (Convert.ToBoolean (Commands[3]));
                                    break;
                                }
                            }
                            break;

                        case "ActivateChildAll":
                            Transform[] activateAllChildren = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < activateAllChildren.Length; i++) {
                                Transform child = activateAllChildren[i];
                                if (child.name == Commands[2]) {
                                    child.gameObject.SetActive (Convert.ToBoolean (Commands[3]));
                                }
                            }
                            break;

                        case "ListHairs":
                            for (int i = 0; i < mPoseMode.Turtle.Yandere.Hairstyles.Length; i++) {
                                try {
                                    File.AppendAllText (Application.streamingAssetsPath + "/hairs.txt", mPoseMode.Turtle.Yandere.Hairstyles[i].name + "\r\n");
                                } catch { }
                            }
                            break;

                        case "HairFromYanTo":
                            for (int i = 0; i < mPoseMode.Turtle.Yandere.Hairstyles.Length; i++) {
                                try {
                                    if (mPoseMode.Turtle.Yandere.Hairstyles[i].name == Commands[2]) {
                                        GameObject hair = Instantiate<GameObject> (mPoseMode.Turtle.Yandere.Hairstyles[i]);
                                        hair.active = true;
                                        hair.transform.SetParent (GameObject.Find (Commands[1]).GetComponent<StudentScript>().Head, false);
                                        break;
                                    }
                                } catch { }
                            }
                            break;

                        case "HairFromYanTo2":
                            for (int i = 0; i < mPoseMode.Turtle.Yandere.Hairstyles.Length; i++) {
                                try {
                                    if (mPoseMode.Turtle.Yandere.Hairstyles[i].name == Commands[2]) {
                                        GameObject hair = Instantiate<GameObject> (mPoseMode.Turtle.Yandere.Hairstyles[i]);
                                        hair.active = true;
                                        hair.name = Commands[3];
                                        hair.transform.SetParent (GameObject.Find (Commands[1]).GetComponent<StudentScript>().Head, false);
                                        break;
                                    }
                                } catch { }
                            }
                            break;

                        case "HairToYan":
                            bool hairFound = false;
                            Transform[] chanChildren = UnityEngine.Object.FindObjectOfType<StudentManagerScript> ().StudentChan.GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < chanChildren.Length; i++) {
                                Transform child = chanChildren[i];
                                try {
                                    if (child.name == Commands[1]) {
                                        GameObject hair = Instantiate<GameObject> (child.gameObject);
                                        hair.active = true;
                                        hair.transform.SetParent (mPoseMode.Turtle.Yandere.Head, false);
                                        hair.layer = mPoseMode.Turtle.Yandere.gameObject.layer;
                                        hairFound = true;
                                        break;
                                    }
                                } catch { }
                            }
                            if (!hairFound) {
                                Transform[] kunChildren = UnityEngine.Object.FindObjectOfType<StudentManagerScript> ().StudentKun.GetComponentsInChildren<Transform>(true);
                                for (int i = 0; i < kunChildren.Length; i++) {
                                    Transform child = kunChildren[i];
                                    try {
                                        if (child.name == Commands[1]) {
                                            GameObject hair = Instantiate<GameObject> (child.gameObject);
                                            hair.active = true;
                                            hair.transform.SetParent (mPoseMode.Turtle.Yandere.Head, false);
                                            hair.layer = mPoseMode.Turtle.Yandere.gameObject.layer;
                                            break;
                                        }
                                    } catch { }
                                }
                            }
                            break;

                        case "HairToYan2":
                            bool hairFound2 = false;
                            Transform[] chanChildren2 = UnityEngine.Object.FindObjectOfType<StudentManagerScript> ().StudentChan.GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < chanChildren2.Length; i++) {
                                Transform child = chanChildren2[i];
                                try {
                                    if (child.name == Commands[1]) {
                                        GameObject hair = Instantiate<GameObject> (child.gameObject);
                                        hair.SetActive (true);
                                        hair.name = Commands[2];
                                        mPoseMode.EditObjectRef[0] = hair;
                                        hair.transform.SetParent (mPoseMode.Turtle.Yandere.Head, false);
                                        hair.layer = mPoseMode.Turtle.Yandere.gameObject.layer;
                                        hairFound2 = true;
                                        break;
                                    }
                                } catch { }
                            }
                            if (!hairFound2) {
                                Transform[] kunChildren2 = UnityEngine.Object.FindObjectOfType<StudentManagerScript> ().StudentKun.GetComponentsInChildren<Transform>(true);
                                for (int i = 0; i < kunChildren2.Length; i++) {
                                    Transform child = kunChildren2[i];
                                    try {
                                        if (child.name == Commands[1]) {
                                            GameObject hair = Instantiate<GameObject> (child.gameObject);
                                            hair.active = true;
                                            hair.name = Commands[2];
                                            mPoseMode.EditObjectRef[0] = hair;
                                            hair.transform.SetParent (mPoseMode.Turtle.Yandere.Head, false);
                                            hair.layer = mPoseMode.Turtle.Yandere.gameObject.layer;
                                            break;
                                        }
                                    } catch { }
                                }
                            }
                            break;

                        case "RenameRef":
                            GameObject.Find (Commands[1]).name = Commands[2];
                            break;

                        case "RenameRefChild":
                            Transform[] renameChildren = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < renameChildren.Length; i++) {
                                Transform child = renameChildren[i];
                                if (child.gameObject.name == Commands[2]) {
                                    child.gameObject.name = Commands[3];
                                    break;
                                }
                            }
                            break;

                        case "FirstPersonCam":
                            GameObject[] cameraCandidates = Resources.FindObjectsOfTypeAll<GameObject>();
                            for (int i = 0; i < cameraCandidates.Length; i++) {
                                GameObject candidate = cameraCandidates[i];
                                if (candidate.name == "FirstPersonCamera") {
                                    candidate.SetActive (Convert.ToBoolean (Commands[1]));
                                }
                            }
                            break;

                        case "FirstPerson1":
                            UnityEngine.Object.FindObjectOfType<RPG_Camera> ().enabled = false;
                            break;

                        case "FirstPerson":
                            UnityEngine.Object.FindObjectOfType<RPG_Camera> ().enabled = false;
                            Camera.main.transform.SetParent (mPoseMode.Turtle.Yandere.Head, false);
                            Camera.main.transform.localPosition = new Vector3 (0f, 0f, 0.15f);
                            Camera.main.transform.rotation = new Quaternion (0, 0, 0, 0);
                            Camera.main.transform.localRotation = new Quaternion (0, 0, 0, 0);
                            break;

                        case "PlayAsBoy":
                            mPoseMode.PlayAsYandereKun ();
                            break;

                        case "Attach":
                            GameObject.Find (Commands[1]).transform.SetParent (GameObject.Find (Commands[2]).transform);
                            break;

                        case "Attach2":
                            Transform TransformAttach2 = GameObject.Find (Commands[1]).transform;
                            TransformAttach2.localPosition = Vector3.zero;
                            TransformAttach2.localEulerAngles = Vector3.zero;
                            TransformAttach2.SetParent (GameObject.Find (Commands[2]).transform, Convert.ToBoolean (Commands[3]));
                            break;

                        case "Attach3":
                            GameObject.Find (Commands[1]).transform.SetParent (GameObject.Find (Commands[2]).transform, Convert.ToBoolean (Commands[3]));
                            break;

                        case "Attach4":
                            GameObject attachObject = GameObject.Find (Commands[1]);
                            attachObject.transform.SetParent (GameObject.Find (Commands[2]).transform, Convert.ToBoolean (Commands[3]));
                            attachObject.transform.localPosition = Vector3.zero;
                            attachObject.transform.localEulerAngles = Vector3.zero;
                            break;

                        case "DeAttach":
                            GameObject.Find (Commands[1]).transform.SetParent (null, true);
                            break;

                        case "UnAttach":
                            GameObject.Find (Commands[1]).transform.SetParent (null, true);
                            break;

                        case "Key":
                            kg_Key key = mPoseMode.Turtle.Yandere.gameObject.AddComponent<kg_Key> ();
                            // The key is stored in lower case so it matches Unity key names.
                            key.Key = Commands[1].ToLower ();
                            key.Cutscene = Commands[2];
                            key.Once = Convert.ToBoolean (Commands[3]);
                            break;

                        case "IntRange":
                            IntRangeMin = ReadInt (Commands[1]);
                            IntRangeMax = ReadInt (Commands[2]);
                            break;

                        case "FloatRange":
                            FloatRangeMin = ReadFloat (Commands[1]);
                            FloatRangeMax = ReadFloat (Commands[2]);
                            break;

                        case "DisplayImage":
                            // In SchoolScene the image goes on the player object; elsewhere it
                            // goes on the PoseMod object.
                            if(Application.loadedLevelName == "SchoolScene") {
                                mPoseMode.Turtle.Yandere.gameObject.AddComponent<kg_GuiImage>().DisplayImage (Commands[1], new Rect (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5])), Commands[6]);
                            }
                            else {
                                mPoseMode.gameObject.AddComponent<kg_GuiImage>().DisplayImage (Commands[1], new Rect (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5])), Commands[6]);
                            }
                            break;

                        case "SetImageSize":
                            // Both width and height scale with Screen.width, so a factor of 0.5
                            // gives a square half as wide as the screen.
                            ImageRect = new Rect (ReadFloat (Commands[1]), ReadFloat (Commands[2]), Screen.width * ReadFloat (Commands[3]), Screen.width * ReadFloat (Commands[4]));
                            break;

                        case "DisplayImageFromSize":
                            if(Application.loadedLevelName == "SchoolScene") {
                                mPoseMode.Turtle.Yandere.gameObject.AddComponent<kg_GuiImage>().DisplayImage (Commands[1], ImageRect, Commands[2]);
                            }
                            else {
                                mPoseMode.gameObject.AddComponent<kg_GuiImage>().DisplayImage (Commands[1], ImageRect, Commands[2]);
                            }
                            break;

                        case "DisplayImage.Change":
                            foreach (kg_GuiImage image in UnityEngine.Object.FindObjectsOfType<kg_GuiImage>()) {
                                if (image.ID == Commands[1]) {
                                    image.ChangeImage (Commands[2]);
                                }
                            }
                            break;

                        case "RemoveDisplayedImage":
                            foreach (kg_GuiImage image in UnityEngine.Object.FindObjectsOfType<kg_GuiImage>()) {
                                if (image.ID == Commands[1]) {
                                    image.Image = null;
                                    image.Show = false;
                                    image.enabled = false;
                                }
                            }
                            break;

                        case "DecTimeScale":
                            Time.timeScale -= ReadFloat (Commands[1]);
                            break;

                        case "TimeScale":
                            Time.timeScale = ReadFloat (Commands[1]);
                            break;

                        case "AtTimeStartEvent":
                            mPoseMode.Turtle.Yandere.gameObject.AddComponent<kg_CustomEvent>().StartEvent (ReadFloat (Commands[1]), Commands[2]);
                            break;

                        case "IgnoreCol":
                            Collider[] colliders = UnityEngine.Object.FindObjectsOfType<Collider>();
                            for (int i = 0; i < colliders.Length; i++) {
                                Collider Col = colliders[i];
                                if (Col.name == Commands[2]) {
                                    Physics.IgnoreCollision (Col, GameObject.Find (Commands[1]).GetComponent<Collider>());
                                }
                            }
                            break;

                        case "SaveScene":
                            mPoseMode.SaveScene (Commands[1]);
                            break;

                        case "LoadScene":
                            mPoseMode.LoadScene (Commands[1]);
                            break;

                        case "LoadLevel2":
                            Application.LoadLevel (ReadInt (Commands[1]));
                            break;

                        case "LoadLevel":
                            if (Commands[1] == "Final") {
                                mPoseMode.Turtle.Yandere.gameObject.AddComponent<kg_>().StartUp ();
                            } else {
                                mPoseMode.LevelRestarted = true;
                                Application.LoadLevel (Commands[1]);
                            }
                            break;

                        case "LockDoorAt":
                            DoorScript[] LockDoorScripts = UnityEngine.Object.FindObjectsOfType<DoorScript>();
                            for (int i = 0; i < LockDoorScripts.Length; i++) {
                                DoorScript door = LockDoorScripts[i];
                                // This uses the same three-decimal matching as ObjPosition, so the
                                // door coordinates have to be written rounded.
                                if (ReadFloat (door.transform.position.x.ToString ("0.000")) == ReadFloat (Commands[1]) &&
                                    ReadFloat (door.transform.position.y.ToString ("0.000")) == ReadFloat (Commands[2]) &&
                                    ReadFloat (door.transform.position.z.ToString ("0.000")) == ReadFloat (Commands[3])) {
                                    door.LockDoor ();
                                }
                            }
                            break;

                        case "OpenDoorAt":
                            DoorScript[] OpenDoorDoorScripts = UnityEngine.Object.FindObjectsOfType<DoorScript>();
                            for (int i = 0; i < OpenDoorDoorScripts.Length; i++) {
                                DoorScript door = OpenDoorDoorScripts[i];
                                if (ReadFloat (door.transform.position.x.ToString ("0.000")) == ReadFloat (Commands[1]) &&
                                    ReadFloat (door.transform.position.y.ToString ("0.000")) == ReadFloat (Commands[2]) &&
                                    ReadFloat (door.transform.position.z.ToString ("0.000")) == ReadFloat (Commands[3])) {
                                    // The door is opened as if by the student at index 1.
                                    door.Student = mPoseMode.Turtle.StudentManager.Students[1];
                                    door.OpenDoor ();
                                }
                            }
                            break;

                        case "RemoveDebugMenu":
                            Destroy (UnityEngine.Object.FindObjectOfType<DebugMenuScript> ());
                            break;

                        case "RemoveEastereggMenu":
                            Destroy (mPoseMode.Turtle.Yandere.EasterEggMenu);
                            break;

                        case "EnablePoseModMenu":
                            mPoseMode.PoseMenuEnabled = Convert.ToBoolean (Commands[1]);
                            break;

                        case "ShoulderCam":
                            DebugMenuScript debugMenu = UnityEngine.Object.FindObjectOfType<DebugMenuScript> ();
                            debugMenu.Zoom.OverShoulder = !debugMenu.Zoom.OverShoulder;
                            break;

                        case "Grayscale.desaturation":
                            mPoseMode.Turtle.Yandere.SelectGrayscale.desaturation = Convert.ToSingle (Commands[1]);
                            break;

                        case "Grayscale.tolerance":
                            mPoseMode.Turtle.Yandere.SelectGrayscale.tolerance = Convert.ToSingle (Commands[1]);
                            break;

                        case "Grayscale.sensitivity":
                            mPoseMode.Turtle.Yandere.SelectGrayscale.sensitivity = Convert.ToSingle (Commands[1]);
                            break;

                        case "Grayscale.filterColor":
                            mPoseMode.Turtle.Yandere.SelectGrayscale.filterColor = new Color (Convert.ToSingle (Commands[1]), Convert.ToSingle (Commands[2]), Convert.ToSingle (Commands[3]), Convert.ToSingle (Commands[4]));
                            break;

                        case "Camera.blur":
                            // This uses the third Vignetting component on the main camera; with
                            // fewer than three, the command throws.
                            Camera.main.GetComponents<Vignetting>()[2].blur = Convert.ToSingle (Commands[1]);
                            break;

                        case "Camera.blurSpread":
                            Camera.main.GetComponents<Vignetting>()[2].blurSpread = Convert.ToSingle (Commands[1]);
                            break;

                        case "Camera.chromaticAberration":
                            Camera.main.GetComponents<Vignetting>()[2].chromaticAberration = Convert.ToSingle (Commands[1]);
                            break;

                        case "Camera.intensity":
                            Camera.main.GetComponents<Vignetting>()[2].intensity = Convert.ToSingle (Commands[1]);
                            break;

                        case "FadeScreen":
                            if (Convert.ToBoolean (Commands[1])) {
                                Camera.main.GetComponents<Vignetting>()[2].blur = 6;
                                Camera.main.GetComponents<Vignetting>()[2].chromaticAberration = 29.5f;
                                Camera.main.GetComponents<Vignetting>()[2].intensity = 5;
                                Camera.main.GetComponents<Vignetting>()[2].blurSpread = 1.3f;
                            } else {
                                // Turning the fade off also swaps in the rainy skybox.
                                RenderSettings.skybox = mPoseMode.Turtle.Yandere.SlenderSkybox;
                                Camera.main.GetComponents<Vignetting>()[2].blur = 0;
                                Camera.main.GetComponents<Vignetting>()[2].chromaticAberration = 0;
                                Camera.main.GetComponents<Vignetting>()[2].intensity = 0;
                                Camera.main.GetComponents<Vignetting>()[2].blurSpread = 0;
                            }
                            break;

                        case "RainySky":
                            RenderSettings.skybox = mPoseMode.Turtle.Yandere.SlenderSkybox;
                            break;

                        case "PlaySound":
                            mPoseMode.PlaySound (Commands[1], GameObject.Find (Commands[2]).transform.position);
                            break;

                        case "PlaySound2":
                            mPoseMode.PlaySound (Commands[1], new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])));
                            break;

                        case "PlaySound3":
                            mPoseMode.PlaySound (Commands[1], Convert.ToBoolean (Commands[2]), GameObject.Find (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "PlaySound4":
                            mPoseMode.PlaySound (Commands[1], Convert.ToBoolean (Commands[2]), GameObject.Find (Commands[3]), Convert.ToSingle (Commands[4]), Convert.ToSingle (Commands[5]));
                            break;

                        case "PlaySound5":
                            mPoseMode.PlayClip (Commands[1], GameObject.Find (Commands[2]).transform.position + Vector3.up * ReadFloat (Commands[3]), Convert.ToBoolean (Commands[4]), Convert.ToBoolean (Commands[5]));

                            if (mPoseMode.CompareObject == null) {
                                mPoseMode.CompareObject = GameObject.Find (Commands[2]);
                            }
                            break;

                        case "OpenWWW":
                            www = new WWW ("file:///" + PathIn (Application.streamingAssetsPath, Commands[1]));
                            break;

                        case "WaitForWWW.MMM":
                            // This waits in a busy loop inside Update, so the whole game stops
                            // until the request finishes.
                            while (!www.isDone) {}
                            break;

                        case "DisposeWWW":
                            www.Dispose ();
                            break;

                        case "AddToThing.AudioSource":
                            audioSource = GameObject.Find (Commands[1]).AddComponent<AudioSource>();
                            break;

                        case "AudioSource.pitch":
                            audioSource.pitch = ReadFloat (Commands[1]);
                            break;

                        case "AudioSource.volume":
                            audioSource.volume = ReadFloat (Commands[1]);
                            break;

                        case "AudioSource.loop":
                            audioSource.loop = Convert.ToBoolean (Commands[1]);
                            break;

                        case "AudioSource.time":
                            audioSource.time = ReadFloat (Commands[1]);
                            break;

                        case "AudioSource.clip.ToWWW":
                            audioSource.clip = www.GetAudioClip ();
                            break;

                        case "AudioSource.Play":
                            audioSource.Play ();
                            break;

                        case "AudioSource.Stop":
                            audioSource.Stop ();
                            break;

                        case "Memory.Monitor":
                            if (Commands[1] == "AudioSource") {
                                gameObject.AddComponent<kg_SoundMonitor>().MonitorSound (audioSource);
                            }
                            break;

                        case "SubtitleClean":
                            mPoseMode.Subtitle.text = "";
                            break;

                        case "SubtitleText":
                            mPoseMode.Subtitle.text = Commands[1];
                            break;

                        case "SubtitleColor":
                            mPoseMode.Subtitle.color = new Color (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "SubtitleSize":
                            mPoseMode.Subtitle.transform.localScale = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "SubtitlePosition":
                            mPoseMode.Subtitle.transform.localPosition = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "Subtitle2Clean":
                            mPoseMode.Subtitle2.text = "";
                            break;

                        case "Subtitle2Text":
                            mPoseMode.Subtitle2.text = Commands[1];
                            break;

                        case "Subtitle2Color":
                            mPoseMode.Subtitle2.color = new Color (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "Subtitle2Size":
                            mPoseMode.Subtitle2.transform.localScale = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "Subtitle2Position":
                            mPoseMode.Subtitle2.transform.localPosition = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "RestartDay":
                            mPoseMode.LevelRestarted = true;
                            Application.LoadLevel (Application.loadedLevelName);
                            break;

                        case "CloseMenu":
                            mPoseMode.CloseMenu ();
                            break;

                        case "OpenMenu":
                            mPoseMode.OpenMenu ();
                            break;

                        case "StartCutscene":
                            mPoseMode.StartCutscene (Commands[1], Convert.ToBoolean (Commands[2]));
                            break;

                        case "EditObject":
                            EditObject = GameObject.Find (Commands[1]);
                            break;

                        case "PostProcessing.Profile":
                            AssetBundle profileBundle = AssetBundle.LoadFromFile (PathIn (Application.streamingAssetsPath, Commands[1]));
                            PostProcessingProfile profile = profileBundle.LoadAsset<PostProcessingProfile>(Commands[2]);
                            profileBundle.Unload (false);
                            UnityEngine.Object.FindObjectOfType<PostProcessingBehaviour>().profile = profile;
                            break;

                        // This searches from the top for "label:NAME" or "lbl:NAME". It returns
                        // without the usual increment, so execution goes on at the label line
                        // itself, which falls through the default case as a no-op. If no label
                        // matches, CurrentCommand ends equal to the line count and the script
                        // ends, the same way "end" does.
                        case "jmp":
                            CurrentCommand = 0;
                            for (int i = 0; i < FileLines.Length; i++) {
                                string line = FileLines[i];
                                if (line == "label:" + Commands[1] || line == "lbl:" + Commands[1]) {
                                    break;
                                }
                                CurrentCommand++;
                            }
                            if (CurrentCommand >= FileLines.Length) {
                                CutsceneStarted = false;
                                base.enabled = false;
                            }
                            return;

                        // Jumps forward by the PlayerPrefs value, capped at the limit given in the
                        // argument, and then the common increment adds one more. For example, with
                        // key=2 and limit 5, the next line run is 3 lines below this one. A
                        // negative stored value makes Convert.ToUInt32 throw, which the catch
                        // turns into a plain step.
                        case "switch":
                            if (PlayerPrefs.GetInt (Commands[1]) > ReadInt (Commands[2])) {
                                // The jump uses the literal text of Commands[2]. A '?' there
                                // cannot be converted, so in that case it throws and no jump
                                // happens.
                                CurrentCommand += Convert.ToUInt32 (Commands[2]);
                            } else {
                                CurrentCommand += Convert.ToUInt32 (PlayerPrefs.GetInt (Commands[1]));
                            }
                            break;

                        // Each condition that holds skips exactly one line, because of the extra
                        // increment on top of the common one. So the line directly below an "if"
                        // runs only when the test is false.
                        case "if":
                            if (Commands[1] == "YanIdle") {
                                if (mPoseMode.Turtle.Yandere.CharacterAnimation.IsPlaying (mPoseMode.Turtle.Yandere.IdleAnim)) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Atmosphere") {
                                if (PlayerPrefs.GetFloat ("SchoolAtmosphere") > ReadFloat (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Sanity") {
                                if (mPoseMode.Turtle.Yandere.Sanity > ReadFloat (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "YanNearPoint") {
                                if (Vector3.Distance (mPoseMode.Turtle.Yandere.transform.position, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]))) < ReadFloat (Commands[5])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "YanNearEditObject") {
                                if (Vector3.Distance (mPoseMode.Turtle.Yandere.transform.position, EditObject.transform.position) < ReadFloat (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "EditObjectNearPoint") {
                                if (Vector3.Distance (EditObject.transform.position, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]))) < ReadFloat (Commands[5])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "EditObjectNearOtherObject") {
                                if (Vector3.Distance (EditObject.transform.position, GameObject.Find (Commands[2]).transform.position) < ReadFloat (Commands[3])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "ObjectNearOtherObject") {
                                if (Vector3.Distance (GameObject.Find (Commands[2]).transform.position, GameObject.Find (Commands[3]).transform.position) < ReadFloat (Commands[4])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "ppInt") {
                                if (ReadInt (Commands[3]) == PlayerPrefs.GetInt (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "ppFloat") {
                                if (ReadFloat (Commands[3]) == PlayerPrefs.GetFloat (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "ppString") {
                                if (Commands[3] == PlayerPrefs.GetString (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "pInt") {
                                if (ReadInt (Commands[3]) != PlayerPrefs.GetInt (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "pFloat") {
                                if (ReadFloat (Commands[3]) != PlayerPrefs.GetFloat (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "pString") {
                                if (Commands[3] != PlayerPrefs.GetString (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Time") {
                                if (mPoseMode.Turtle.Yandere.Police.Clock.HourTime >= ReadFloat (Commands[2]) && mPoseMode.Turtle.Yandere.Police.Clock.HourTime <= ReadFloat (Commands[3])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Dead") {
                                GameObject target = GameObject.Find (Commands[3]);
                                if (target != null) {
                                    StudentScript student = target.GetComponent<StudentScript>();
                                    if (student != null) {
                                        bool dead = StudentGlobals.GetStudentDead (student.ID);
                                        if (dead == Convert.ToBoolean (Commands[2])) {
                                            CurrentCommand++;
                                        } else {
                                            dead = StudentGlobals.GetStudentDying (student.ID);
                                            if (dead == Convert.ToBoolean (Commands[2])) {
                                                CurrentCommand++;
                                            }
                                        }
                                    }
                                }
                            } else if (Commands[1] == "Exists") {
                                GameObject target = GameObject.Find (Commands[2]);
                                if (target != null) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "ObjectNearPoint") {
                                if (Vector3.Distance (GameObject.Find (Commands[2]).transform.position, new Vector3 (ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5]))) < ReadFloat (Commands[6])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "PromptPressed") {
                                // A fill amount of zero is taken to mean the prompt has been
                                // pressed.
                                if (GameObject.Find (Commands[2]).GetComponent<PromptScript>().Circle[0].fillAmount == 0) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "StudReputationIsAbove") {
                                if (GameObject.Find (Commands[2]).GetComponent<StudentScript>().Reputation.Reputation >= ReadInt (Commands[3])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "StudReputationIsUnder") {
                                if (GameObject.Find (Commands[2]).GetComponent<StudentScript>().Reputation.Reputation <= ReadInt (Commands[3])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Weapon") {
                                if (mPoseMode.Yan.Weapon[ReadInt (Commands[2])].gameObject.activeInHierarchy) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Weight") {
                                if (mPoseMode.Yan.HeavyWeight) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "ObjectNearOtherObject") {
                                if (Vector3.Distance (GameObject.Find (Commands[2]).transform.position, GameObject.Find (Commands[3]).transform.position) < ReadFloat (Commands[4])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Weekday") {
                                if ((Commands[2] == "Monday" || Commands[2] == "monday" || Commands[2] == "1") && DateGlobals.Weekday == DayOfWeek.Monday) {
                                    CurrentCommand++;
                                }
                                if ((Commands[2] == "Tuesday" || Commands[2] == "tuesday" || Commands[2] == "2") && DateGlobals.Weekday == DayOfWeek.Tuesday) {
                                    CurrentCommand++;
                                }
                                if ((Commands[2] == "Wednesday" || Commands[2] == "wednesday" || Commands[2] == "3") && DateGlobals.Weekday == DayOfWeek.Wednesday) {
                                    CurrentCommand++;
                                }
                                if ((Commands[2] == "Thursday" || Commands[2] == "thursday" || Commands[2] == "4") && DateGlobals.Weekday == DayOfWeek.Thursday) {
                                    CurrentCommand++;
                                }
                                if ((Commands[2] == "Friday" || Commands[2] == "friday" || Commands[2] == "5") && DateGlobals.Weekday == DayOfWeek.Friday) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Key") {
                                if (Input.GetKeyDown (Commands[2])) {
                                    CurrentCommand++;
                                }
                            } else if (Commands[1] == "Skills") {
                                if (Commands[2] == "BiologyLevel") {
                                    PlayerPrefs.SetInt ("BiologyGrade", ReadInt (Commands[3]));
                                    CurrentCommand++;
                                } else if (Commands[2] == "ChemistryLevel") {
                                    PlayerPrefs.SetInt ("ChemistryGrade", ReadInt (Commands[3]));
                                    CurrentCommand++;
                                } else if (Commands[2] == "LanguageLevel") {
                                    PlayerPrefs.SetInt ("LanguageGrade", ReadInt (Commands[3]));
                                    CurrentCommand++;
                                } else if (Commands[2] == "PhysicalLevel") {
                                    PlayerPrefs.SetInt ("PhysicalGrade", ReadInt (Commands[3]));
                                    CurrentCommand++;
                                } else if (Commands[2] == "PsychologyLevel") {
                                    PlayerPrefs.SetInt ("PsychologyGrade", ReadInt (Commands[3]));
                                    CurrentCommand++;
                                }
                            }
                            break;

                        case "Shape":
                            if (Commands[1] == "Yan" || Commands[1] == "YandereChan") {
                                mPoseMode.Yan.MyRenderer.SetBlendShapeWeight (ReadInt (Commands[2]), ReadFloat (Commands[3]));
                            } else {
                                StudentScript shape = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                                shape.MyRenderer.SetBlendShapeWeight (ReadInt (Commands[2]), ReadFloat (Commands[3]));
                            }
                            break;

                        case "InvokeMethodEx":
                            try {
                                // The static method is passed the whole raw script line, colons
                                // included, as its only argument.
                                Assembly.LoadFile (PathIn (Application.streamingAssetsPath + "/PoseMode/Plugins", Commands[1])).GetType (Commands[2])
                                .InvokeMember (Commands[3], BindingFlags.InvokeMethod, null, null, new object[] {
                                    FileLines[CurrentCommand]
                                });
                            } catch (Exception ex) {
                                // Plugin errors are collected only when the debug pref is set to
                                // 1; otherwise they are swallowed silently.
                                if (PlayerPrefs.GetInt ("EnableCutscenePluginDebug") == 1) {
                                    mPoseMode.erroemsg += ex.ToString () + "\n";
                                }
                            }
                            break;

                        case "EnableGameObject":
                            GameObject[] gameObjects = Resources.FindObjectsOfTypeAll<GameObject>();
                            foreach (var gameObject in gameObjects) {
                                if (gameObject.name == Commands[1]) {
                                    gameObject.SetActive (Convert.ToBoolean (Commands[2]));
                                }
                            }
                            break;

                        case "EnableGameObjectComponents":
                            MonoBehaviour[] monoBehaviours = GameObject.Find (Commands[1]).GetComponentsInChildren<MonoBehaviour>();
                            for (var i = 0; i < monoBehaviours.Length; i++) {
                                monoBehaviours[i].enabled = Convert.ToBoolean (Commands[2]);
                            }
                            break;

                        case "PromptLabelText":
                            // The five spaces keep space for the button icon in front of the
                            // label.
                            GameObject.Find (Commands[1]).GetComponent<PromptScript>().Label[Convert.ToInt32 (Commands[2])].text = "     " + Commands[3];
                            break;

                        case "PromptLabelColor":
                            GameObject.Find (Commands[1]).GetComponent<PromptScript>().Label[Convert.ToInt32 (Commands[2])].color = new Color (ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5]));
                            break;

                        case "Pathfinding.Enabled":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.canMove = Convert.ToBoolean (Commands[2]);
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.canSearch = Convert.ToBoolean (Commands[2]);
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Routine = Convert.ToBoolean (Commands[2]);
                            break;

                        case "DisableStudentPrompt":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Prompt.Hide ();
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Prompt.enabled = false;
                            break;

                        case "EnableStudentPrompt":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Prompt.enabled = true;
                            break;

                        case "ChangeMaterialShader.ThroughFind":
                            GameObject.Find (Commands[1]).GetComponent<Renderer>().materials[ReadInt (Commands[2])].shader = Shader.Find (Commands[3]);
                            break;

                        case "ChangeMaterialShader.ThroughRenderer":
                            GameObject.Find (Commands[1]).GetComponent<Renderer>().materials[ReadInt (Commands[2])].shader = GameObject.Find (Commands[3]).GetComponent<Renderer>().materials[ReadInt (Commands[4])].shader;
                            break;

                        case "YanEmptyHands":
                            mPoseMode.Yan.EmptyHands ();
                            break;

                        case "ModelAttacher":
                            GameObject.Find (Commands[1]).AddComponent<ModelAttacher>().enabled = true;
                            ModelAttacher attacher = GameObject.Find (Commands[1]).GetComponent<ModelAttacher>();
                            attacher.Attachment = GameObject.Find (Commands[1]);
                            attacher.PelvisRoot = GameObject.Find (Commands[2]).transform;
                            attacher.Attach (true);
                            break;

                        case "SpawnStudent":
                            UnityEngine.Object.FindObjectOfType<StudentManagerScript> ().JSON.Students[ReadInt (Commands[1])].Name = Commands[2];
                            UnityEngine.Object.FindObjectOfType<StudentManagerScript> ().SpawnID = ReadInt (Commands[1]);
                            UnityEngine.Object.FindObjectOfType<StudentManagerScript> ().SpawnStudent (ReadInt (Commands[1]));
                            UnityEngine.Object.FindObjectOfType<StudentManagerScript> ().Students[ReadInt (Commands[1])].Prompt.enabled = true;
                            break;

                        case "Private":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Private = Convert.ToBoolean (Commands[2]);
                            break;

                        case "CanTalk":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CanTalk = Convert.ToBoolean (Commands[2]);
                            break;

                        case "ChangeDestinationName":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().ScheduleBlocks[ReadInt (Commands[2])].destination = Commands[3];
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().GetDestinations ();
                            break;

                        case "ChangeActionName":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().ScheduleBlocks[ReadInt (Commands[2])].action = Commands[3];
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().GetDestinations ();
                            break;

                        case "CharacterAddAnimations":
                            Animation targetAnimation = GameObject.Find (Commands[2]).GetComponent<StudentScript>().CharacterAnimation;
                            // Each clip is made legacy and set to loop before it is added. The
                            // bundle is unloaded with false, so clips already added stay in
                            // memory.
                            bundle = AssetBundle.LoadFromFile (PathIn (Application.streamingAssetsPath, Commands[1]));
                            AnimationClip[] clips = bundle.LoadAllAssets<AnimationClip> ();
                            foreach (AnimationClip clip in clips) {
                                clip.legacy = true;
                                clip.wrapMode = WrapMode.Loop;
                                targetAnimation.AddClip (clip, clip.name);
                            }
                            bundle.Unload (false);
                            break;

                        case "StudentBlush":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Cosmetic.MyRenderer.materials[2].SetFloat ("_BlendAmount", ReadFloat (Commands[2]));
                            break;

                        case "CharacterSetRelaxAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().RelaxAnim = Commands[2];
                            break;

                        case "CharacterSetPatrolAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().PatrolAnim = Commands[2];
                            break;

                        case "CharacterSetSitAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().SitAnim = Commands[2];
                            break;

                        case "Pushable":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pushable = Convert.ToBoolean (Commands[2]);
                            break;

                        case "Drownable":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Drownable = Convert.ToBoolean (Commands[2]);
                            break;

                        case "EnableRigidbody":
                            GameObject.Find (Commands[1]).GetComponent<Rigidbody>().useGravity = true;
                            GameObject.Find (Commands[1]).GetComponent<Rigidbody>().isKinematic = false;
                            break;

                        case "AddRigidbody":
                            GameObject.Find (Commands[1]).AddComponent<Rigidbody>();
                            break;

                        case "SubtitleDistanceScaleObject":
                            mPoseMode.CompareObject = GameObject.Find (Commands[1]);
                            break;

                        case "StopSpying":
                            GameObject.Find (Commands[1]).GetComponent<SpyScript>().End ();
                            break;

                        case "Physics.Damping":
                            GameObject.Find (Commands[1]).GetComponent<DynamicBone>().m_Damping = ReadFloat (Commands[2]);
                            break;

                        case "Physics.Elasticity":
                            GameObject.Find (Commands[1]).GetComponent<DynamicBone>().m_Elasticity = ReadFloat (Commands[2]);
                            break;

                        case "Physics.Inert":
                            GameObject.Find (Commands[1]).GetComponent<DynamicBone>().m_Inert = ReadFloat (Commands[2]);
                            break;

                        case "Physics.Gravity":
                            GameObject.Find (Commands[1]).GetComponent<DynamicBone>().m_Gravity = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "Physics.enabled":
                            GameObject.Find (Commands[1]).GetComponent<DynamicBone>().enabled = Convert.ToBoolean (Commands[2]);
                            break;

                        case "JiggleBone.Add":
                            GameObject.Find (Commands[1]).AddComponent<JiggleBone>();
                            break;

                        case "JiggleBone.Damping":
                            GameObject.Find (Commands[1]).GetComponent<JiggleBone>().bDamping = ReadFloat (Commands[2]);
                            break;

                        case "JiggleBone.Mass":
                            GameObject.Find (Commands[1]).GetComponent<JiggleBone>().bMass = ReadFloat (Commands[2]);
                            break;

                        case "JiggleBone.Gravity":
                            GameObject.Find (Commands[1]).GetComponent<JiggleBone>().bGravity = ReadFloat (Commands[2]);
                            break;

                        case "JiggleBone.TargetDistance":
                            GameObject.Find (Commands[1]).GetComponent<JiggleBone>().targetDistance = ReadFloat (Commands[2]);
                            break;

                        case "JiggleBone.enabled":
                            GameObject.Find (Commands[1]).GetComponent<JiggleBone>().enabled = Convert.ToBoolean (Commands[2]);
                            break;

                        case "ObjectAnimationPlay":
                            GameObject.Find (Commands[1]).GetComponent<Animation>().Play (Commands[2]);
                            break;

                        case "ObjectAnimationCrossfade":
                            GameObject.Find (Commands[1]).GetComponent<Animation>().CrossFade (Commands[2]);
                            break;

                        case "Destroy":
                            Destroy (GameObject.Find (Commands[1]));
                            break;

                        case "ListAllObjectAnims":
                            string[] anims2 = new string[400];
                            int animCount = 0;
                            foreach (AnimationState anim in GameObject.Find (Commands[1]).GetComponent<Animation>()) {
                                anims2[animCount] = anim.name;
                                animCount++;
                            }
                            File.WriteAllLines (Application.streamingAssetsPath + "/" + GameObject.Find (Commands[1]).name + " Animations.txt", anims2);
                            break;

                        case "YanPathsu":
                            mPoseMode.Yan = UnityEngine.Object.FindObjectOfType<YandereScript>();
                            mPoseMode.Yan.MyController.enabled = false;
                            mPoseMode.Yan.enabled = false;
                            // The ?? check may not see a missing Unity component as null, so a
                            // second AIPath could be added.
                            AIPath aiPath = mPoseMode.Yan.gameObject.GetComponent<AIPath>() ?? mPoseMode.Yan.gameObject.AddComponent<AIPath>();

                            aiPath.destination = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "YanContwol":
                            mPoseMode.Yan = UnityEngine.Object.FindObjectOfType<YandereScript>();
                            mPoseMode.Yan.MyController.enabled = true;
                            mPoseMode.Yan.enabled = true;
                            AIPath existingPath = mPoseMode.Yan.gameObject.GetComponent<AIPath>();
                            if (existingPath != null) {
                                UnityEngine.Object.Destroy (existingPath);
                            }
                            break;

                        case "PlayVideo":
                            GameObject videoCamera = GameObject.Find ("MainCamera");
                            if (videoCamera == null) {
                                videoCamera = GameObject.Find ("Main Camera");
                            }
                            VideoPlayer videoPlayer = videoCamera.AddComponent<VideoPlayer>();
                            videoPlayer.playOnAwake = false;
                            videoPlayer.renderMode = VideoRenderMode.CameraNearPlane;
                            videoPlayer.targetCameraAlpha = 0.5f;
                            // Here WWW is used only to build a file URL from the path. Field 1 is
                            // a name inside PoseMode/Videos.
                            videoPlayer.url = new WWW (PathIn (Application.streamingAssetsPath + "/PoseMode/Videos", Commands[1])).url;
                            // Playback starts at frame 100 and runs at half transparency.
                            videoPlayer.frame = 100;
                            videoPlayer.isLooping = false;
                            if (videoPlayer.url != null) {
                                videoPlayer.Play ();
                            }
                            break;

                        case "PlayVideo2":
                            GameObject videoCamera2 = GameObject.Find ("MainCamera");
                            if (videoCamera2 == null) {
                                videoCamera2 = GameObject.Find ("Main Camera");
                            }
                            VideoPlayer videoPlayer2 = videoCamera2.AddComponent<VideoPlayer>();
                            videoPlayer2.playOnAwake = false;
                            videoPlayer2.renderMode = VideoRenderMode.CameraNearPlane;
                            videoPlayer2.url = new WWW (PathIn (Application.streamingAssetsPath + "/PoseMode/Videos", Commands[1])).url;
                            if (videoPlayer2.url != null) {
                                videoPlayer2.Play ();
                            }
                            break;

                        case "StopVideo":
                            GameObject videoCamera3 = GameObject.Find ("MainCamera");
                            if (videoCamera3 == null) {
                                videoCamera3 = GameObject.Find ("Main Camera");
                            }
                            VideoPlayer videoPlayer3 = videoCamera3.GetComponent<VideoPlayer>();
                            videoPlayer3.Stop ();
                            Destroy (videoPlayer3);
                            break;

                        case "Pathfinding.SetTargetToSpot":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.target = GameObject.Find (Commands[2]).transform;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CurrentDestination = GameObject.Find (Commands[2]).transform;
                            break;

                        case "ChangeScheduleDestinationTarget":
                            // Field 2 is the destination index, the position and angles follow it.
                            GameObject scheduleSpot = new GameObject();
                            scheduleSpot.transform.position = new Vector3 (ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5]));
                            scheduleSpot.transform.eulerAngles = new Vector3 (ReadFloat (Commands[6]), ReadFloat (Commands[7]), ReadFloat (Commands[8]));
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[ReadInt (Commands[2])] = scheduleSpot.transform;
                            break;

                        case "ChangeDestinationTargetToObject":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[ReadInt (Commands[2])] = GameObject.Find (Commands[3]).transform;
                            break;

                        case "Pathfinding.SetTarget":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Routine = false;
                            GameObject targetSpot = new GameObject();
                            targetSpot.transform.position = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            targetSpot.transform.eulerAngles = new Vector3 (ReadFloat (Commands[5]), ReadFloat (Commands[6]), ReadFloat (Commands[7]));
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.target = targetSpot.transform;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CurrentDestination = targetSpot.transform;
                            break;

                        case "Pathfinding.ReturnToRoutine":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Routine = true;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Pathfinding.target = GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[GameObject.Find (Commands[1]).GetComponent<StudentScript>().Phase];
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CurrentDestination = GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[GameObject.Find (Commands[1]).GetComponent<StudentScript>().Phase];
                            break;

                        case "ChangeShaderFloat.ThroughFind":
                            GameObject.Find (Commands[1]).GetComponent<Renderer>().materials[ReadInt (Commands[2])].SetFloat (Commands[3], ReadFloat (Commands[4]));
                            break;

                        case "ChangeShaderInt.ThroughFind":
                            GameObject.Find (Commands[1]).GetComponent<Renderer>().materials[ReadInt (Commands[2])].SetFloat (Commands[3], ReadInt (Commands[4]));
                            break;

                        case "DestroyYanPantys":
                            Destroy (UnityEngine.Object.FindObjectOfType<YandereScript>().PantyAttacher.newRenderer);
                            break;

                        case "YanVisible2":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().MyRenderer.sharedMesh = null;
                            break;

                        case "EmptyStudentMesh":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().MyRenderer.sharedMesh = null;
                            break;

                        case "DecReputation":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Reputation.Reputation -= ReadFloat (Commands[2]);
                            break;

                        case "SetStudentReputation":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Reputation.Reputation = ReadFloat (Commands[2]);
                            break;

                        case "SetStudentName":
                            UnityEngine.Object.FindObjectOfType<JsonScript> ().Students[ReadInt (Commands[1])].Name = Commands[2];
                            break;

                        case "SetStudentSeat":
                            UnityEngine.Object.FindObjectOfType<JsonScript> ().Students[ReadInt (Commands[1])].Seat = ReadInt (Commands[2]);
                            break;

                        case "SetStudentClass":
                            UnityEngine.Object.FindObjectOfType<JsonScript> ().Students[ReadInt (Commands[1])].Class = ReadInt (Commands[2]);
                            break;

                        case "SetStudentStrength":
                            UnityEngine.Object.FindObjectOfType<JsonScript> ().Students[ReadInt (Commands[1])].Strength = ReadInt (Commands[2]);
                            break;

                        case "RendererColor2":
                            GameObject.Find (Commands[1]).GetComponent<Renderer>().materials[ReadInt (Commands[2])].color = new Color (ReadFloat (Commands[3]), ReadFloat (Commands[4]), ReadFloat (Commands[5]));
                            break;

                        case "Gravity.Set":
                            Physics.gravity = new Vector3 (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]));
                            break;

                        case "Gravity.Reset":
                            // Resetting uses −10 rather than Unity's default of −9.81.
                            Physics.gravity = new Vector3 (0, -10, 0);
                            break;

                        case "Gravity.ZeroGravity":
                            // This keeps a very small downward pull instead of true zero.
                            Physics.gravity = new Vector3 (0, -0.01f, 0);
                            break;

                        case "RiggedAccessoryAttacher":
                            GameObject attacherObject = new GameObject();
                            attacherObject.AddComponent<RiggedAccessoryAttacher2>().enabled = false;
                            Transform[] rootChildren = GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true);
                            for (int i = 0; i < rootChildren.Length; i++) {
                                Transform child = rootChildren[i];
                                // Both breast bones have to carry their plain names again before
                                // the attacher is enabled and looks them up.
                                if (child.gameObject.name == "LeftBreastRENAMED") {
                                    child.gameObject.name = "LeftBreast";
                                    break;
                                }
                            }
                            foreach (Transform child in GameObject.Find (Commands[1]).GetComponentsInChildren<Transform>(true)) {
                                if (child.gameObject.name == "RightBreastRENAMED") {
                                    child.gameObject.name = "RightBreast";
                                    break;
                                }
                            }
                            attacherObject.GetComponent<RiggedAccessoryAttacher2>().root = GameObject.Find (Commands[1]);
                            attacherObject.GetComponent<RiggedAccessoryAttacher2>().accessory = GameObject.Find (Commands[2]);
                            attacherObject.GetComponent<RiggedAccessoryAttacher2>().accessoryMaterials = GameObject.Find (Commands[3]).GetComponent<Renderer>().materials;
                            attacherObject.GetComponent<RiggedAccessoryAttacher2>().enabled = true;
                            break;

                        case "SmoothRotation3":
                            // This is a per-frame Lerp of the Euler angles, so it eases toward the
                            // target and does not reach it in a set time. The return holds the
                            // script on this line until the angles equal the target, or until a
                            // step no longer brings them closer, which float precision causes near
                            // large angles; while time is paused it holds. Angles near 0 and 360
                            // can blend the long way round.
                            float rotationDistance = Vector3.Distance (GameObject.Find (Commands[1]).transform.eulerAngles, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])));
                            GameObject.Find (Commands[1]).transform.eulerAngles = Vector3.Lerp (GameObject.Find (Commands[1]).transform.eulerAngles, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])), Time.deltaTime * ReadFloat (Commands[5]));
                            if (GameObject.Find (Commands[1]).transform.eulerAngles != new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])) && (Vector3.Distance (GameObject.Find (Commands[1]).transform.eulerAngles, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]))) < rotationDistance || Time.deltaTime == 0)) {
                                return;
                            }
                            break;

                        case "SmoothPosition":
                            // This is one Lerp step per frame, and the script stays on the line
                            // until the target is reached, or until a step no longer brings it
                            // closer, which float precision causes far from the origin; while time
                            // is paused it holds. With deltaTime 0.02 and a speed of 5, each step
                            // covers a tenth of the remaining distance.
                            float positionDistance = Vector3.Distance (GameObject.Find (Commands[1]).transform.position, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])));
                            GameObject.Find (Commands[1]).transform.position = Vector3.Lerp (GameObject.Find (Commands[1]).transform.position, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])), Time.deltaTime * ReadFloat (Commands[5]));
                            if (GameObject.Find (Commands[1]).transform.position != new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4])) && (Vector3.Distance (GameObject.Find (Commands[1]).transform.position, new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]))) < positionDistance || Time.deltaTime == 0)) {
                                return;
                            }
                            break;

                        case "ChangeScheduleDestinationTargetToSpot":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Destinations[ReadInt (Commands[2])] = GameObject.Find (Commands[3]).transform;
                            break;

                        case "AddDestinationSpot":
                            GameObject destinationSpot = new GameObject(Commands[1]);
                            destinationSpot.transform.position = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            destinationSpot.transform.eulerAngles = new Vector3 (ReadFloat (Commands[5]), ReadFloat (Commands[6]), ReadFloat (Commands[7]));
                            break;

                        case "CharacterSetCameraReactionAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CameraAnims[1] = Commands[2];
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CameraAnims[2] = Commands[3];
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CameraAnims[3] = Commands[4];
                            break;

                        case "CharacterSetSocializeAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().SocialAnims[1] = Commands[2];
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().SocialAnims[2] = Commands[3];
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().SocialAnims[3] = Commands[4];
                            break;

                        case "CharacterSetShoveAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().ShoveAnim = Commands[2];
                            break;

                        case "StudentSetFollowTarget":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().FollowTarget = GameObject.Find (Commands[2]).GetComponent<StudentScript>();
                            break;

                        case "CharacterSetBrokenSitAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().BrokenSitAnim = Commands[2];
                            break;

                        case "CharacterSetBrokenAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().BrokenAnim = Commands[2];
                            break;

                        case "CharacterSetBrokenWalkAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().BrokenWalkAnim = Commands[2];
                            break;

                        case "CharacterSetBulliedIdleAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().BulliedIdleAnim = Commands[2];
                            break;

                        case "CharacterSetBulliedWalkAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().BulliedWalkAnim = Commands[2];
                            break;

                        case "CharacterSetPesonality":
                            // Codes 0–15 map to personas in order; any other code leaves the
                            // persona unchanged.
                            if (Commands[2] == "0") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Heroic;
                            } else if (Commands[2] == "1") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.PhoneAddict;
                            } else if (Commands[2] == "2") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Coward;
                            } else if (Commands[2] == "3") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Evil;
                            } else if (Commands[2] == "4") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Dangerous;
                            } else if (Commands[2] == "5") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Athletic;
                            } else if (Commands[2] == "6") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Strict;
                            } else if (Commands[2] == "7") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Teacher;
                            } else if (Commands[2] == "8") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Cowardly;
                            } else if (Commands[2] == "9") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Shy;
                            } else if (Commands[2] == "10") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Lovestruck;
                            } else if (Commands[2] == "11") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Violent;
                            } else if (Commands[2] == "12") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Sleuth;
                            } else if (Commands[2] == "13") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Spiteful;
                            } else if (Commands[2] == "14") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Stubborn;
                            } else if (Commands[2] == "15") {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Persona = PersonaType.Weak;
                            }
                            break;

                        case "RefRotationRef":
                            GameObject.Find (Commands[1]).transform.rotation = GameObject.Find (Commands[2]).transform.rotation;
                            break;

                        case "RefScaleRef":
                            GameObject.Find (Commands[1]).transform.localScale = GameObject.Find (Commands[2]).transform.localScale;
                            break;

                        case "RefLocalPositionRef":
                            GameObject.Find (Commands[1]).transform.localPosition = GameObject.Find (Commands[2]).transform.localPosition;
                            break;

                        case "RefLocalRotationRef":
                            GameObject.Find (Commands[1]).transform.localRotation = GameObject.Find (Commands[2]).transform.localRotation;
                            break;

                        case "ListSceneObjects":
                            // The list is written to " Objects.txt", created or cleared first. When
                            // that file already exists, inactive roots are listed as well.
                            if (File.Exists (Application.streamingAssetsPath + "/" + Application.loadedLevelName + " Objects.txt")) {
                                File.Delete (Application.streamingAssetsPath + "/" + Application.loadedLevelName + " Objects.txt");
                                File.Create (Application.streamingAssetsPath + "/" + Application.loadedLevelName + " Objects.txt").Close ();
                                Transform[] allTransforms = Resources.FindObjectsOfTypeAll<Transform>();
                                for (int i = 0; i < allTransforms.Length; i++) {
                                    Transform root = allTransforms[i];
                                    if (root.parent == null) {
                                        File.AppendAllText (Application.streamingAssetsPath + "/" + Application.loadedLevelName + " Objects.txt", root.name + "\r\n");
                                    }
                                }
                            } else {
                                File.Create (Application.streamingAssetsPath + "/" + Application.loadedLevelName + " Objects.txt").Close ();
                                foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>()) {
                                    if (root.parent == null) {
                                        File.AppendAllText (Application.streamingAssetsPath + "/" + Application.loadedLevelName + " Objects.txt", root.name + "\r\n");
                                    }
                                }
                            }
                            break;

                        case "LoadPrefab":
                            GameObject[] SceneObjects = Resources.FindObjectsOfTypeAll<GameObject>();
                            for (int i = 0; i < SceneObjects.Length; i++) {
                                GameObject prefab = SceneObjects[i];
                                if (prefab.name == Commands[1]) {
                                    GameObject instance = Instantiate (prefab);
                                    instance.transform.position = new Vector3 (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                                    instance.transform.eulerAngles = new Vector3 (ReadFloat (Commands[5]), ReadFloat (Commands[6]), ReadFloat (Commands[7]));
                                    instance.name = Commands[1];
                                }
                            }
                            break;

                        case "InvokeStudentMethod":
                            GameObject[] allObjects = Resources.FindObjectsOfTypeAll<GameObject>();
                            for (int i = 0; i < allObjects.Length; i++) {
                                GameObject candidate = allObjects[i];
                                if (candidate.name == Commands[1]) {
                                    candidate.GetComponent<StudentScript>().Invoke (Commands[2], 0);
                                }
                            }
                            break;

                        case "AddAnimationsFrom":
                            foreach (AnimationState anim in GameObject.Find (Commands[2]).GetComponentInChildren<Animation>()) {
                                GameObject.Find (Commands[1]).GetComponentInChildren<Animation>().AddClip (anim.clip, anim.name);
                            }
                            break;

                        case "RotateTowards":
                            GameObject.Find (Commands[1]).transform.LookAt (GameObject.Find (Commands[2]).transform);
                            break;

                        case "ToggleAllStudents":
                            StudentScript[] AllStudents = Resources.FindObjectsOfTypeAll<StudentScript>();
                            for (int i = 0; i < AllStudents.Length; i++) {
                                StudentScript Student = AllStudents[i];
                                Student.gameObject.SetActive (Convert.ToBoolean (Commands[1]));
                            }
                            break;

                        case "ToggleAllPhysics":
                            DynamicBone[] AllDynamicBone = Resources.FindObjectsOfTypeAll<DynamicBone>();
                            for (int i = 0; i < AllDynamicBone.Length; i++) {
                                DynamicBone bone = AllDynamicBone[i];
                                bone.enabled = Convert.ToBoolean (Commands[1]);
                            }
                            break;

                        case "ToggleAllParticleSystems":
                            ParticleSystem[] AllParticleSystem = Resources.FindObjectsOfTypeAll<ParticleSystem>();
                            for (int i = 0; i < AllParticleSystem.Length; i++) {
                                ParticleSystem particles = AllParticleSystem[i];
                                particles.enableEmission = Convert.ToBoolean (Commands[1]);
                            }
                            break;

                        case "Pathfinding.Update":
                            NavGraph graph = null;
                            // Passing a null graph rescans every graph.
                            UnityEngine.Object.FindObjectOfType<AstarPath>().Scan (graph);
                            break;

                        case "Attach5":
                            Transform attachSource = GameObject.Find (Commands[1]).transform;
                            Transform attachTarget = GameObject.Find (Commands[2]).transform;

                            foreach (Transform sourceChild in attachSource) {
                                // Walks the target's children from the end, so moving one away
                                // does not shift the ones still to come.
                                for (int i = attachTarget.childCount - 1; i >= 0; i--) {
                                    Transform targetChild = attachTarget.GetChild (i);
                                    if (sourceChild.name == targetChild.name) {
                                        targetChild.parent = sourceChild;
                                    }
                                }
                            }
                            break;

                        case "RefPositionChildsRef":
                            Transform positionSource = GameObject.Find (Commands[1]).transform;
                            Transform positionTarget = GameObject.Find (Commands[2]).transform;

                            foreach (Transform sourceChild in positionSource) {
                                foreach (Transform targetChild in positionTarget) {
                                    if (sourceChild.name == targetChild.name) {
                                        targetChild.position = sourceChild.position;
                                    }
                                }
                            }
                            break;

                        case "RefRotationChildsRef":
                            Transform rotationSource = GameObject.Find (Commands[1]).transform;
                            Transform rotationTarget = GameObject.Find (Commands[2]).transform;

                            foreach (Transform sourceChild in rotationSource) {
                                foreach (Transform targetChild in rotationTarget) {
                                    if (sourceChild.name == targetChild.name) {
                                        targetChild.rotation = sourceChild.rotation;
                                    }
                                }
                            }
                            break;

                        case "RefScaleChildsRef":
                            Transform scaleSource = GameObject.Find (Commands[1]).transform;
                            Transform scaleTarget = GameObject.Find (Commands[2]).transform;

                            foreach (Transform sourceChild in scaleSource) {
                                foreach (Transform targetChild in scaleTarget) {
                                    if (sourceChild.name == targetChild.name) {
                                        targetChild.localScale = sourceChild.localScale;
                                    }
                                }
                            }
                            break;

                        case "SetStudentFaceTexture":
                            Texture2D faceTex = new Texture2D(0, 0);
                            faceTex.LoadImage (File.ReadAllBytes (PathIn (Application.streamingAssetsPath, Commands[2])));

                            StudentScript faceStudent = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            CosmeticScript Cosmetic = faceStudent.Cosmetic;

                            if (!Cosmetic.Male) {
                                if (!Cosmetic.Teacher) {
                                    Cosmetic.DefaultFaceTexture = faceTex;
                                    Cosmetic.FaceTexture = faceTex;
                                    Cosmetic.BlackFace = faceTex;
                                    Cosmetic.LeftEyeRenderer.material.mainTexture = faceTex;
                                    Cosmetic.RightEyeRenderer.material.mainTexture = faceTex;
                                    Cosmetic.LeftEyeRenderer.material.color = Color.white;
                                    Cosmetic.RightEyeRenderer.material.color = Color.white;
                                    Cosmetic.SetFemaleUniform ();
                                }
                            }

                            if (Cosmetic.Male) {
                                if (Cosmetic.StudentID == 1) {
                                    Cosmetic.CustomHair = true;
                                } else {
                                    Cosmetic.CustomHair = false;
                                }
                                Cosmetic.FaceTextures[Cosmetic.SkinColor] = faceTex;
                                Cosmetic.FaceTexture = faceTex;
                                Cosmetic.MyRenderer.materials[Cosmetic.FaceID].mainTexture = Cosmetic.FaceTexture;
                                Cosmetic.DefaultFaceTexture = faceTex;
                                Cosmetic.LeftEyeRenderer.material.mainTexture = faceTex;
                                Cosmetic.RightEyeRenderer.material.mainTexture = faceTex;
                                Cosmetic.LeftEyeRenderer.material.color = Color.white;
                                Cosmetic.RightEyeRenderer.material.color = Color.white;
                                Cosmetic.SetMaleUniform ();
                            }

                            if (Cosmetic.Teacher) {
                                if (Cosmetic.Club == ClubType.Council) {
                                    Cosmetic.MyRenderer.materials[0].mainTexture = faceTex;
                                    Cosmetic.CoachFaceTexture = faceTex;
                                    Cosmetic.DefaultFaceTexture = faceTex;
                                } else if (Cosmetic.Club == ClubType.Nurse) {
                                    Cosmetic.NurseMaterials[1].mainTexture = faceTex;
                                } else if (Cosmetic.Club == ClubType.Teacher) {
                                    Cosmetic.DefaultFaceTexture = faceTex;
                                    Cosmetic.MyRenderer.materials[1].mainTexture = Cosmetic.DefaultFaceTexture;
                                }
                            }
                            break;

                        case "SetStudentBodyTexture":
                            Texture2D bodyTex = new Texture2D(0, 0);
                            bodyTex.LoadImage (File.ReadAllBytes (PathIn (Application.streamingAssetsPath, Commands[2])));

                            StudentScript Body = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            CosmeticScript Cosmetic2 = Body.Cosmetic;

                            if (Cosmetic2.Male) {
                                Cosmetic2.MaleUniformTextures[StudentGlobals.MaleUniform] = bodyTex;
                                Cosmetic2.MaleCasualTextures[StudentGlobals.MaleUniform] = bodyTex;
                                Cosmetic2.MaleSocksTextures[StudentGlobals.MaleUniform] = bodyTex;
                                Cosmetic2.UniformTexture = bodyTex;
                                Cosmetic2.SocksTexture = bodyTex;
                                Cosmetic2.CasualTexture = bodyTex;
                                Cosmetic2.ForeheadTextures[0] = bodyTex;
                                Cosmetic2.ForeheadTextures[1] = bodyTex;
                                Cosmetic2.ForeheadTextures[2] = bodyTex;
                                Cosmetic2.EyeTextures[0] = bodyTex;
                                Cosmetic2.EyeTextures[1] = bodyTex;
                                Cosmetic2.EyeTextures[2] = bodyTex;
                                Cosmetic2.CheekTextures[0] = bodyTex;
                                Cosmetic2.CheekTextures[1] = bodyTex;
                                Cosmetic2.CheekTextures[2] = bodyTex;
                                Cosmetic2.NoseTextures[0] = bodyTex;
                                Cosmetic2.NoseTextures[1] = bodyTex;
                                Cosmetic2.NoseTextures[2] = bodyTex;
                                Cosmetic2.MouthTextures[0] = bodyTex;
                                Cosmetic2.MouthTextures[1] = bodyTex;
                                Cosmetic2.MouthTextures[2] = bodyTex;
                                Cosmetic2.SetMaleUniform ();
                            } else {
                                if (Cosmetic2.Club == ClubType.Gaming) {
                                    Cosmetic2.FemaleUniformTextures[7] = bodyTex;
                                    Cosmetic2.FemaleCasualTextures[7] = bodyTex;
                                    Cosmetic2.FemaleSocksTextures[7] = bodyTex;
                                    Cosmetic2.UniformTexture = Cosmetic2.FemaleUniformTextures[7];
                                    Cosmetic2.CasualTexture = Cosmetic2.FemaleCasualTextures[7];
                                    Cosmetic2.SocksTexture = Cosmetic2.FemaleSocksTextures[7];
                                    Cosmetic2.SetFemaleUniform ();
                                } else {
                                    if (!Cosmetic2.Teacher) {
                                        Cosmetic2.FemaleUniformTextures[StudentGlobals.FemaleUniform] = bodyTex;
                                        // The texture fills the slot for the current uniform in
                                        // the normal, casual, socks and gyaru sets, then clears
                                        // the overlay and blend so nothing shows through.
                                        Cosmetic2.FemaleCasualTextures[StudentGlobals.FemaleUniform] = bodyTex;
                                        Cosmetic2.FemaleSocksTextures[StudentGlobals.FemaleUniform] = bodyTex;
                                        Cosmetic2.UniformTexture = bodyTex;
                                        Cosmetic2.SocksTexture = bodyTex;
                                        Cosmetic2.CasualTexture = bodyTex;
                                        Cosmetic2.GanguroUniformTextures[StudentGlobals.FemaleUniform] = bodyTex;
                                        Cosmetic2.GanguroCasualTextures[StudentGlobals.FemaleUniform] = bodyTex;
                                        Cosmetic2.GanguroSocksTextures[StudentGlobals.FemaleUniform] = bodyTex;
                                        Cosmetic2.MyStockings = null;
                                        Cosmetic2.SetFemaleUniform ();
                                        Cosmetic2.MyRenderer.materials[0].SetTexture ("_OverlayTex", null);
                                        Cosmetic2.MyRenderer.materials[1].SetTexture ("_OverlayTex", null);
                                        Cosmetic2.MyRenderer.materials[0].SetFloat ("_BlendAmount", 0);
                                        Cosmetic2.MyRenderer.materials[1].SetFloat ("_BlendAmount", 0);
                                    }
                                }
                            }

                            if (Cosmetic2.Teacher) {
                                if (Cosmetic2.Club == ClubType.Council) {
                                    Cosmetic2.MyRenderer.materials[1].mainTexture = bodyTex;
                                    Cosmetic2.MyRenderer.materials[2].mainTexture = bodyTex;
                                } else if (Cosmetic2.Club == ClubType.Nurse) {
                                    Cosmetic2.NurseMaterials[2].mainTexture = bodyTex;
                                    Cosmetic2.NurseMaterials[3].mainTexture = bodyTex;
                                    Cosmetic2.NurseMaterials[4].mainTexture = bodyTex;
                                } else if (Cosmetic2.Club == ClubType.Teacher) {
                                    Cosmetic2.TeacherBodyTexture = bodyTex;
                                    Cosmetic2.MyRenderer.materials[0].mainTexture = Cosmetic2.TeacherBodyTexture;
                                    Cosmetic2.MyRenderer.materials[2].mainTexture = Cosmetic2.TeacherBodyTexture;
                                }
                            }
                            break;

                        case "GetGameObjectInfos":
                            // Lines 0–23 are a fixed header and children start at 24. Above 5000
                            // entries this throws.
                            string[] infos = new string[5000];
                            int y = 24;
                            GameObject infoObject = GameObject.Find (Commands[1]);
                            infos[0] = "Name:" + infoObject.name;
                            infos[1] = "Tag:" + infoObject.tag;
                            infos[2] = "Layer:" + infoObject.layer;
                            infos[3] = string.Empty;
                            infos[4] = "== Transform ==";
                            infos[5] = string.Empty;
                            infos[6] = "X-Position:" + infoObject.transform.position.x;
                            infos[7] = "Y-Position:" + infoObject.transform.position.y;
                            infos[8] = "Z-Position:" + infoObject.transform.position.z;
                            infos[9] = string.Empty;
                            infos[10] = "X-Rotation:" + infoObject.transform.rotation.eulerAngles.x;
                            infos[11] = "Y-Rotation:" + infoObject.transform.rotation.eulerAngles.y;
                            infos[12] = "Z-Rotation:" + infoObject.transform.rotation.eulerAngles.z;
                            infos[13] = string.Empty;
                            infos[14] = "X-LocalPosition:" + infoObject.transform.localPosition.x;
                            infos[15] = "Y-LocalPosition:" + infoObject.transform.localPosition.y;
                            infos[16] = "Z-LocalPosition:" + infoObject.transform.localPosition.z;
                            infos[17] = string.Empty;
                            infos[18] = "X-LocalRotation:" + infoObject.transform.localRotation.eulerAngles.x;
                            infos[19] = "Y-LocalRotation:" + infoObject.transform.localRotation.eulerAngles.y;
                            infos[20] = "Z-LocalRotation:" + infoObject.transform.localRotation.eulerAngles.z;
                            infos[21] = string.Empty;
                            infos[22] = "== Childs ==";
                            infos[23] = string.Empty;
                            foreach (Transform child in infoObject.GetComponentsInChildren<Transform>()) {
                                infos[y] = child.name;
                                y++;
                            }
                            File.WriteAllLines (PathIn (Application.streamingAssetsPath, infoObject.name + " Infos.txt"), infos);
                            break;

                        case "Prompt.FillAmount":
                            GameObject.Find (Commands[1]).GetComponent<PromptScript>().Circle[0].fillAmount = ReadFloat (Commands[2]);
                            break;

                        case "Prompt.ResetFillAmount":
                            GameObject.Find (Commands[1]).GetComponent<PromptScript>().Circle[0].fillAmount = 1;
                            break;

                        case "ApplyStudentOutlinesToChild":
                            OutlineScript[] Outlines = GameObject.Find (Commands[1]).GetComponent<StudentScript>().Outlines;
                            // Array.Resize makes a new array, so it has to be written back to the
                            // student for the new outline to count.
                            Array.Resize<OutlineScript> (ref Outlines, Outlines.Length + 1);
                            GameObject.Find (Commands[2]).AddComponent<OutlineScript>();
                            Outlines[Outlines.Length - 1] = GameObject.Find (Commands[2]).GetComponent<OutlineScript>();
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Outlines = Outlines;
                            for (int i = 0; i < GameObject.Find (Commands[1]).GetComponent<StudentScript>().Outlines.Length; i++) {
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Outlines[i].enabled = Convert.ToBoolean (Commands[3]);
                                GameObject.Find (Commands[1]).GetComponent<StudentScript>().Outlines[i].color = new Color (ReadFloat (Commands[4]), ReadFloat (Commands[5]), ReadFloat (Commands[6]));
                            }
                            break;

                        case "WorldLight.Brightness":
                            ClockScript clock = UnityEngine.Object.FindObjectOfType<ClockScript>();
                            clock.MainLight.intensity = ReadFloat (Commands[1]);
                            break;

                        case "Light.Create":
                            GameObject lightObject = new GameObject(Commands[1]);
                            if (Commands[2] == "Area") {
                                lightObject.AddComponent<Light>().type = LightType.Area;
                            }
                            if (Commands[2] == "Directional") {
                                lightObject.AddComponent<Light>().type = LightType.Directional;
                            }
                            if (Commands[2] == "Point") {
                                lightObject.AddComponent<Light>().type = LightType.Point;
                            }
                            if (Commands[2] == "Spot") {
                                Light spotLight = lightObject.AddComponent<Light>();
                                spotLight.type = LightType.Spot;
                                spotLight.spotAngle = ReadFloat (Commands[3]);
                                spotLight.GetComponent<Light>().range = ReadFloat (Commands[4]);
                            }
                            break;

                        case "Light.Color":
                            GameObject colorLight = GameObject.Find (Commands[1]);
                            colorLight.GetComponent<Light>().color = new Color (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "Light.Enabled":
                            GameObject enabledLight = GameObject.Find (Commands[1]);
                            enabledLight.GetComponent<Light>().enabled = Convert.ToBoolean (Commands[2]);
                            break;

                        case "Light.Brightness":
                            GameObject brightLight = GameObject.Find (Commands[1]);
                            brightLight.GetComponent<Light>().intensity = ReadFloat (Commands[2]);
                            break;

                        case "Debug.Log":
                            Debug.Log (Commands[1]);
                            break;

                        case "Portrait.Create":
                            mPoseMode.CreatePortrait (GameObject.Find (Commands[1]).GetComponent<StudentScript>(), Commands[2]);
                            break;

                        case "Outlines.Add":
                            GameObject.Find (Commands[1]).AddComponent<OutlineScript>();
                            break;

                        case "Outlines.Enabled":
                            GameObject.Find (Commands[1]).GetComponent<OutlineScript>().enabled = Convert.ToBoolean (Commands[2]);
                            break;

                        case "Outlines.Color":
                            GameObject.Find (Commands[1]).GetComponent<OutlineScript>().color = new Color (ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "StudentAnimation.Layer":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation[Commands[2]].layer = ReadInt (Commands[3]);
                            break;

                        case "StudentAnimation.Weight":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CharacterAnimation[Commands[2]].weight = ReadFloat (Commands[3]);
                            break;

                        case "CharacterSetSprayAnimation":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().SprayAnim = Commands[2];
                            break;

                        case "YandereAnimation.Layer":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().CharacterAnimation[Commands[1]].layer = ReadInt (Commands[2]);
                            break;

                        case "Physics.Add":
                            DynamicBone dynamicBone = GameObject.Find (Commands[1]).AddComponent<DynamicBone>();
                            dynamicBone.m_Root = GameObject.Find (Commands[1]).transform;
                            dynamicBone.m_Damping = ReadFloat (Commands[2]);
                            dynamicBone.m_Elasticity = ReadFloat (Commands[3]);
                            dynamicBone.m_Inert = ReadFloat (Commands[4]);
                            dynamicBone.m_Gravity = new Vector3 (ReadFloat (Commands[5]), ReadFloat (Commands[6]), ReadFloat (Commands[7]));
                            break;

                        case "ReputationPenalty":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Reputation.PendingRep -= ReadFloat (Commands[2]);
                            break;

                        case "CharacterSetVisionDistance":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().VisionDistance = ReadFloat (Commands[2]);
                            break;

                        case "CharacterSetClubAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().ClubAnim = Commands[2];
                            break;

                        case "CharacterSetStalkAnim":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().PeekAnim = Commands[2];
                            break;

                        case "TimeForCameraPose":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().PhotoPatience = ReadFloat (Commands[2]);
                            break;

                        case "WitnessMurder":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().WitnessedMurder = Convert.ToBoolean (Commands[2]);
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Alarmed = true;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Routine = false;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Witnessed = StudentWitnessType.Corpse;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().WitnessCamera.MyCamera.enabled = true;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().WitnessCamera.Show = true;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Subtitle.UpdateLabel (SubtitleType.StudentWitnessResponse, 1, 3.0f);
                            // Range(1, 6) gives a reaction from 1 to 5.
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().MurderReaction = UnityEngine.Random.Range (1, 6);
                            StudentScript witness = GameObject.Find (Commands[1]).GetComponent<StudentScript>();
                            witness.MurdersWitnessed++;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Prompt.Hide ();
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Prompt.enabled = false;
                            break;

                        case "SetGameOver":
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().Character.GetComponent<Animation>().CrossFade ("f02_down_22");
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().ShoulderCamera.HeartbrokenCamera.SetActive (true);
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().RPGCamera.enabled = false;
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().Jukebox.GameOver ();
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().enabled = false;
                            UnityEngine.Object.FindObjectOfType<YandereScript> ().EmptyHands ();
                            // These act on whichever StudentScript turns up first, not on a chosen
                            // student.
                            UnityEngine.Object.FindObjectOfType<StudentScript> ().Countdown.gameObject.SetActive (false);
                            UnityEngine.Object.FindObjectOfType<StudentScript> ().ChaseCamera.SetActive (false);
                            UnityEngine.Object.FindObjectOfType<StudentScript> ().Police.Heartbroken.Exposed = true;
                            UnityEngine.Object.FindObjectOfType<StudentScript> ().Fleeing = false;
                            break;

                        case "Private2":
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Private = Convert.ToBoolean (Commands[2]);
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CanTalk = false;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().CameraReacting = false;
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Prompt.Hide ();
                            GameObject.Find (Commands[1]).GetComponent<StudentScript>().Prompt.enabled = false;
                            break;

                        case "ModifySkills":
                            if (Commands[1] == "Biology") {
                                PlayerPrefs.SetInt ("BiologyGrade", ReadInt (Commands[2]));
                            } else if (Commands[1] == "Chemistry") {
                                PlayerPrefs.SetInt ("ChemistryGrade", ReadInt (Commands[2]));
                            } else if (Commands[1] == "Language") {
                                PlayerPrefs.SetInt ("LanguageGrade", ReadInt (Commands[2]));
                            } else if (Commands[1] == "Physical") {
                                PlayerPrefs.SetInt ("PhysicalGrade", ReadInt (Commands[2]));
                            } else if (Commands[1] == "Psychology") {
                                PlayerPrefs.SetInt ("PsychologyGrade", ReadInt (Commands[2]));
                            }
                            break;

                        case "Notification":
                            break;

                        case "AllSpritesColor":
                            foreach (UISprite CurrentSprite in UnityEngine.Object.FindObjectsOfType<UISprite>()) {
                                CurrentSprite.color = new Color (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]), CurrentSprite.color.a);
                            }
                            break;

                        case "AllLabelsColor":
                            foreach (UILabel CurrentLabel in UnityEngine.Object.FindObjectsOfType<UILabel>()) {
                                CurrentLabel.color = new Color (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]), CurrentLabel.color.a);
                            }
                            break;

                        case "RenderAmbientLight":
                            RenderSettings.ambientLight = new Color (ReadFloat (Commands[1]), ReadFloat (Commands[2]), ReadFloat (Commands[3]), ReadFloat (Commands[4]));
                            break;

                        case "_test":
                            mPoseMode.YandereChan.transform.position = new Vector3 (4, 4, 4);
                            break;

                        case "err":
                            mPoseMode.erroemsg = Commands[1];
                            break;

                        case "OneFrame":
                            OneFrame = Convert.ToBoolean (Commands[1]);
                            break;

                        // This skips the next line: this line's increment and the common one
                        // together move past two lines.
                        case "Skip":
                            CurrentCommand++;
                            break;

                        // Stops at once, without the common increment, so calling PlayCutscene
                        // again is the only way to run it again.
                        case "end":
                            CutsceneStarted = false;
                            base.enabled = false;
                            return;

                        default:
                            break;
                    }
                } catch { }
                // Every command that does not return moves to the next line, even when it threw an
                // exception.
                CurrentCommand++;
                // Running past the last line ends the script, the same way "end" does.
                if (CurrentCommand >= FileLines.Length) {
                    CutsceneStarted = false;
                    base.enabled = false;
                }
            } while (OneFrame && CutsceneStarted);
        }
    }
}
