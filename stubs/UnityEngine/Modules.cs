// Stand-in for Unity's UI (Canvas, RawImage, RectTransform), Video (VideoPlayer) and the
// PostProcessing stack (PostProcessingBehaviour, PostProcessingProfile): plain data.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : System.Attribute
    {
        public System.Type Type;
        public RequireComponent(System.Type type) { Type = type; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100f;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class RawImage : Behaviour
    {
        public Texture texture;
        public Color color = Color.white;
    }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    public class VideoPlayer : Behaviour
    {
        public string url;
        public VideoRenderMode renderMode;
        public bool playOnAwake = true;
        public bool isLooping;
        public float targetCameraAlpha = 1f;
        public long frame;
        public bool isPlaying;
        /// <summary>
        /// Play and Stop only set isPlaying here: nothing is decoded or shown and frame never
        /// advances, unlike Unity's VideoPlayer.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : Object { }

    public class PostProcessingBehaviour : Behaviour
    {
        public PostProcessingProfile profile;
    }
}
