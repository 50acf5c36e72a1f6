/*
 * Runs a two-state character whose only job is to notice the player. The Idle and Patrol
 * coroutines hand control back and forth on the isColl flag, which the trigger handlers set on
 * enter and clear on exit. The same handlers show or hide the dialog button and set the James
 * flags on ButtonManager. Neither state moves the character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class JamesFMS : FSMBase
{
    public ButtonManager bManager;

    public GameObject dialogButton;
    public Text talkTest;

    public float moveSpeed;
    public float turnSpeed;

    public Transform _player;

    public bool isColl;

    protected override void Awake()
    {
        base.Awake();
        _player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    protected override void OnEnable()
    {
        _cc.enabled = true;
        base.OnEnable();
    }

    void Start()
    {
        bManager = GameObject.FindGameObjectWithTag("ButtonManager").GetComponent<ButtonManager>();

        isColl = false;
    }
    protected override IEnumerator Idle()
    {
        do
        {
            yield return null;
            // Checked right after the yield so the loop ends in the same frame that SetState asked
            // for another state.
            if (_isNewState)
            {
                break;
            }

            // With the player outside, Idle lasts one frame and hands over to Patrol, which then
            // only waits for the player to arrive.
            if (!isColl)
            {
                SetState(CharacterMotion.Patrol);
                break;
            }

        } while (!_isNewState);
    }

    public IEnumerator Patrol()
    {
        do
        {
            yield return null;
            if (_isNewState)
            {
                break;
            }

            if (isColl)
            {
                SetState(CharacterMotion.Idle);
                break;
            }


        } while (!_isNewState);
    }

    void OnTriggerEnter(Collider other)
    {
        // Only an ID of "James" reacts; the text uses language entry 117.
        if (other.gameObject.tag == "Player" && ID == "James")
        {
            isColl = true;
            bManager.isJames = true;
            bManager.isCollider = true;
            dialogButton.SetActive(true);
            talkTest.text = MultiLanguage(117);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Any player exit clears the flags, even when entry was ignored because ID did not match.
        if (other.gameObject.tag == "Player")
        {
            isColl = false;
            bManager.isJames = false;
            bManager.isCollider = false;
            dialogButton.SetActive(false);
            talkTest.text = string.Empty;
        }
    }
    public string MultiLanguage(int num)
    {
        string txtValue = string.Empty;


        if (Application.systemLanguage == SystemLanguage.Korean) //Korean
        {
            txtValue = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)  //Japanese
        {
            txtValue = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else //else English
        {
            txtValue = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }
        return txtValue;
    }
}
