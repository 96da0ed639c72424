/*
 * Lets one component wire several UnityEvent responses to GameEvent assets from the inspector.
 * Each configured listener is registered while the component is enabled and unregistered when it
 * is disabled.
 */
namespace GameEventListener
{
    using UnityEngine;
    using UnityEngine.Events;

    [System.Serializable]
    public struct Listener
    {
        public GameEvent Event;
        public UnityEvent Response;

        private Listener(GameEvent gameEvent, UnityEvent unityEvent)
        {
            Event = gameEvent;
            Response = unityEvent;
        }

        /// <summary>
        /// Runs every callback wired to Response in the inspector.
        /// </summary>
        public void OnEventRised() => Response.Invoke();
    }

    [System.Serializable]
    public class GameEventListener : MonoBehaviour
    {
        [SerializeField]
        private Listener[] listeners = null;

        private void OnEnable()
        {
            for (int i = 0; i < listeners.Length; i++)
            {
                // Entries with no Event assigned are skipped, so empty slots register nothing.
                if (listeners[i].Event != null) listeners[i].Event.RegisterListener(listeners[i]);
            }
        }

        private void OnDisable()
        {
            for (int i = 0; i < listeners.Length; i++)
            {
                // Mirrors OnEnable, so the same entries are unregistered.
                if (listeners[i].Event != null) listeners[i].Event.UnregisterListener(listeners[i]);
            }
        }
    }
}
