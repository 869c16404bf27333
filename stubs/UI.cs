// Stand-in for the Unity engine: the UI texts and images, the scene-management namespace and the
// antialiasing image effect that the game's scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0, 1);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts only import this namespace; levels load through Application.</summary>
    public static class SceneManager
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>The antialiasing image effect; it draws nothing here, and can be turned off.</summary>
    public class Antialiasing : UnityEngine.MonoBehaviour
    {
    }
}
