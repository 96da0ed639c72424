using System.Collections.Generic;
using UnityEngine;
using GameEventListener;

/// <summary>
/// An event asset that calls every listener registered with it when raised.
/// </summary>
public class GameEvent : ScriptableObject
{
    private List<Listener> listeners = new List<Listener>();

    public void Raise()
    {
        // Walks from the end, so that a response may unregister its listener.
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            listeners[i].OnEventRised();
        }
    }

    public void RegisterListener(Listener listener)
    {
        listeners.Add(listener);
    }

    public void UnregisterListener(Listener listener)
    {
        listeners.Remove(listener);
    }
}
