/*
 * Holds inspector-assigned UnityEvents for entering and for leaving a state.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public struct StateEvents
{
    [Tooltip("Eventos para entrada no estado.")]
    public UnityEvent onEnterState;
    [Tooltip("Eventos para saida do estado.")]
    public UnityEvent onExitState;
}
