// Stand-in for the host game's scene scripts that the mod names: the PrayWindow (PrayScript) the
// pose menu draws in, the phone's PoseModeScript, the debug enabler and menu, doors, rooftop,
// delinquents and the other characters' scripts. Fields the mod reads and writes; methods do
// the plain thing their names say.
using UnityEngine;

public static class GameGlobals
{
    public static bool Debug;
}

public static class DateGlobals
{
    public static System.DayOfWeek Weekday = System.DayOfWeek.Monday;
}

public class PrayScript : MonoBehaviour
{
    public YandereScript Yandere;
    public StudentManagerScript StudentManager;
    public Transform PrayWindow;
    public Transform Highlight;
    public PromptBarScript PromptBar;
    public bool Show;

    /// <summary>Closes the window and gives the player back control.</summary>
    public void Exit()
    {
        Show = false;
        PrayWindow.gameObject.SetActive(false);
        Yandere.CanMove = true;
    }
}

public class PromptBarScript : MonoBehaviour
{
    public UILabel[] Label = new UILabel[6];
    public bool Show;
    public void ClearButtons() { foreach (UILabel l in Label) if (l != null) l.text = ""; }
    public void UpdateButtons() { }
}

public class PoseModeScript : MonoBehaviour
{
    public bool Show;
    public int Selected;
    public void Exit() { Show = false; FindObjectOfType<YandereScript>().CanMove = true; }
    public void UpdateHighlight() { }
}

public class DebugEnablerScript : MonoBehaviour
{
    public YandereScript Yandere;
    public DebugMenuScript DebugMenu;
    public PromptScript Prompt;
    public DoorScript MemeClosetDoor;
    public GameObject StandWeapons, VoidGoddess, MurderKit, Memes, Keys;
}

public class DebugMenuScript : MonoBehaviour
{
    public bool MissionMode = true;
    public bool NoDebug = true;
    public Transform[] TeleportSpot = new Transform[0];
    public ShoulderCameraScript Zoom;
    public int Censors;
    public void UpdateCensor() => Censors++;
}

public class DoorScript : MonoBehaviour
{
    public bool Locked;
    public bool Open;
    public StudentScript Student;
    public void LockDoor() { Locked = true; Open = false; }
    public void OpenDoor() { if (!Locked) Open = true; }
}

public class RooftopScript : MonoBehaviour
{
    public GameObject Fence, Railing;
}

public class DemonPortalScript : MonoBehaviour
{
    public GameObject HUD;
}

public class ArmDetectorScript : MonoBehaviour
{
    public UILabel DemonSubtitle;
}

public class TrashCanScript : MonoBehaviour
{
}

public class DelinquentManagerScript : MonoBehaviour
{
    public GameObject Delinquents;
    public GameObject Panel;
}

public class DelinquentScript : MonoBehaviour
{
    public GameObject Character;
}

public class NemesisScript : MonoBehaviour
{
}

public class BentoScript : MonoBehaviour
{
    public PromptScript Prompt;
}

public class GhostScript : MonoBehaviour
{
}

public class CounselorScript : MonoBehaviour
{
}

public class HeadmasterScript : MonoBehaviour
{
    public Animation MyAnimation;
}

public class PickpocketMinigameScript : MonoBehaviour
{
}

public class RivalPoseScript : MonoBehaviour
{
    public GameObject Character;
}

public class GardeningClubMemberScript : MonoBehaviour
{
}

public class EyeTestScript : MonoBehaviour
{
    public GameObject MyAnimation;
}

/// <summary>
/// This stub only holds the settings; unlike the Dynamic Bone asset, nothing here simulates the
/// transforms under m_Root.
/// </summary>
public class DynamicBone : MonoBehaviour
{
    public Transform m_Root;
    public float m_Damping = 0.1f, m_Elasticity = 0.1f, m_Inert;
    public Vector3 m_Gravity;
}

public class JiggleBone : MonoBehaviour
{
    public float bDamping = 0.1f, bGravity = 0.75f, bMass = 0.9f, targetDistance = 2f;
}
