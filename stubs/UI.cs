// Stand-in for Unity's UI (Button, Text, Image) and UnityEvent: a button's listeners run when the
// host presses it (Engine.Press).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ToList().ForEach(listener => listener());
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scenes[Engine.activeScene].Key, buildIndex = Engine.activeScene };
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Count)
            {
                Debug.LogError("Scene " + sceneBuildIndex + " couldn't be loaded: it is not in the build");
                return;
            }
            Engine.sceneToLoad = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // Only scene names are matched here, while Unity also accepts a scene path. An unknown
            // name gives -1, which logs the not-in-the-build error.
            LoadScene(Engine.scenes.FindIndex(s => s.Key == sceneName));
        }
    }
}
