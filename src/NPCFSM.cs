/*
 * Drives a wandering townsperson. Idle waits restTime seconds, then Patrol walks toward a random
 * waypoint and falls back to Idle on arrival or when the player is near. Entering the trigger
 * opens the dialog button, sets this NPC's ButtonManager flag by ID and stretches restTime to 120
 * seconds, so the NPC stays put while talking. Exit restores 3 seconds and clears the flags. Each
 * frame, Update turns the NPC toward the player while any talk flag is raised.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NPCFSM : FSMBase
{
    ButtonManager bManager;


    /// <summary>
    /// Seconds Idle waits before patrolling; TalkProcess raises it to 120 and OnTriggerExit sets it
    /// back to 3.
    /// </summary>
    public float restTime = 3f;

    public GameObject dialogButton;
    public Text talkTest;

    public float moveSpeed;
    public float turnSpeed;

    public Transform wayPoint;
    private Transform[] wayPoints;

    public Transform _player;

    public bool isColl;

    protected override void Awake()
    {
        base.Awake();

        _player = GameObject.FindGameObjectWithTag("Player").transform;
        // GetComponentsInChildren includes the wayPoint object itself, so a parent with 4 children
        // yields 5 targets and the parent can be chosen.
        wayPoints = wayPoint.GetComponentsInChildren<Transform>();
    }
    protected override void OnEnable()
    {
        _cc.enabled = true;
        base.OnEnable();
    }

    void Start()
    {
        bManager = GameObject.FindGameObjectWithTag("ButtonManager").GetComponent<ButtonManager>();
        dialogButton.SetActive(false);
    }
    void Update()
    {

        // Each NPC reads the ButtonManager found by tag, so a flag raised by one NPC's trigger
        // also turns any other NPC sharing that manager. Two raised flags rotate it twice in one
        // frame.
        if (bManager.isMicle)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isCharles)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isMelisa)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isTomas)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isJoseph)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isJohn)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isWilliam)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isElizabeth)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isPatricia)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
        if (bManager.isMerchant)
        {
            MoveUtill.RotateToDir(transform, _player, 400);
        }
    }

    protected override IEnumerator Idle()
    {
        float timer = 0f;//타이머 변수 초기화
        do
        {
            yield return null;
            if (_isNewState)
            {
                break;
            }
            // restTime is read every frame, so lowering it mid-wait takes effect at once: after a
            // 10 second talk, exit sets 3, timer 10 already exceeds it, and Patrol starts on the
            // next frame.
            timer += Time.deltaTime;

            if (timer > restTime)
            {
                SetState(CharacterMotion.Patrol);
                break;
            }
        } while (!_isNewState);
    }

    public IEnumerator Patrol()
    {
        // Integer Random.Range excludes the upper bound, so with 5 entries the index runs from 0
        // to 4.
        Transform _target = wayPoints[Random.Range(0, wayPoints.Length)];
        do
        {
            yield return null;
            if (_isNewState)
            {
                break;
            }

            // Leaves for Idle when MoveFrame returns zero or less or while the player is in the
            // trigger, so a walking NPC stops as soon as a talk starts.
            if (MoveUtill.MoveFrame(_cc, _target, moveSpeed, turnSpeed) <= 0 || isColl)
            {
                SetState(CharacterMotion.Idle);
                break;
            }


        } while (!_isNewState);
    }

    void OnTriggerEnter(Collider other)
    {
        // ID selects the flag; the string "Eelizabeth" is the one that raises isElizabeth. An ID
        // matching none of the ten names gets neither the dialog nor a flag.
        if (other.gameObject.tag == "Player" && ID == "William")
        {
            TalkProcess();
            bManager.isWilliam = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "Eelizabeth")
        {
            TalkProcess();
            bManager.isElizabeth = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "Melisa")
        {
            TalkProcess();
            bManager.isMelisa = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "Tomas")
        {
            TalkProcess();
            bManager.isTomas = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "John")
        {
            TalkProcess();
            bManager.isJohn = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "Patricia")
        {
            TalkProcess();
            bManager.isPatricia = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "Micle")
        {
            TalkProcess();
            bManager.isMicle = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "Joseph")
        {
            TalkProcess();
            bManager.isJoseph = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "Charles")
        {
            TalkProcess();
            bManager.isCharles = true;
            bManager.isCollider = true;
        }
        if (other.gameObject.tag == "Player" && ID == "Merchant")
        {
            TalkProcess();
            bManager.isMerchant = true;
            bManager.isCollider = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Clears every character and door flag on ButtonManager, including isJames and the door
        // flags other scripts set, whether or not this NPC raised one.
        if (other.gameObject.tag == "Player")
        {
            restTime = 3f;
            isColl = false;
            bManager.isWilliam = false;
            bManager.isElizabeth = false;
            bManager.isMelisa = false;
            bManager.isTomas = false;
            bManager.isCharles = false;
            bManager.isJames = false;
            bManager.isJohn = false;
            bManager.isPatricia = false;
            bManager.isMicle = false;
            bManager.isJoseph = false;
            bManager.isCard = false;
            bManager.isGem = false;
            bManager.isSlot = false;
            bManager.isField = false;
            bManager.isDungeon = false;
            bManager.isMerchant = false;
            bManager.isCollider = false;
            dialogButton.SetActive(false);
            talkTest.text = string.Empty;
        }
    }

    void TalkProcess() //대화가 시작하면
    {
        // The NPC waits through the talk. If the player stays past 120 seconds, Idle hands over to
        // Patrol, which sees isColl still set and returns to Idle on its first frame.
        restTime = 120f;
        isColl = true;
        dialogButton.SetActive(true);
        talkTest.text = MultiLanguage(117);
    }

    void LookatCharacter()
    {
        MoveUtill.RotateToDir(transform, _player, 0);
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
