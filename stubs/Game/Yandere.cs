// Stand-in for the host game's player (YandereScript) and the pieces hanging off it: police and
// clock, cameras, subtitle, jukebox, pause screen, inventory. Fields the mod reads and writes;
// methods do the plain thing their names say.
using UnityEngine;

public class YandereScript : MonoBehaviour
{
    public GameObject Character;
    public Animation CharacterAnimation;
    public SkinnedMeshRenderer MyRenderer;
    public CharacterController MyController;
    public Transform Head;
    public Transform LeftEye;
    public Transform RightEye;
    public GameObject[] Hairstyles = new GameObject[0];
    public int Hairstyle;
    public GameObject Kun;
    public GameObject KunHair;
    public GameObject TornadoHair;
    public GameObject Barcode;
    public GameObject EasterEggMenu;
    public GameObject[] ClubAccessories = new GameObject[0];
    public WeaponScript[] Weapon = new WeaponScript[0];
    public Texture[] CasualTextures = new Texture[0];
    public Texture[] UniformTextures = new Texture[0];
    public Texture FaceTexture;
    public Texture NudePanties;
    public Texture SwimsuitTexture;
    public Mesh SchoolSwimsuit;
    public Mesh NoTorsoMesh;
    public Mesh[] Uniforms = new Mesh[0];
    public Material SlenderSkybox;
    public int Schoolwear = 1;
    public float Sanity = 100f;
    public bool SanityBased;
    public bool HeavyWeight;
    public bool CanMove = true;
    public bool NoDebug = true;
    public bool Punching;
    public string IdleAnim = "f02_idleShort_00";
    public string WalkAnim = "f02_newWalk_00";
    public string RunAnim = "f02_newSprint_00";
    public Camera HeartCamera;
    public Camera UICamera;
    public GameObject CinematicCamera;
    public RPG_Camera RPGCamera;
    public ShoulderCameraScript ShoulderCamera;
    public GrayscaleEffect SelectGrayscale;
    public UIPanel HUD;
    public PoliceScript Police;
    public StudentManagerScript StudentManager;
    public SubtitleScript Subtitle;
    public JukeboxScript Jukebox;
    public PauseScreenScript PauseScreen;
    public InventoryScript Inventory;
    public DebugMenuScript TheDebugMenuScript;
    public PantyAttacherScript PantyAttacher;

    /// <summary>Puts on the uniform of Schoolwear: its mesh and texture.</summary>
    public void SetUniform()
    {
        if (Schoolwear >= 0 && Schoolwear < Uniforms.Length) MyRenderer.sharedMesh = Uniforms[Schoolwear];
        if (Schoolwear >= 0 && Schoolwear < UniformTextures.Length) MyRenderer.materials[0].mainTexture = UniformTextures[Schoolwear];
    }

    /// <summary>Shows the hairstyle Hairstyle and hides the others.</summary>
    public void UpdateHair()
    {
        for (int i = 0; i < Hairstyles.Length; i++) Hairstyles[i].SetActive(i == Hairstyle);
    }

    /// <summary>Puts away the weapon in hand.</summary>
    public void EmptyHands()
    {
        foreach (WeaponScript w in Weapon) if (w != null) w.gameObject.SetActive(false);
    }
}

public class WeaponScript : MonoBehaviour
{
}

public class InventoryScript : MonoBehaviour
{
    public int PantyShots;
}

public class PantyAttacherScript : MonoBehaviour
{
    public GameObject newRenderer;
}

public class RPG_Camera : MonoBehaviour
{
}

public class ShoulderCameraScript : MonoBehaviour
{
    public GameObject HeartbrokenCamera;
    public bool OverShoulder;
}

public class GrayscaleEffect : MonoBehaviour
{
    public float desaturation;
    public Color filterColor = Color.white;
    public float sensitivity;
    public float tolerance;
}

public class Vignetting : MonoBehaviour
{
    public float intensity;
    public float blur;
    public float blurSpread;
    public float blurDistance;
    public float chromaticAberration;
}

public class PoliceScript : MonoBehaviour
{
    public ClockScript Clock;
    public HeartbrokenScript Heartbroken;
}

public class HeartbrokenScript : MonoBehaviour
{
    public bool Exposed;
}

public class ClockScript : MonoBehaviour
{
    public float PresentTime;
    public float HourTime;
    public bool StopTime;
    public string TimeText = "";
    public Light MainLight;

    private void Update()
    {
        if (!StopTime) PresentTime += Time.deltaTime / 60f;
        HourTime = PresentTime / 60f;
    }
}

public class SubtitleScript : MonoBehaviour
{
    public UILabel Label;

    public void UpdateLabel(SubtitleType type, int id, float duration)
    {
        // This stub ignores duration and shows only the type and id as text, whereas the game's
        // subtitle shows its line for that long.
        Label.text = type + " " + id;
    }
}

public enum SubtitleType { StudentWitnessResponse }

public class JukeboxScript : MonoBehaviour
{
    public float Volume = 1f;
    public float LastVolume = 1f;
    public float FadeSpeed;
    public bool GameOverPlayed;
    public void GameOver() => GameOverPlayed = true;
}

public class PauseScreenScript : MonoBehaviour
{
    public UISprite[] PhoneIcons = new UISprite[0];
    public int Selected;
    public void UpdateSelection() { }
}

