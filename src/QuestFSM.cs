/*
 * Controls a quest character that wanders or escorts along waypoints and runs quest dialogs
 * through the QuestAdjudge on the Canvas. Entering its trigger freezes it in Idle, locks the
 * player into dialog and fills the question or answer text; leaving hides the window. In searcher
 * mode, Update sets the state itself each frame and pushes the character while the player is in
 * range. It ends the search with the final text once the player's quest count reaches the level's
 * target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class QuestFSM : FSMBase
{
    public float restTime = 3f;

    public int answerNumber;
    public int questitonNumber;
    public int finalmentNumber;
    public string answerText;
    public string questionText;
    public string finalMentText;

    public GameObject questMark;

    public float moveSpeed;
    public float turnSpeed;

    public Transform wayPoint;
    /// <summary>
    /// Index of the next escort waypoint; Patrol advances it before use.
    /// </summary>
    public int waypointNum;
    private Transform[] wayPoints;

    public bool isDialog;
    public bool isQuestion; //질문창
    public bool isAnswer; //최종 적인 답
    public bool isSearchaer;//문제아 찾기 타입이냐
    public bool isSearch; //찾는 애냐
    public bool isProtect;//지키는 애냐
    public bool isCarry; //운반하는 애냐
    public bool isEscort;//호탈이냐 
    public bool isStand; //고정이냐
    public bool isControllerOff;

    private QuestAdjudge qAdjudge;
    private PlayerBase pBase;
    private float distance;

    protected override void Awake()
    {
        base.Awake();

        wayPoints = wayPoint.GetComponentsInChildren<Transform>();
    }
    protected override void OnEnable()
    {
        // With isControllerOff set, neither the controller nor the base enable logic runs.
        if (!isControllerOff)
        {
            _cc.enabled = true;
            base.OnEnable();
        }

    }

    void Start()
    {
        qAdjudge = GameObject.FindGameObjectWithTag("Canvas").GetComponent<QuestAdjudge>();
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
    }

    void Update()
    {
        if (isDialog)
        {
            MoveUtill.RotateToDir(transform, pBase.transform, 400);
        }

        if (isSearchaer)
        {
            // Every frame this stops all coroutines and requests Idle first, so in searcher mode
            // this branch rather than the Idle timer picks the state.
            StopAllCoroutines();
            SetState(CharacterMotion.Idle);
            questMark.SetActive(false);
            transform.GetComponent<SphereCollider>().enabled = false;
            distance = Vector3.Distance(pBase.transform.position, transform.position);
            // Between 4 and 20 units from the player, the character is pushed forward, toward the
            // player it turns to; nearer or farther than that it stands still.
            if (distance < 4 || distance > 20)
            {
                SetState(CharacterMotion.Idle);
            }
            else
            {
                SetState(CharacterMotion.Patrol);
                MKnockBack(4.5f);
            }

            // For example, questCount 5 against a level target of 5 calls FinishSearch, and it
            // calls it again each frame while the two stay equal.
            if (PlayerData.Instance.questCount == DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
            {
                FinishSearch();
            }
        }
        // An escort marked isStand is pinned to Idle every frame.
        if(isStand && isEscort)
        {
            SetState(CharacterMotion.Idle);
        }


        if (pBase._isDie)
        {
            SetState(CharacterMotion.Idle);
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
        // The increment runs on every Patrol entry, escort or not, and wraps at 9: 8 becomes 9 and
        // resets to 0. Escorts therefore use indexes 0 to 8, and wayPoints, counting the parent,
        // needs at least nine entries. Starting from 0, the first Patrol targets index 1.
        waypointNum++;

        if (waypointNum == 9)
        {
            waypointNum = 0;
        }

        if (!isEscort)
        {
            // Non-escorts pick any entry at random, the wayPoint parent included.
            Transform _target = wayPoints[Random.Range(0, wayPoints.Length)];
            do
            {
                yield return null;
                if (_isNewState)
                {
                    break;
                }

                // isDialog also ends the walk, so a talk started mid-walk holds the character in
                // Idle.
                if (MoveUtill.MoveFrame(_cc, _target, moveSpeed, turnSpeed) <= 0 || isDialog)
                {
                    SetState(CharacterMotion.Idle);
                    break;
                }


            } while (!_isNewState);
        }      
        if(isEscort)
        {
            Transform _target = wayPoints[waypointNum];
            do
            {
                yield return null;
                if (_isNewState)
                {
                    break;
                }

                if (MoveUtill.MoveFrame(_cc, _target, moveSpeed, turnSpeed) <= 0 || isDialog)
                {
                    SetState(CharacterMotion.Idle);
                    break;
                }


            } while (!_isNewState);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DialogStart();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DialogFinish();
        }
    }
    private void MKnockBack(float speed)
    {
        float gravity = 20;

        Vector3 moveDirection = Vector3.zero;
        moveDirection = new Vector3(0, 0, 1); //forward

        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= speed;
        // At 60 fps, Time.deltaTime is about 0.0167, giving a forward step of about 0.075 units
        // and a downward step of about 0.0056 per frame.
        moveDirection.y -= gravity * Time.deltaTime;
        _cc.Move(moveDirection * Time.deltaTime);
    }

    public void DialogStart()
    {
        SetState(CharacterMotion.Idle);
        isDialog = true;
        qAdjudge.joystick.SetActive(false);
        pBase._isDialog = true;
        pBase._ani.Play("Idle");
        qAdjudge.dialogWindow.SetActive(true);
        // Keeps Idle from timing out into Patrol during a talk of up to two minutes.
        restTime = 120f;

        // Both flags may be set; each fills its own text before DialogWindowView runs and then
        // shows its own button.
        if (isAnswer)
        {
            answerText = MultiLanguage(answerNumber);
            qAdjudge.DialogWindowView();
            qAdjudge.answerButton.SetActive(true);
        }

        if (isQuestion)
        {
            questionText = MultiLanguage(questitonNumber);
            qAdjudge.DialogWindowView();
            qAdjudge.questionButton.SetActive(true);
        }
    }

    public void DialogFinish()
    {
        qAdjudge.answerButton.SetActive(false);
        qAdjudge.questionButton.SetActive(false);
        qAdjudge.dialogWindow.SetActive(false);
        isDialog = false;
        // The rest goes back from the dialog's 120 seconds to 3.
        restTime = 3f;
    }

    void FinishSearch()
    {
        isQuestion = false;
        // Switches the character to answer mode. The final line is written straight into
        // questDialog rather than into answerText.
        isAnswer = true;
        qAdjudge.dialogWindow.SetActive(true);
        qAdjudge.answerButton.SetActive(true);
        qAdjudge.questDialog.text = MultiLanguage(finalmentNumber);
        pBase._isDialog = true;
        pBase._ani.Play("Idle");
        qAdjudge.joystick.SetActive(false);
        isDialog = true;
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
