/*
 * Runs a stat-upgrade screen where the player spends one upgrade kit to raise one of ten stats by
 * a randomly rolled amount. Each button handler first checks that no popup and no item bar is
 * active. It then asks LimitLevelProcess or StaminaUpProcess to spend a kit, rolls the increments
 * in StatusCalc, writes the new level and bonus into PlayerData, and schedules StatusResultWindow
 * one second later. isCaution and isResult are shared between the handlers, the coroutines and the
 * delayed window: isCaution blocks input while any popup shows, and isResult carries the kit
 * check's outcome back to the caller. All visible text comes from DataManager's language table
 * through MultiLanguage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StateUp : MonoBehaviour {

	public GuideWindowProcess Gprocess;
	public Text statusTitle;
	public Text statusName;
	public Text statusNum;
	public GameObject[] starImages;
	public GameObject[] starBgImages;
	public GameObject statusResultWindow;
	public GameObject fulllevelWindow;
	public Text fulllevelwindowText;
	public GameObject cautionWindow;
	/// <summary>
	/// Tier rolled by StatusCalc, from 1 to 3. StatusResultWindow reads it later to decide how many
	/// stars to fill.
	/// </summary>
	public int ranNum;
	/// <summary>
	/// Increments from the last roll live here and in the fields below. Each button applies only
	/// the one that matches its stat.
	/// </summary>
	public int tmpHealth;
	int tmpStamina;
	int tmpAttack;
	int tmpDefence;
	int tmpSpeed;
	int tmpHill;
	int tmpBoomAttack;
	int tmpMaxboom;
	int tmpMaxbullet;
	int tmpCombo;
	/// <summary>
	/// While true, every upgrade button returns without doing anything. Popups set it when they
	/// open, and it is cleared when they close or when the screen is re-enabled.
	/// </summary>
	public bool isCaution = false;
	/// <summary>
	/// Set by the kit-spending helpers, then read and reset by the calling button within the same
	/// call.
	/// </summary>
	public bool isResult = false;
	/// <summary>
	/// Set by the handlers whose stat gains 1 in every tier (defence, speed, heal kit, combo), so
	/// the result window shows a single star instead of a tier rating. StatusResultWindow clears
	/// it.
	/// </summary>
	public bool isOne = false;
	/// <summary>
	/// When true, StatusCalc skips the random roll and always uses the top tier.
	/// </summary>
	public bool isAllStateUp = false;
	public Text[] uiText; 
	
	/// <summary>
	/// A stat exactly at this level that is not below the player level shows the limit popup
	/// instead of the full-level popup. The kit tier bounds in LimitLevelProcess are written as
	/// fixed numbers and do not read this field.
	/// </summary>
	public int limitLevel = 45;
	
	/// <summary>
	/// Labels are filled once here, so a language switch at runtime needs another call to
	/// LanguageChange.
	/// </summary>
	void Start() {
		LanguageChange();
	}

	/// <summary>
	/// Reopening the screen hides leftover popups and clears isCaution so the buttons respond
	/// again.
	/// </summary>
	void OnEnable() {
		
		statusResultWindow.SetActive(false);
		fulllevelWindow.SetActive(false);
		cautionWindow.SetActive(false);
		isCaution = false;
	}
	
	void OnDisable() {
	}
	
	/// <summary>
	/// An upgrade is allowed only while the stat's level is below the player level. Example: player
	/// level 12 and health level 11 spends a rare kit. A roll of 2 then adds 4 health and raises
	/// the level to 12, so the next press reaches the full-level popup.
	/// </summary>
	public void HealthUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.healthLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.healthLevel);
				if (isResult) {
					StatusCalc();
					// Invoke finds the method by its name string, so the string must match
					// StatusResultWindow exactly. The popup text and PlayerData are updated right
					// away, before the popup appears.
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(121/*체력*/);
					statusName.text = MultiLanguage(37/*체력*/);
					statusNum.text = "+ " + tmpHealth.ToString();
					// The level is raised only after LimitLevelProcess has read it, so the kit
					// tier follows the level before this upgrade.
					PlayerData.Instance.healthLevel++;
					PlayerData.Instance.upHealth += tmpHealth;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.healthLevel == limitLevel)
			{
				// Reached only when the stat is not below the player level and also equals
				// limitLevel.
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}
	
	/// <summary>
	/// Unlike the other stats, stamina has no cap against the player level or limitLevel and always
	/// spends a normal kit. staminaLevel is increased but never checked here.
	/// </summary>
	public void StaminaUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			StaminaUpProcess();
			if (isResult) {
				StatusCalc();
				Invoke("StatusResultWindow", 1f);
				statusTitle.text = MultiLanguage(122/*스태미나*/);
				statusName.text = MultiLanguage(38/*스태미나*/);
				statusNum.text = "+ " + tmpStamina.ToString();
				PlayerData.Instance.staminaLevel++;
				PlayerData.Instance.upStamina += tmpStamina;
				isResult = false;
				Gprocess.GuideQuestCheck(4);
			}
		}
	}
	
	public void AttackUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.attackLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.attackLevel);
				if (isResult) {
					StatusCalc();
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(123/*공격력*/);
					statusName.text = MultiLanguage(39/*공격력*/);
					statusNum.text = "+ " + tmpAttack.ToString();
					PlayerData.Instance.attackLevel++;
					PlayerData.Instance.upAttack += tmpAttack;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.attackLevel == limitLevel)
			{
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}
	
	public void DefenceUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.defenceLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.defenceLevel);
				if (isResult) {
					// Defence gains 1 in every tier, so isOne is set before the roll to make the
					// popup show one star.
					isOne = true;
					StatusCalc();
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(124/*방어력*/);
					statusName.text = MultiLanguage(40/*방어력*/);
					statusNum.text = "+ " + tmpDefence.ToString();
					PlayerData.Instance.defenceLevel++;
					PlayerData.Instance.upDefence += tmpDefence;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.defenceLevel == limitLevel)
			{
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}
	
	public void SpeedUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.speedLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.speedLevel);
				if (isResult) {
					isOne = true;
					StatusCalc();
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(125/*이동속도*/);
					statusName.text = MultiLanguage(41/*이동속도*/);
					statusNum.text = "+ " + tmpSpeed.ToString();
					PlayerData.Instance.speedLevel++;
					PlayerData.Instance.upSpeed += tmpSpeed;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.speedLevel == limitLevel)
			{
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}
	
	public void HillKitUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.hillkitLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.hillkitLevel);
				if (isResult) {
					isOne = true;
					StatusCalc();
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(126/*회복효율*/);
					statusName.text = MultiLanguage(92/*회효*/);
					statusNum.text = "+ " + tmpHill.ToString();
					PlayerData.Instance.hillkitLevel++;
					PlayerData.Instance.upHillKit += tmpHill;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.hillkitLevel == limitLevel)
			{
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}
	
	public void BoomAttackUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.boomattackLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.boomattackLevel);
				if (isResult) {
					StatusCalc();
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(127/*폭탄 공격력*/);
					statusName.text = MultiLanguage(87/*폭공*/);
					statusNum.text = "+ " + tmpBoomAttack.ToString();
					PlayerData.Instance.boomattackLevel++;
					PlayerData.Instance.upBoomAttack += tmpBoomAttack;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.boomattackLevel == limitLevel)
			{
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}
	
	public void MaxBulletUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.maxbulletLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.maxbulletLevel);
				if (isResult) {
					StatusCalc();
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(128/*한탄창 총알 수*/);
					statusName.text = MultiLanguage(94/*총알(클립)*/);
					statusNum.text = "+ " + tmpMaxbullet.ToString();
					PlayerData.Instance.maxbulletLevel++;
					PlayerData.Instance.upMaxBullet += tmpMaxbullet;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.maxbulletLevel == limitLevel)
			{
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}
	
	public void MaxBoomUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.maxboomLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.maxboomLevel);
				if (isResult) {
					StatusCalc();
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(129/*유탄 수량*/);
					statusName.text = MultiLanguage(93/*유탄*/);
					statusNum.text = "+ " + tmpMaxboom.ToString();
					PlayerData.Instance.maxboomLevel++;
					PlayerData.Instance.upMaxBoom += tmpMaxboom;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.maxboomLevel == limitLevel)
			{
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}

	public void ComboUpButton() {
		if (!isCaution && !ItemBar.Instance.isPlayBar) {
			if (PlayerData.Instance.comboLevel < PlayerData.Instance.playerLevel) {
				LimitLevelProcess(PlayerData.Instance.comboLevel);
				if (isResult) {
					isOne = true;
					StatusCalc();
					Invoke("StatusResultWindow", 1f);
					statusTitle.text = MultiLanguage(130/*콤보 딜레이*/);
					statusName.text = MultiLanguage(89/*딜레이*/);
					statusNum.text = "+ " + tmpCombo.ToString();
					PlayerData.Instance.comboLevel++;
					PlayerData.Instance.upCombo += tmpCombo;
					isResult = false;
					Gprocess.GuideQuestCheck(4);
				}
			}
			else if (PlayerData.Instance.comboLevel == limitLevel)
			{
				StartCoroutine(LimitLevelView());
			}
			else {
				StartCoroutine(FullLevelView());
			}
		}
	}

	/// <summary>
	/// Closing the result popup is what re-enables the buttons, because StatusResultWindow left
	/// isCaution true. Every star and background is hidden so the next popup starts blank.
	/// </summary>
	public void ResultWindowClose() {
		isCaution = false;
		starImages[0].SetActive(false);
		starImages[1].SetActive(false);
		starImages[2].SetActive(false);
		starBgImages[0].SetActive(false);
		starBgImages[1].SetActive(false);
		starBgImages[2].SetActive(false);
		statusResultWindow.SetActive(false);
	}
	
	/// <summary>
	/// Runs one second after a successful upgrade. Example: ranNum 2 with isOne false shows all
	/// three backgrounds and fills the first two stars. With isOne true, only the middle background
	/// and star show, whatever ranNum is.
	/// </summary>
	void StatusResultWindow() {
		isCaution = true;
		statusResultWindow.SetActive(true);
		
		if (isOne) {
			starBgImages[0].SetActive(false);
			starBgImages[1].SetActive(true);
			starBgImages[2].SetActive(false);
			starImages[0].SetActive(false);
			starImages[1].SetActive(true);
			starImages[2].SetActive(false);
			isOne = false;
		} else {
			if (ranNum == 1) {
				starBgImages[0].SetActive(true);
				starBgImages[1].SetActive(true);
				starBgImages[2].SetActive(true);
				starImages[0].SetActive(true);
				starImages[1].SetActive(false);
				starImages[2].SetActive(false);
				isOne = false;
			}
			if (ranNum == 2) {
				starBgImages[0].SetActive(true);
				starBgImages[1].SetActive(true);
				starBgImages[2].SetActive(true);
				starImages[0].SetActive(true);
				starImages[1].SetActive(true);
				starImages[2].SetActive(false);
				isOne = false;
			}
			if (ranNum == 3) {
				starBgImages[0].SetActive(true);
				starBgImages[1].SetActive(true);
				starBgImages[2].SetActive(true);
				starImages[0].SetActive(true);
				starImages[1].SetActive(true);
				starImages[2].SetActive(true);
				isOne = false;
			}
		}
		
		
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so ranNum is 1, 2 or 3. Example tier
	/// 2: health +4, stamina +7, attack +2, bomb attack +2, max boom +2, max bullet +4. Defence,
	/// speed, heal and combo get 1 in every tier.
	/// </summary>
	void StatusCalc() {
		if (!isAllStateUp) {
			ranNum = Random.Range(1, 4);
			if (ranNum == 1) {
				tmpHealth = 3;
				tmpStamina = 5;
				tmpAttack = 1;
				tmpDefence = 1;
				tmpSpeed = 1;
				tmpHill = 1;
				tmpBoomAttack = 1;
				tmpMaxboom = 1;
				tmpMaxbullet = 3;
				tmpCombo = 1;
			}
			if (ranNum == 2) {
				tmpHealth = 4;
				tmpStamina = 7;
				tmpAttack = 2;
				tmpDefence = 1;
				tmpSpeed = 1;
				tmpHill = 1;
				tmpBoomAttack = 2;
				tmpMaxboom = 2;
				tmpMaxbullet = 4;
				tmpCombo = 1;
				
			}
			if (ranNum == 3) {
				tmpHealth = 5;
				tmpStamina = 10;
				tmpAttack = 3;
				tmpDefence = 1;
				tmpSpeed = 1;
				tmpHill = 1;
				tmpBoomAttack = 3;
				tmpMaxboom = 3;
				tmpMaxbullet = 5;
				tmpCombo = 1;
			}
		} else if (isAllStateUp) {
			// With isAllStateUp the roll is skipped and tier 3 is forced, giving the largest
			// increments.
			ranNum = 3;
			if (ranNum == 3) {
				tmpHealth = 5;
				tmpStamina = 10;
				tmpAttack = 3;
				tmpDefence = 1;
				tmpSpeed = 1;
				tmpHill = 1;
				tmpBoomAttack = 3;
				tmpMaxboom = 3;
				tmpMaxbullet = 5;
				tmpCombo = 1;
			}
		}
	}
	
	/// <summary>
	/// Shown for half a second when no suitable kit is available. isCaution blocks the buttons for
	/// that half second.
	/// </summary>
	IEnumerator CautionView() {
		isCaution = true;
		cautionWindow.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		isCaution = false;
		cautionWindow.SetActive(false);
	}
	
	/// <summary>
	/// Shares fulllevelWindow and its text with LimitLevelView and differs only in the message.
	/// Overlapping runs can hide the window early, because each run hides it after its own delay.
	/// </summary>
	IEnumerator FullLevelView() {
		isCaution = true;
		fulllevelwindowText.text = MultiLanguage(545/*업글*/);
		fulllevelWindow.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		isCaution = false;
		fulllevelWindow.SetActive(false);
	}
	
	/// <summary>
	/// Shown when the stat has reached limitLevel. Same half-second popup as FullLevelView.
	/// </summary>
	IEnumerator LimitLevelView() {
		isCaution = true;
		fulllevelwindowText.text = MultiLanguage(546/*제한*/);
		fulllevelWindow.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		isCaution = false;
		fulllevelWindow.SetActive(false);
	}
	
	/// <summary>
	/// Picks the kit tier by the stat's current level: 0-10 normal, 11-20 rare, 21-30 epic, 31-45
	/// regend. A level above 45 or a missing kit falls to the caution window. On success it spends
	/// one kit, sets isResult for the caller and sets ItemBar.isPlayBar, which blocks every upgrade
	/// button until the item bar finishes and clears it.
	/// </summary>
	void LimitLevelProcess(int statusLevel) {
		// Setting isPlayBar here makes the guard at the top of every button fail until ItemBar
		// clears it.
		if (statusLevel <= 10 && PlayerData.Instance.normalKit >= 1) {
			ItemBar.Instance.isPlayBar = true;
			PlayerData.Instance.normalKit--;
			isResult = true;
		}
		else if (statusLevel > 10 && statusLevel <= 20 && PlayerData.Instance.rareKit >= 1) {
			ItemBar.Instance.isPlayBar = true;
			PlayerData.Instance.rareKit--;
			isResult = true;
		}
		else if (statusLevel > 20 && statusLevel <= 30 && PlayerData.Instance.epicKit >= 1) {
			ItemBar.Instance.isPlayBar = true;
			PlayerData.Instance.epicKit--;
			isResult = true;
		}
		else if (statusLevel > 30 && statusLevel <= 45 && PlayerData.Instance.regendKit >= 1) {
			ItemBar.Instance.isPlayBar = true;
			PlayerData.Instance.regendKit--;
			isResult = true;
		}
		else {
			StartCoroutine(CautionView());
		}
	}
	
	/// <summary>
	/// Stamina uses only normal kits, whatever its current level. Success sets isPlayBar and
	/// isResult just as LimitLevelProcess does.
	/// </summary>
	void StaminaUpProcess() {
		if (PlayerData.Instance.normalKit >= 1) {
			ItemBar.Instance.isPlayBar = true;
			PlayerData.Instance.normalKit--;
			isResult = true;
		}
		else {
			StartCoroutine(CautionView());
		}
	}
	

	//LanguageChange
	public void LanguageChange()
	{
		// uiText must hold at least 27 entries. Indices 0 to 6 are headers and the hint, 7 to 16
		// are short stat names, and 17 to 26 are the long titles also used by the result popup.
		uiText[0].text = MultiLanguage(120/*상태*/);
		uiText[1].text = MultiLanguage(133/*체력*/); 
		uiText[2].text = MultiLanguage(134/*스태미나*/); 
		uiText[3].text = MultiLanguage(135/*방어력*/); 
		uiText[4].text = MultiLanguage(136/*이동 속도*/); 
		uiText[5].text = MultiLanguage(120/*상태*/);
		uiText[6].text = MultiLanguage(204/*상태창 업 힌트*/);

		uiText[7].text = MultiLanguage(37/*체력*/);
		uiText[8].text = MultiLanguage(38/*스태미나*/);
		uiText[9].text = MultiLanguage(39/*공격력*/);
		uiText[10].text = MultiLanguage(40/*방어력*/);
		uiText[11].text = MultiLanguage(41/*이동속도*/);
		uiText[12].text = MultiLanguage(92/*회효*/);
		uiText[13].text = MultiLanguage(87/*폭공*/);
		uiText[14].text = MultiLanguage(94/*총알(클립)*/);
		uiText[15].text = MultiLanguage(93/*유탄*/);
		uiText[16].text = MultiLanguage(89/*딜레이*/);

		uiText[17].text = MultiLanguage(121/*체력*/);
		uiText[18].text = MultiLanguage(122/*스태미나*/); 
		uiText[19].text = MultiLanguage(123/*공격력*/); 
		uiText[20].text = MultiLanguage(124/*방어력*/); 
		uiText[21].text = MultiLanguage(125/*이동속도*/);
		uiText[22].text = MultiLanguage(126/*회복효율*/);
		uiText[23].text = MultiLanguage(127/*폭탄 공격력*/);
		uiText[24].text = MultiLanguage(128/*한탄창 총알 수*/);
		uiText[25].text = MultiLanguage(129/*유탄 수량*/);
		uiText[26].text = MultiLanguage(130/*콤보 딜레이*/);
		
	}

	/// <summary>
	/// The Korean and Japanese system languages pick their own columns, and any other language
	/// falls back to English. num indexes LanguageData directly, so it must be a valid index in
	/// that table.
	/// </summary>
	public string MultiLanguage(int num) {
		string tmpString = string.Empty;
		if (Application.systemLanguage == SystemLanguage.Korean) {
			tmpString = DataManager.Instance.eData.LanguageData[num].korLanguage;
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			tmpString = DataManager.Instance.eData.LanguageData[num].jarLanguage;
		} else {
			tmpString = DataManager.Instance.eData.LanguageData[num].engLanguage;
		}
		return tmpString;
	}
}
