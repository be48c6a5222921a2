/*
 * Shared ScriptableObject event hub: match start and end, time, score and pause changes pass
 * through these UnityEvents, which other code reaches via the static instance set when the asset
 * is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class SessionManager : ScriptableObject
{
    public static SessionManager instance;

    public UnityEvent OnStartMatch;
    public BoolEvent OnEndMatch;
    public IntEvent OnChangeTime;
    public FloatEvent OnChangeTimeFloat;
    public IntEvent OnChangeScore;
    public BoolEvent OnChangePause;

    /// <summary>
    /// Non-generic subclasses let Unity serialize these generic events.
    /// </summary>
    [System.Serializable] public class IntEvent : UnityEvent<int> { }
    [System.Serializable] public class FloatEvent : UnityEvent<float> { }
    [System.Serializable] public class BoolEvent : UnityEvent<bool> { }

    private void OnEnable()
    {
        instance = this;
        Debug.Log("SessionManager");
    }
    private void OnDisable()
    {

    }

}
