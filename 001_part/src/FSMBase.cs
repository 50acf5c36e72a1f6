using UnityEngine;
using System.Collections;

public enum CharacterMotion
{
    Idle,
    Patrol
}

/// <summary>
/// Base of the walking characters' state machines (NPCFSM, JamesFMS, QuestFSM). Each state is a
/// coroutine named after its CharacterMotion; SetState ends the running one and starts the next.
/// </summary>
public class FSMBase : MonoBehaviour
{
    public string ID;

    protected CharacterController _cc;
    protected bool _isNewState;

    private Coroutine _stateRoutine;

    protected virtual void Awake()
    {
        _cc = GetComponent<CharacterController>();
    }

    protected virtual void OnEnable()
    {
        SetState(CharacterMotion.Idle);
    }

    protected virtual IEnumerator Idle()
    {
        do
        {
            yield return null;
        } while (!_isNewState);
    }

    protected void SetState(CharacterMotion newState)
    {
        _isNewState = true;
        StopCoroutine(_stateRoutine);
        _isNewState = false;
        _stateRoutine = StartCoroutine((IEnumerator)GetType().GetMethod(newState.ToString(),
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null));
    }
}
