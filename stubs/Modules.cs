// Stand-in for Unity's UI, Events, EventSystems and SceneManagement modules: only the members that
// the game's scripts and the start call, written from those calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Kept by the engine to itself: the scene builders by name, which the host fills, as a
        /// build holds its scene files.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string activeScene;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad does not keep, builds the named scene and
        /// wakes its behaviours.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var root in GameObject.all.Where(g => !g.kept && g.transform.parent == null).ToList())
            {
                Object.Destroy(root);
            }
            Time.timeSinceLevelLoad = 0;
            activeScene = sceneName;
            int first = GameObject.all.Count;
            scenes[sceneName]();
            foreach (var root in GameObject.all.Skip(first).Where(g => g.transform.parent == null).ToList())
            {
                root.Wake();
            }
        }

        /// <summary>
        /// Kept by the engine to itself: one frame of the given step. Start where due, then Update,
        /// for the live behaviours of active objects.
        /// </summary>
        public static void RunFrame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            var live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var behaviour in live)
            {
                if (behaviour && !behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (var behaviour in live)
            {
                if (behaviour && behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }
        }
    }
}
