// Stand-in for the host game's students: StudentScript, CosmeticScript, StudentManagerScript,
// JsonScript and the saved globals, with the pieces hanging off a student (prompt, reputation,
// schedule, outlines). Fields the mod reads and writes; methods do the plain thing their names say.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public enum PersonaType { Loner, TeachersPet, Heroic, Coward, Evil, SocialButterfly, Lovestruck, Dangerous, Strict, PhoneAddict, Fragile, Spiteful, Sleuth, Vengeful, Protective, Violent, Teacher, Cowardly, Shy, Stubborn, Weak, Athletic }

public enum ClubType { None, Cooking, Drama, Occult, Art, LightMusic, MartialArts, Photography, Science, Sports, Gardening, Gaming, Council, Bully, Delinquent, Nurse, Teacher }

public enum StudentWitnessType { None, Corpse, Murder }

public enum StudentActionType { Idle, Walk, Sit, Socializing }

public class StudentScript : MonoBehaviour
{
    public int StudentID;
    public int ID => StudentID;
    public string Name = "";
    public bool Male;
    public bool Teacher;
    public bool Rival;
    public bool Indoors = true;
    public CosmeticScript Cosmetic;
    public GameObject Character;
    public Animation CharacterAnimation;
    public SkinnedMeshRenderer MyRenderer;
    public Transform Head;
    public AIPath Pathfinding;
    public PromptScript Prompt;
    public ReputationScript Reputation;
    public SubtitleScript Subtitle;
    public PoliceScript Police;
    public ShoeRemovalScript ShoeRemoval;
    public CountdownScript Countdown;
    public GameObject ChaseCamera;
    public WitnessCameraScript WitnessCamera;
    public StudentManagerScript StudentManager;
    public JsonScript JSON;
    public OutlineScript[] Outlines = new OutlineScript[0];
    public GameObject OccultBook, Armband, Bento, SmartPhone, Pen;
    public GameObject[] Chopsticks = new GameObject[2];
    public int Schoolwear = 1;
    public Mesh SchoolSwimsuit, JudoGiMesh;
    public Texture SwimsuitTexture, JudoGiTexture;
    public Transform[] Destinations = new Transform[0];
    public ScheduleBlock[] ScheduleBlocks = new ScheduleBlock[0];
    public Transform CurrentDestination;
    public StudentScript FollowTarget;
    public int Phase;
    public bool Routine = true;
    public bool Stop, ClubActivity, InEvent, Private, CanTalk = true, Pushable, Drownable;
    public bool Alarmed, Fleeing, CameraReacting, WitnessedMurder, AoT, DK, Spooky, BadTime, Dead;
    public StudentWitnessType Witnessed;
    public PersonaType Persona;
    public int MurderReaction, MurdersWitnessed;
    public float PhotoPatience, VisionDistance = 10f;
    public string IdleAnim = "", WalkAnim = "", RunAnim = "", SitAnim = "", RelaxAnim = "", ClubAnim = "", PatrolAnim = "",
        ShoveAnim = "", SprayAnim = "", PeekAnim = "", BrokenAnim = "", BrokenSitAnim = "", BrokenWalkAnim = "",
        BulliedIdleAnim = "", BulliedWalkAnim = "";
    public string[] CameraAnims = new string[4];
    public string[] SocialAnims = new string[4];
    /// <summary>The uniform meshes by Schoolwear (1 uniform, 2 swimsuit, 3 gym clothes, 4 judogi).</summary>
    public Mesh[] SchoolwearMeshes = new Mesh[5];

    /// <summary>Puts on the clothes of Schoolwear: its mesh, or the swimsuit's.</summary>
    public void ChangeSchoolwear()
    {
        MyRenderer.sharedMesh = Schoolwear == 2 && SchoolSwimsuit != null ? SchoolSwimsuit : SchoolwearMeshes[Schoolwear];
        if (Schoolwear == 2 && SwimsuitTexture != null) MyRenderer.materials[0].mainTexture = SwimsuitTexture;
    }

    /// <summary>Points CurrentDestination and the pathfinding target at the destination of the current Phase.</summary>
    public void GetDestinations()
    {
        if (Phase < Destinations.Length) CurrentDestination = Destinations[Phase];
        if (Pathfinding != null) Pathfinding.target = CurrentDestination;
    }

    public void BecomeRagdoll()
    {
        Dead = true;
        Routine = false;
        if (Pathfinding != null) Pathfinding.canMove = false;
        CharacterAnimation.Stop();
    }
}

public class ScheduleBlock
{
    public int time;
    public string destination = "";
    public string action = "";
}

public class CosmeticScript : MonoBehaviour
{
    public int StudentID;
    public bool Male;
    public bool Teacher;
    public bool Randomize;
    public bool CustomHair;
    public ClubType Club;
    public int Hairstyle = 1;
    public int SkinColor;
    public int FaceID = 2;
    public SkinnedMeshRenderer MyRenderer;
    public Renderer HairRenderer;
    public Renderer LeftEyeRenderer, RightEyeRenderer;
    public GameObject[] MaleHair = new GameObject[0], FemaleHair = new GameObject[0];
    public Renderer[] MaleHairRenderers = new Renderer[0], FemaleHairRenderers = new Renderer[0];
    public GameObject[] LeftStockings = new GameObject[1], RightStockings = new GameObject[1];
    public GameObject MyStockings;
    public Mesh[] MaleUniforms = new Mesh[5], FemaleUniforms = new Mesh[5];
    public Texture UniformTexture, CasualTexture, SocksTexture, FaceTexture, DefaultFaceTexture, CoachFaceTexture, BlackFace, TeacherBodyTexture;
    public Texture[] FaceTextures = new Texture[10], EyeTextures = new Texture[10], CheekTextures = new Texture[10],
        ForeheadTextures = new Texture[10], MouthTextures = new Texture[10], NoseTextures = new Texture[10];
    public Texture[] MaleUniformTextures = new Texture[10], MaleCasualTextures = new Texture[10], MaleSocksTextures = new Texture[10];
    public Texture[] FemaleUniformTextures = new Texture[10], FemaleCasualTextures = new Texture[10], FemaleSocksTextures = new Texture[10];
    public Texture[] GanguroUniformTextures = new Texture[10], GanguroCasualTextures = new Texture[10], GanguroSocksTextures = new Texture[10];
    public Material[] NurseMaterials = new Material[3];
    public TextureManagerScript TextureManager;
    public LoveManagerScript LoveManager;
    public StudentManagerScript StudentManager;
    public JsonScript JSON;

    /// <summary>Dresses the male body in UniformTexture (body slot 0).</summary>
    public void SetMaleUniform() => MyRenderer.materials[0].mainTexture = UniformTexture;

    /// <summary>Dresses the female body in UniformTexture (slots 0 and 1).</summary>
    public void SetFemaleUniform()
    {
        MyRenderer.materials[0].mainTexture = UniformTexture;
        MyRenderer.materials[1].mainTexture = UniformTexture;
    }
}

public class StudentJson
{
    public string Name = "Unknown";
    public int Gender;
    public int Class;
    public int Seat;
    public int Strength;
}

public class JsonScript : MonoBehaviour
{
    public StudentJson[] Students = new StudentJson[101];
}

public class StudentManagerScript : MonoBehaviour
{
    public StudentScript[] Students = new StudentScript[101];
    public StudentScript[] Teachers = new StudentScript[0];
    public Transform[] SpawnPositions = new Transform[101];
    public GameObject StudentChan, StudentKun;
    public JsonScript JSON;
    public YandereScript Yandere;
    public LoveManagerScript LoveManager;
    public TextureManagerScript TextureManager;
    public TaskManagerScript TaskManager;
    public WitnessCameraScript WitnessCamera;
    public int SpawnID, RivalID = 7, NPCsSpawned;
    public bool ForceSpawn, Randomize, AoT, DK, Spooky, Sans;
    public float Atmosphere = 1f;
    public int SeatsTaken;

    /// <summary>Reads the saved SchoolAtmosphere into Atmosphere.</summary>
    public void SetAtmosphere() => Atmosphere = PlayerPrefs.GetFloat("SchoolAtmosphere");

    /// <summary>Makes student ID from its JSON entry: a copy of StudentChan or StudentKun at its spawn position.</summary>
    public void SpawnStudent(int ID)
    {
        if (Students[ID] != null) return;
        GameObject student = Instantiate(JSON.Students[ID].Gender == 0 ? StudentChan : StudentKun, SpawnPositions[ID].position, Quaternion.identity);
        student.SetActive(true);
        student.name = "Student_" + ID + " (" + JSON.Students[ID].Name + ")";
        StudentScript script = student.GetComponent<StudentScript>();
        script.StudentID = ID;
        script.Name = JSON.Students[ID].Name;
        script.StudentManager = this;
        script.JSON = JSON;
        Students[ID] = script;
        NPCsSpawned++;
    }

    public void OccupySeat() => SeatsTaken++;
}

public class PromptScript : MonoBehaviour
{
    public UILabel[] Label = new UILabel[4];
    public UISprite[] Circle = new UISprite[4];
    public bool[] HideButton = new bool[4];
    public bool Carried;
    public bool Hidden;
    public void Hide() => Hidden = true;
}

public class ReputationScript : MonoBehaviour
{
    public float Reputation;
    public float PendingRep;
}

public class OutlineScript : MonoBehaviour
{
    public Color color = Color.black;
}

public class ShoeRemovalScript : MonoBehaviour
{
    public bool Started;
    public bool ShoesOn;
    public void Start() => Started = true;
    public void PutOnShoes() => ShoesOn = true;
}

public class CountdownScript : MonoBehaviour
{
}

public class WitnessCameraScript : MonoBehaviour
{
    public Camera MyCamera;
    public bool Show;
}

public class LoveManagerScript : MonoBehaviour
{
}

public class TaskManagerScript : MonoBehaviour
{
    public int Updates;
    public void UpdateTaskStatus() => Updates++;
}

public class TextureManagerScript : MonoBehaviour
{
    /// <summary>The first texture with the second laid over it: the second's bytes where it has any.</summary>
    public Texture2D MergeTextures(Texture2D bottom, Texture2D top)
    {
        Texture2D merged = new Texture2D(bottom.width, bottom.height);
        merged.LoadImage(top.Bytes.Length > 0 ? top.Bytes : bottom.Bytes);
        merged.name = bottom.name + "+" + top.name;
        return merged;
    }
}

public class SpyScript : MonoBehaviour
{
    public bool Ended;
    public void End() => Ended = true;
}

public static class StudentGlobals
{
    /// <summary>
    /// These flags and reputations live only in static memory for the life of the process and are
    /// cleared by Reset, whereas the game's globals are saved.
    /// </summary>
    private static readonly HashSet<string> flags = new HashSet<string>();
    private static readonly Dictionary<int, int> reputation = new Dictionary<int, int>();
    public static int MaleUniform = 1;
    public static int FemaleUniform = 1;
    public static bool GetStudentDead(int id) => flags.Contains("Dead" + id);
    public static void SetStudentDead(int id, bool v) { if (v) flags.Add("Dead" + id); else flags.Remove("Dead" + id); }
    public static bool GetStudentDying(int id) => flags.Contains("Dying" + id);
    public static void SetStudentDying(int id, bool v) { if (v) flags.Add("Dying" + id); else flags.Remove("Dying" + id); }
    /// <summary>
    /// Nothing in this stub ever adds Kidnapped, Arrested or Expelled flags, so these three checks
    /// always return false here.
    /// </summary>
    public static bool GetStudentKidnapped(int id) => flags.Contains("Kidnapped" + id);
    public static bool GetStudentArrested(int id) => flags.Contains("Arrested" + id);
    public static bool GetStudentExpelled(int id) => flags.Contains("Expelled" + id);
    public static int GetStudentReputation(int id) => reputation.TryGetValue(id, out int r) ? r : 0;
    public static void SetStudentReputation(int id, int v) => reputation[id] = v;
    public static void Reset() { flags.Clear(); reputation.Clear(); }
}
