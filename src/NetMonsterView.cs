/*
 * Drives the player HUD in the boss area. Update refreshes the health gauge, the health texts and
 * the skill cooldown gauge on every frame. Stamina and the remaining boom and bullet counts are
 * shown once at start through the public MonsterPlayerInfoView. When health first reaches zero, it
 * shows the die window, sets the player to the die state and leaves the Photon room after one
 * second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NetMonsterView : MonoBehaviour {


    private NetPlayerBase nBase;

    public Text[] uiText;
    public Image[] gauges;

    public GameObject dieWindow;
    public GameObject joystick;

    bool isDie;

	void Start () 
    {
        nBase = GameObject.FindGameObjectWithTag("Player").GetComponent<NetPlayerBase>();
        MonsterPlayerInfoView();
    }

    void Update()
    {
       
        gauges[0].fillAmount = (float)PlayerData.Instance.currentHealth / (float)PlayerData.Instance.currentMaxHealth;
        uiText[0].text = PlayerData.Instance.currentHealth.ToString();
        uiText[1].text = PlayerData.Instance.currentMaxHealth.ToString();

        // isDie makes sure the death sequence starts only once.
        if(PlayerData.Instance.currentHealth <= 0 && !isDie)
        {
            isDie = true;
            PlayerData.Instance.currentHealth = 0;
            StartCoroutine(DieProcess());
        }

        if(PlayerData.Instance.currentHealth <= 0)
        {
            uiText[0].text = "0";
        }

        // The gauge fills as the cooldown timer falls. A timer of 1 out of a cooldown of 4 gives
        // 0.75.
        gauges[2].fillAmount = 1 - (nBase._coolDownTimer / nBase._coolDown);
    }

    public void MonsterPlayerInfoView()
    {
        uiText[2].text = PlayerData.Instance.currentStamina.ToString();
        uiText[3].text = PlayerData.Instance.currentMaxStamina.ToString();

        uiText[4].text = nBase.netData.netCurrentBoomEx.ToString();
        // Counts at or below zero are shown as 0.
        if(nBase.netData.netCurrentBoomEx <= 0)
        {
            uiText[4].text = "0";
        }

        uiText[5].text = nBase.netData.netCurrentBulletEx.ToString();

        if (nBase.netData.netCurrentBulletEx <= 0)
        {
            uiText[5].text = "0";
        }
    }

    IEnumerator DieProcess()
    {
        dieWindow.SetActive(true);
        nBase.aniState = AniState.Die;
        nBase._comboCounter = -1;
        yield return new WaitForSeconds(1.0f);
        // The one-second wait keeps the die window visible before the room is left.
        PhotonNetwork.LeaveRoom();
    }
}
