using UnityEngine;
using System.Collections;

public enum CharacterMotion
{
    Idle,
    Patrol
}

/// <summary>
/// Base of the walking characters' state machines (NPCFSM, JamesFMS, QuestFSM). Each state is a
/// coroutine named after its CharacterMotion; SetState only records the next one and raises
/// _isNewState, the running state then ends and the loop started by OnEnable starts the next.
/// </summary>
public abstract class FSMBase : MonoBehaviour
{
    public string ID;

    protected CharacterController _cc;
    protected bool _isNewState;

    private CharacterMotion _state = CharacterMotion.Idle;

    protected virtual void Awake()
    {
        _cc = GetComponent<CharacterController>();
    }

    protected virtual void OnEnable()
    {
        StartCoroutine(FSMMain());
    }

    IEnumerator FSMMain()
    {
        while (true)
        {
            _isNewState = false;
            yield return StartCoroutine(_state.ToString());
        }
    }

    protected abstract IEnumerator Idle();

    protected void SetState(CharacterMotion newState)
    {
        _state = newState;
        _isNewState = true;
    }
}
