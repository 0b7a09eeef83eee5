// A plain stand-in for the Unity engine, not the engine: the UI, text and scene parts.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }

        public Rect uvRect { get; set; } = new Rect(new Vector2(0, 0), new Vector2(1, 1));
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Replaces every object with the named scene once the current frame is done; a name the
        /// host did not register logs an error and changes nothing.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
