/*
 * Keeps one networked player's combat stats, HUD and match result in step across clients with
 * Photon RPCs. Awake finds scene UI objects by name. Start has the owning client send every stat
 * to all copies as buffered RPCs and fill in both its own HUD and the opponents' "other" HUD.
 * Attack methods spend boom and bullet charges, roll damage from the synced stats and pass it to
 * nearby players' ApplyDamage or to monsters' NetBossProcess. ApplyDamage changes health only on
 * the client that owns the hit player, then sends the result to the others. Update watches the
 * owner's health to start death, the result window and leaving the room.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class NetPlayerData : Photon.MonoBehaviour
{
	/// <summary>
	/// The "my" widgets show the local owner's values and the "other" widgets show a remote
	/// player's values received by RPC. All are found by name in Awake, so each named object must
	/// exist in the scene, or the GetComponent call on a null result throws.
	/// </summary>
	private Text myhealthText, otherhealthText, myNameText, otherNameText, myBoombText, otherBoombText, myBulletText, otherBulletText, myLevelText, otherLevelText;
	private Image myHealthGauge, otherHealthGauge, myDashGauge, otherDashGauge;
	/// <summary>
	/// This field and the next three are public, but Awake overwrites them with scene objects found
	/// by name, so values set in the Inspector are replaced.
	/// </summary>
	public Transform spawnPos01;
	public GameObject exitButton, resultWindow;
	public CanvasGroup Cgroup;
	/// <summary>
	/// nBase is the NetPlayerBase on the same GameObject. It supplies the animation, effect
	/// objects, state flags, cooldowns and attack ranges read throughout this class.
	/// </summary>
	private NetPlayerBase nBase;
	/// <summary>
	/// nview is assigned only when an object named "State_Root" exists, and every use below repeats
	/// that lookup before calling it.
	/// </summary>
	private NetMonsterView nview;
	/// <summary>
	/// ApplyDamageBullet uses this as an index into bulletHitFx. Only the values 0 to 3 spawn an
	/// effect; any other value spawns none.
	/// </summary>
	public int bulletTypeNum;
	public Transform bulletTargetPos;
	public GameObject[] bulletHitFx;
	/// <summary>
	/// Set once the match result has been written to PlayerPrefs, so each object writes the win or
	/// loss record at most once.
	/// </summary>
	public bool istemp;
	/// <summary>
	/// Set once a result sound has played, so ResultWindowOpen and WinResultProcess play no more
	/// than one clip between them on this object.
	/// </summary>
	public bool isSound;

	#region Net RPC
	/// <summary>
	/// Prefab for floating combat text. InitCBT clones it under the player's "NetHudCanvas" child.
	/// </summary>
	public GameObject cbtPrefab;
	public Transform weaponPos;
	public Transform cannonPos;

	
	/// <summary>
	/// Values on the owning client before Start are the source of truth. Start sends each one
	/// through its Add* RPC with AllBuffered, so every copy, including those created for players
	/// who join later, ends up holding the same values.
	/// </summary>
	public string netPlayerNane;
	public string netWeaponName;
	public string netCannonName;
	/// <summary>
	/// Filled from photonView.ownerId by AddownerId. Area attacks skip players whose ownerId
	/// matches this one, and projectiles receive it so they can tell who fired them.
	/// </summary>
	public int ownerId;

	public int netCurrentLevel;

	public int netCurrentHealth;
	public int netCurrentMaxHealth;

	public int netCurrentBoomEx;
	public int netCurrentBulletEx;

	public int netBaseCritical;
	public int netBaseSkill;
	public int netTotalHealth;
	public int netTotalAttack;

	public int netPOptionMinAttack;
	public float netPcurrentSpeed;
	public int netPcurrentCombo;
	public float netPlongAttackSpeed;
	public int netPcurrentDefence;
	public int netPoptionCritical;
	public int netPcurrentIsSkill;
	public int netPOptionLongMinAttack;
	public int netPOptionLongMaxAttack;
	public int netPOptionLongSkillNum;
	public int netPoptionAttack;
	public int netPOptionMaxAttack;
	/// <summary>
	/// AddBoomEx and AddBulletEx overwrite these fields with every value they receive, not only the
	/// starting one. For example, starting with 5 booms and spending 2 sends AddBoomEx(3), so
	/// tempMaxBoomEx becomes 3. OnPhotonPlayerConnected restores the counts from these fields.
	/// </summary>
	public int tempMaxBulletEx, tempMaxBoomEx;
	#endregion

	/// <summary>
	/// Runs before Start, so every UI reference is ready before Start writes the HUD text.
	/// </summary>
	private void Awake()
	{
		// The check finds the object by name, but the component is then read from the object found
		// by tag, so the root needs both that name and that tag.
		if (GameObject.Find("State_Root") != null)
		{
			nview = GameObject.FindGameObjectWithTag("State_Root").GetComponent<NetMonsterView>();
		}

		nBase = GetComponent<NetPlayerBase>();
		spawnPos01 = GameObject.Find("SpanPoint01").transform;
		exitButton = GameObject.Find("Exit_Button");
		resultWindow = GameObject.Find("Result_Window");
		Cgroup = GameObject.Find("StateWindow_Root").GetComponent<CanvasGroup>();
	
		myhealthText = GameObject.Find("Link_MyHealthText").GetComponent<Text>();
		otherhealthText = GameObject.Find("Link_OtherHealthText").GetComponent<Text>();
		
		myNameText = GameObject.Find("Link_MyName").GetComponent<Text>();
		otherNameText = GameObject.Find("Link_OtherName").GetComponent<Text>();
		
		
		myBoombText = GameObject.Find("Link_MyBoombEx").GetComponent<Text>();
		otherBoombText = GameObject.Find("Link_OtherBoombEx").GetComponent<Text>();
		
		myBulletText = GameObject.Find("Link_MyBulletEx").GetComponent<Text>();
		otherBulletText = GameObject.Find("Link_OtherBulletEx").GetComponent<Text>();
		
		myLevelText = GameObject.Find("Link_MyLevelText").GetComponent<Text>();
		otherLevelText = GameObject.Find("Link_OtherLevelText").GetComponent<Text>();
		
		myHealthGauge = GameObject.Find("Health_MyGuage").GetComponent<Image>();
		otherHealthGauge = GameObject.Find("Health_OtherGuage").GetComponent<Image>();

		myDashGauge = GameObject.Find("Dash_MyGauge").GetComponent<Image>();
		otherDashGauge = GameObject.Find("Dash_OtherGauge").GetComponent<Image>();

	}
	private void Start()
	{
		// Only the owning client sends; the other copies of this player receive everything through
		// the buffered RPCs below.
		if (photonView.isMine)
		{

			// AllBuffered also runs on this client and is stored in the room, so players who join
			// later receive the same calls. AddMaxHealth is sent before HealthInit so that
			// HealthInit works on the received maximum.
			photonView.RPC("AddPlayerName", PhotonTargets.AllBuffered, netPlayerNane);
			photonView.RPC("AddWeaponName", PhotonTargets.AllBuffered, netWeaponName);
			photonView.RPC("AddCannonName", PhotonTargets.AllBuffered, netCannonName);
			photonView.RPC("AddownerId", PhotonTargets.AllBuffered, photonView.ownerId);
			photonView.RPC("AddLevel", PhotonTargets.AllBuffered, netCurrentLevel);
			photonView.RPC("AddHealth", PhotonTargets.AllBuffered, netCurrentHealth);
			photonView.RPC("AddMaxHealth", PhotonTargets.AllBuffered, netCurrentMaxHealth);
			photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
			photonView.RPC("AddBulletEx", PhotonTargets.AllBuffered, netCurrentBulletEx);

			photonView.RPC("AddCritical", PhotonTargets.AllBuffered, netBaseCritical);
			photonView.RPC("AddSkill", PhotonTargets.AllBuffered, netBaseSkill);
			photonView.RPC("AddTotalHealth", PhotonTargets.AllBuffered, netTotalHealth);
			photonView.RPC("AddTotalAttack", PhotonTargets.AllBuffered, netTotalAttack);
			photonView.RPC("AddMinAttack", PhotonTargets.AllBuffered, netPOptionMinAttack);
			photonView.RPC("AddCurrentSpeed", PhotonTargets.AllBuffered, netPcurrentSpeed);
			photonView.RPC("AddCurrentCombo", PhotonTargets.AllBuffered, netPcurrentCombo);
			photonView.RPC("AddLongAttackSpeed", PhotonTargets.AllBuffered, netPlongAttackSpeed);
			photonView.RPC("AddCurrentDefence", PhotonTargets.AllBuffered, netPcurrentDefence);
			photonView.RPC("AddOptionCritical", PhotonTargets.AllBuffered, netPoptionCritical);
			photonView.RPC("AddCurrentIsSkill", PhotonTargets.AllBuffered, netPcurrentIsSkill);
			photonView.RPC("AddOptionLongMinAttack", PhotonTargets.AllBuffered, netPOptionLongMinAttack);
			photonView.RPC("AddOptionLongMaxAttack", PhotonTargets.AllBuffered, netPOptionLongMaxAttack);
			photonView.RPC("AddOptionLongSkillNum", PhotonTargets.AllBuffered, netPOptionLongSkillNum);
			photonView.RPC("AddOptionAttack", PhotonTargets.AllBuffered, netPoptionAttack);
			photonView.RPC("AddOptionMaxAttack", PhotonTargets.AllBuffered, netPOptionMaxAttack);
			// WeaponLink and CannonLink spawn the equipment models on every copy, including the
			// owner's.
			photonView.RPC("WeaponLink", PhotonTargets.AllBuffered, netWeaponName);
			photonView.RPC("CannonLink", PhotonTargets.AllBuffered, netCannonName);
			// With a factor of 1, HealthInit leaves the maximum unchanged and fills current health
			// to it on every copy.
			photonView.RPC("HealthInit", PhotonTargets.AllBuffered, 1);

			

			// The owner's HUD is written directly because the Other* RPCs below go only to other
			// clients.
			myNameText.text = netPlayerNane;
			myhealthText.text = netCurrentHealth.ToString() + " / " + netCurrentMaxHealth.ToString();
			myBoombText.text = "x" + netCurrentBoomEx.ToString();
			myBulletText.text = "x" + netCurrentBulletEx.ToString();
			myLevelText.text = "Lv" + netCurrentLevel.ToString();

			// These RPCs are not buffered, so a player who joins later gets these HUD values only
			// from OnPhotonPlayerConnected.
			photonView.RPC("OtherName", PhotonTargets.Others, netPlayerNane);
			photonView.RPC("OtherHealth", PhotonTargets.Others, netCurrentHealth);
			photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);
			photonView.RPC("SendBulletEx", PhotonTargets.Others, netCurrentBulletEx);
			photonView.RPC("SendLevel", PhotonTargets.Others, netCurrentLevel);


		}

		

		// Runs on every copy, owner or not, so the result window starts hidden.
		resultWindow.GetComponent<CanvasGroup>().alpha = 0;
	}
	private void Update()
	{
		// The _isDie flag makes this block run once. Health is clamped to 0 because a hit can push
		// it below zero.
		if (photonView.isMine && netCurrentHealth <= 0 && !nBase._isDie)
		{
			netCurrentHealth = 0;
			nBase._isDie = true;
			nBase._dashFx.SetActive(false);
			nBase._dieFx.SetActive(true);
			nBase._bigBoomb.SetActive(false);
			nBase.aniState = AniState.Die;
			StartCoroutine(ResultWindowOpen());
		}
		// These clamps run on every copy, so a count never shows below zero after charges are
		// spent.
		if (netCurrentBulletEx <= 0)
		{
			netCurrentBulletEx = 0;
		}
		if (netCurrentBoomEx <= 0)
		{
			netCurrentBoomEx = 0;
		}
	}
	/// <summary>
	/// Runs on the owner whose player died. It shows the result with label entry 21, tells the
	/// other clients through WinResultProcess, waits three seconds, records the result and leaves
	/// the room.
	/// </summary>
	private IEnumerator ResultWindowOpen()
	{
		if (!isSound)
		{
			// Stops the battle music so the result clip can be heard.
			GameObject.Find("BGMManager").GetComponent<BattleSoundManager>()._aSource.Stop();
			nBase._aSource.PlayOneShot(nBase.aClips[8]);
			isSound = true;
		}
		resultWindow.GetComponent<CanvasGroup>().alpha = 1;
		Cgroup.alpha = 0;
		GameObject.Find("Link_resultText").GetComponent<Text>().text = MultiLanguage(21);
		// OthersBuffered runs WinResultProcess on this dying player's copy on every other client,
		// and also on clients that join the room later.
		photonView.RPC("WinResultProcess", PhotonTargets.OthersBuffered);
		yield return new WaitForSeconds(3);
		// The record is written only if the shared result label still shows entry 21 after the
		// wait. If a WinResultProcess reached this client during the wait and set the label to
		// entry 20, this record, with isBattle 1 and isWinnig 0, is skipped.
		if ((GameObject.Find("Link_resultText").GetComponent<Text>().text == MultiLanguage(21)) && !istemp)
		{
			
			PlayerPrefs.SetInt("isBattle",1);
			PlayerPrefs.SetInt("isWinnig",0);
			PlayerPrefs.Save();
			istemp = true;

			Debug.Log("승리");
		}
		// Removes the local player object before leaving the room.
		Destroy(gameObject);
		PhotonNetwork.LeaveRoom();
		
		
	}
	/// <summary>
	/// Runs on other clients for the player who died. It plays clip 7, shows label entry 20 and
	/// stores isBattle 1 and isWinnig 1, with istemp limiting that write to once per object.
	/// </summary>
	[PunRPC]
	private void WinResultProcess()
	{
		if (!isSound)
		{
			GameObject.Find("BGMManager").GetComponent<BattleSoundManager>()._aSource.Stop();
			nBase._aSource.PlayOneShot(nBase.aClips[7]);
			isSound = true;
		}
		resultWindow.GetComponent<CanvasGroup>().alpha = 1;
		Cgroup.alpha = 0;
		GameObject.Find("Link_resultText").GetComponent<Text>().text = MultiLanguage(20);

		if ((GameObject.Find("Link_resultText").GetComponent<Text>().text == MultiLanguage(20)) && !istemp)
		{
			PlayerPrefs.SetInt("isBattle", 1);
			PlayerPrefs.SetInt("isWinnig", 1);
			PlayerPrefs.Save();
			istemp = true;
		}

	}
	/// <summary>
	/// Multiplies the maximum by the factor, then fills current health to the new maximum. For
	/// example, a maximum of 500 with a factor of 2 gives both values 1000.
	/// </summary>
	[PunRPC]
	void HealthInit(int value)
	{
		netCurrentMaxHealth = netCurrentMaxHealth * value;
		netCurrentHealth = netCurrentMaxHealth;
	}
	#region Net Link PunRPC
	/// <summary>
	/// Each Add* RPC below only stores its argument on the copy that receives it. Start sends them
	/// AllBuffered from the owner.
	/// </summary>
	[PunRPC]
	void AddPlayerName(string value)
	{
		netPlayerNane = value;
	}
	[PunRPC]
	void AddWeaponName(string value)
	{
		netWeaponName = value;
	}
	[PunRPC]
	void AddCannonName(string value)
	{
		netCannonName = value;
	}
	[PunRPC]
	void AddownerId(int value)
	{
		ownerId = value;
	}
	[PunRPC]
	void AddLevel(int value)
	{
		netCurrentLevel = value;
	}
	[PunRPC]
	void AddHealth(int value)
	{
		netCurrentHealth = value;
	}
	[PunRPC]
	void AddMaxHealth(int value)
	{
		netCurrentMaxHealth = value;
	}
	/// <summary>
	/// Besides the current count, this also resets tempMaxBoomEx. Every spending method re-sends
	/// its new count through here, so the stored maximum follows the latest count.
	/// </summary>
	[PunRPC]
	void AddBoomEx(int value)
	{
		netCurrentBoomEx = value;
		tempMaxBoomEx = value;
	}
	/// <summary>
	/// Same pattern as AddBoomEx: the received value becomes both the current bullet count and
	/// tempMaxBulletEx.
	/// </summary>
	[PunRPC]
	void AddBulletEx(int value)
	{

		netCurrentBulletEx = value;
		tempMaxBulletEx = value;

	}
	[PunRPC]
	void AddCritical(int value)
	{
		netBaseCritical = value;
	}
	[PunRPC]
	void AddSkill(int value)
	{
		netBaseSkill = value;
	}
	[PunRPC]
	void AddTotalHealth(int value)
	{
		netTotalHealth = value;
	}
	[PunRPC]
	void AddTotalAttack(int value)
	{
		netTotalAttack = value;
	}
	[PunRPC]
	void AddMinAttack(int value)
	{
		netPOptionMinAttack = value;
	}
	[PunRPC]
	void AddCurrentSpeed(float value)
	{
		netPcurrentSpeed = value;
	}
	[PunRPC]
	void AddCurrentCombo(int value)
	{
		netPcurrentCombo = value;
	}
	[PunRPC]
	void AddLongAttackSpeed(float value)
	{
		netPlongAttackSpeed = value;
	}
	[PunRPC]
	void AddCurrentDefence(int value)
	{
		netPcurrentDefence = value;
	}
	[PunRPC]
	void AddOptionCritical(int value)
	{
		netPoptionCritical = value;
	}
	[PunRPC]
	void AddCurrentIsSkill(int value)
	{
		netPcurrentIsSkill = value;
	}
	[PunRPC]
	void AddOptionLongMinAttack(int value)
	{
		netPOptionLongMinAttack = value;
	}
	[PunRPC]
	void AddOptionLongMaxAttack(int value)
	{
		netPOptionLongMaxAttack = value;
	}
	[PunRPC]
	void AddOptionLongSkillNum(int value)
	{
		netPOptionLongSkillNum = value;
	}
	[PunRPC]
	void AddOptionAttack(int value)
	{
		netPoptionAttack = value;
	}
	[PunRPC]
	void AddOptionMaxAttack(int value)
	{
		netPOptionMaxAttack = value;
	}
	/// <summary>
	/// Turns the weapon trail on when netPOptionMinAttack is positive and off otherwise. The inner
	/// checks only write when the enabled state actually changes.
	/// </summary>
	[PunRPC]
	void WeaponTrailEnable()
	{
		if (netPOptionMinAttack <= 0)
		{
			if (nBase.weaponTrail.GetComponent<Xft.XWeaponTrail>().enabled == true)
			{
				nBase.weaponTrail.GetComponent<Xft.XWeaponTrail>().enabled = false;
			}
		}
		if (netPOptionMinAttack > 0)
		{
			if (!nBase.weaponTrail.GetComponent<Xft.XWeaponTrail>().enabled)
			{
				nBase.weaponTrail.GetComponent<Xft.XWeaponTrail>().enabled = true;
			}

		}
	}
	/// <summary>
	/// While any of the five listed attack clips is playing, the trail is drawn at half alpha, a
	/// knockback of 10 is applied if the knockback flag is set and the player is alive, and running
	/// is cleared. Otherwise the trail is fully transparent.
	/// </summary>
	[PunRPC]
	void WeaponTrailAlpha()
	{
		if (nBase._ani.IsPlaying("Attack01") || nBase._ani.IsPlaying("Attack02") || nBase._ani.IsPlaying("Attack03") || nBase._ani.IsPlaying("Special") || nBase._ani.IsPlaying("DashSpin"))
		{
			nBase.weaponTrail.GetComponent<Xft.XWeaponTrail>().MyColor.a = 0.5f;
			if (nBase._isKnockback && !nBase._isDie)
			{
				nBase.KnockBack(10);
			}
			nBase._isRun = false;
		}
		else
		{
			nBase.weaponTrail.GetComponent<Xft.XWeaponTrail>().MyColor.a = 0;
		}
	}
	/// <summary>
	/// "none" means no equipment is shown. Otherwise the prefab is loaded from Resources under
	/// "Equipments/". Resources.Load returns null for a name with no matching asset.
	/// </summary>
	[PunRPC]
	void WeaponLink(string name)
	{
		if (name == "none")
			return;
		GameObject equipmentPrefab = Resources.Load("Equipments/" + name) as GameObject;
		GameObject equipment = Instantiate(equipmentPrefab, weaponPos.transform.position, Quaternion.identity) as GameObject;
		// The model is parented first and then snapped to the mount's position and rotation, so it
		// follows the weapon mount from then on.
		equipment.transform.parent = weaponPos.transform;
		equipment.transform.position = weaponPos.transform.position;
		equipment.transform.rotation = weaponPos.transform.rotation;

	}
	/// <summary>
	/// Same steps as WeaponLink, but the model is attached to cannonPos.
	/// </summary>
	[PunRPC]
	void CannonLink(string name)
	{
		if (name == "none")
			return;
		GameObject equipmentPrefab = Resources.Load("Equipments/" + name) as GameObject;
		GameObject equipment = Instantiate(equipmentPrefab, cannonPos.transform.position, Quaternion.identity) as GameObject;
		equipment.transform.parent = cannonPos.transform;
		equipment.transform.position = cannonPos.transform.position;
		equipment.transform.rotation = cannonPos.transform.rotation;
	}
	/// <summary>
	/// On every client, turns the dash effect and the shield on or off to match the current
	/// animation. Only the owner then updates its dash gauge and sends the cooldown timer to the
	/// other clients.
	/// </summary>
	[PunRPC]
	public void DashFxProcess()
	{

		if (nBase._ani.IsPlaying("Dash"))
		{
			nBase._dashFx.SetActive(true);
		}
		else
		{
			nBase._dashFx.SetActive(false);
		}

		if (nBase._ani.IsPlaying("BoomMount"))
		{
			nBase._shieldRoot.SetActive(true);
		}
		else
		{
			nBase._shieldRoot.SetActive(false);
		}

		if (photonView.isMine)
		{
			// Fill is the share of the cooldown that has passed. For example, with a timer of 2
			// and a cooldown of 4 the fill is 1 - 0.5 = 0.5.
			myDashGauge.fillAmount = 1 - (nBase._coolDownTimer / nBase._coolDown);
			photonView.RPC("OtherDash", PhotonTargets.Others, nBase._coolDownTimer);
		}
		if (photonView.isMine == false)
			return;
		// Colour bands: full is green; between 0.3 and 0.7 while _isOn is yellow; 0.3 or below
		// while _isOn is red; gray when _isOn is false. A fill from 0.7 up to just below 1 with
		// _isOn true matches no band and keeps its previous colour.
		if (myDashGauge.fillAmount >= 1)
		{
			myDashGauge.color = Color.green;
		}
		else if ((myDashGauge.fillAmount > 0.3f && myDashGauge.fillAmount < 0.7f) && (nBase._isOn == true))
		{
			myDashGauge.color = Color.yellow;
		}
		else if ((myDashGauge.fillAmount <= 0.3f) && (nBase._isOn == true))
		{
			myDashGauge.color = Color.red;
		}
		else if ( nBase._isOn == false)
		{
			myDashGauge.color = Color.gray;
		}
		

	}
	#endregion 

	/// <summary>
	/// These three wrappers broadcast with AllBuffered, so each call runs on every client and is
	/// also added to the room's buffer.
	/// </summary>
	public void WeaponTrailOnOff()
	{
		photonView.RPC("WeaponTrailEnable", PhotonTargets.AllBuffered);
	}
	public void WeaponTrailAlphaOnOff()
	{
		photonView.RPC("WeaponTrailAlpha", PhotonTargets.AllBuffered);
	}

	public void DashFxOnOff()
	{
		
		photonView.RPC("DashFxProcess", PhotonTargets.AllBuffered);
	}

	/// <summary>
	/// Only the copy owned by this client changes health, so a hit reported on any other client
	/// ends here. Nothing happens if the player already has no health left.
	/// </summary>
	public void ApplyDamage(int dmg)
	{
		if (photonView.isMine == false)
			return;
		{

			if (netCurrentHealth <= 0)
			{
				
				return;
			}
			if (netCurrentHealth > 0)
			{
				
				// The effect index, 0 to 2 because the integer max of Random.Range is exclusive,
				// is rolled once and sent as an argument, so every client shows the same effect.
				int hitFxNum = Random.Range(0, 3);
				// A roll from nBase.RandomNumber() above the combined crit values, outside boom
				// mode, is a normal hit reduced by defence. In boom mode with _isOn the hit is cut
				// to a tenth. Outside boom mode with a roll at or below the crit total the hit is
				// tripled. In boom mode with _isOn false no branch matches and no damage is taken.
				if ((nBase.RandomNumber() > (netPoptionCritical + netBaseCritical)) && nBase._isBoom == false)
				{
					// Defence removes 0.3% per point. For example, 100 damage with defence 50
					// gives 100 * 0.15 = 15 removed, so 85 is taken.
					dmg -= (int)(dmg * (netPcurrentDefence * 0.003f));
					netCurrentHealth = netCurrentHealth - dmg;

					// The owner's own HUD is updated here; the other clients update their "other"
					// health bar through OtherHealthBar.
					myhealthText.text = netCurrentHealth.ToString() + " / " + netCurrentMaxHealth.ToString();
					myHealthGauge.fillAmount = (float)netCurrentHealth / (float)netCurrentMaxHealth;

					photonView.RPC("AllHudCommon", PhotonTargets.All, dmg);
					photonView.RPC("AllHitSound", PhotonTargets.All);
					photonView.RPC("AllHitFxs", PhotonTargets.All, hitFxNum);
					photonView.RPC("OtherHealthBar", PhotonTargets.Others, netCurrentHealth);
				}
				else if (nBase._isBoom && nBase._isOn == true)
				{

					// The cast truncates: 100 damage becomes 10, and 9 damage becomes 0.
					dmg = (int)(dmg * 0.1f);
					
					netCurrentHealth = netCurrentHealth - dmg;

					myhealthText.text = netCurrentHealth.ToString() + " / " + netCurrentMaxHealth.ToString();
					myHealthGauge.fillAmount = (float)netCurrentHealth / (float)netCurrentMaxHealth;

					
					photonView.RPC("AllHudCommon", PhotonTargets.All, dmg);
					photonView.RPC("AllHitSound", PhotonTargets.All);
					photonView.RPC("AllHitFxs", PhotonTargets.All, hitFxNum); photonView.RPC("OtherHealthBar", PhotonTargets.Others, netCurrentHealth);
				}
				else if (nBase._isBoom == false)
				{

					// The critical branch ignores defence: 100 damage becomes 300 and shows the
					// "Criti" floating text.
					dmg = (int)(dmg * 3f);
					netCurrentHealth = netCurrentHealth - dmg;


					myhealthText.text = netCurrentHealth.ToString() + " / " + netCurrentMaxHealth.ToString();
					myHealthGauge.fillAmount = (float)netCurrentHealth / (float)netCurrentMaxHealth;

					photonView.RPC("AllHudCritical", PhotonTargets.All, dmg);
					photonView.RPC("AllHitSound", PhotonTargets.All);
					photonView.RPC("AllHitFxs", PhotonTargets.All, hitFxNum);
					photonView.RPC("OtherHealthBar", PhotonTargets.Others, netCurrentHealth);
				}
			}

		}
		
	}
	/// <summary>
	/// The impact effect is chosen by bulletTypeNum and spawned before the owner check, so it
	/// appears on every client that calls this method. The health change then follows the same
	/// three branches as ApplyDamage, but sends no hit sound or hit effect RPCs.
	/// </summary>
	public void ApplyDamageBullet(int dmg)
	{


		if (bulletTypeNum == 0)
		{
			Instantiate(bulletHitFx[0], bulletTargetPos.position, Quaternion.identity);
		}

		else if (bulletTypeNum == 1)
		{
			Instantiate(bulletHitFx[1], bulletTargetPos.position, Quaternion.identity);
		}
		else if (bulletTypeNum == 2)
		{
			Instantiate(bulletHitFx[2], bulletTargetPos.position, Quaternion.identity);
		}
		else if (bulletTypeNum == 3)
		{
			Instantiate(bulletHitFx[3], bulletTargetPos.position, Quaternion.identity);
		}

		if (photonView.isMine == false)
			return;
		{
			// As in ApplyDamage, a player already at zero health or below takes no further bullet
			// damage.
			if (netCurrentHealth <= 0)
			{
				return;
			}

			if (netCurrentHealth > 0)
			{
				if ((nBase.RandomNumber() > (netPoptionCritical + netBaseCritical)) && nBase._isBoom == false)
				{
					dmg -= (int)(dmg * (netPcurrentDefence * 0.003f));
					netCurrentHealth = netCurrentHealth - dmg;

					myhealthText.text = netCurrentHealth.ToString() + " / " + netCurrentMaxHealth.ToString();
					myHealthGauge.fillAmount = (float)netCurrentHealth / (float)netCurrentMaxHealth;

					photonView.RPC("AllHudCommon", PhotonTargets.All, dmg);
					photonView.RPC("OtherHealthBar", PhotonTargets.Others, netCurrentHealth);
				}
				else if (nBase._isBoom && nBase._isOn == true)
				{

					dmg = (int)(dmg * 0.1f);

					netCurrentHealth = netCurrentHealth - dmg;

					myhealthText.text = netCurrentHealth.ToString() + " / " + netCurrentMaxHealth.ToString();
					myHealthGauge.fillAmount = (float)netCurrentHealth / (float)netCurrentMaxHealth;


					photonView.RPC("AllHudCommon", PhotonTargets.All, dmg);
					photonView.RPC("OtherHealthBar", PhotonTargets.Others, netCurrentHealth);
				}
				else if (nBase._isBoom == false)
				{

					dmg = (int)(dmg * 3f);

					netCurrentHealth = netCurrentHealth - dmg;

					
					myhealthText.text = netCurrentHealth.ToString() + " / " + netCurrentMaxHealth.ToString();
					myHealthGauge.fillAmount = (float)netCurrentHealth / (float)netCurrentMaxHealth;
					
					photonView.RPC("AllHudCritical", PhotonTargets.All, dmg);
					photonView.RPC("OtherHealthBar", PhotonTargets.Others, netCurrentHealth);
				}
			}
			
		}

		
	}
	/// <summary>
	/// The maximum comes from this receiving copy, which got it from the buffered AddMaxHealth and
	/// HealthInit. The current value comes from the owner's argument.
	/// </summary>
	[PunRPC]
	void OtherHealthBar(int currentHealth)
	{

		otherhealthText.text = currentHealth.ToString() + " / " + netCurrentMaxHealth.ToString();
		otherHealthGauge.fillAmount = (float)currentHealth / (float)netCurrentMaxHealth;
	}
	/// <summary>
	/// Shows the damage number as floating text and plays its "Hit" animation on every client.
	/// </summary>
	[PunRPC]
	void AllHudCommon(int damage)
	{
		InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
	}
	/// <summary>
	/// Critical hits show the number with a "Criti" prefix and use the "Crit" trigger instead.
	/// </summary>
	[PunRPC]
	void AllHudCritical(int damage)
	{
		InitCBT("Criti" + damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");
	}
	[PunRPC]
	void AllHitSound()
	{
		// Plays clip 1 from this player's audio source, the same clip the melee attacks play on a
		// monster hit.
		nBase._aSource.PlayOneShot(nBase.aClips[1]);
	}
	/// <summary>
	/// Maps long skill numbers 7 to 10 onto bulletHitFx indices 0 to 3; any other number spawns
	/// nothing.
	/// </summary>
	[PunRPC]
	void AllBulletHitFx(int LongSkillNum)
	{
		if (LongSkillNum == 7)
		{
			Instantiate(bulletHitFx[0], bulletTargetPos.position, Quaternion.identity);
		}
		if (LongSkillNum == 8)
		{
			Instantiate(bulletHitFx[1], bulletTargetPos.position, Quaternion.identity);
		}
		if (LongSkillNum == 9)
		{
			Instantiate(bulletHitFx[2], bulletTargetPos.position, Quaternion.identity);
		}
		if (LongSkillNum == 10)
		{
			Instantiate(bulletHitFx[3], bulletTargetPos.position, Quaternion.identity);
		}
	}
	/// <summary>
	/// fxNum comes from ApplyDamage's roll of 0 to 2, and each value picks the matching
	/// nBase.hitFxs entry at bulletTargetPos.
	/// </summary>
	[PunRPC]
	void AllHitFxs(int fxNum)
	{


		if (fxNum == 0)
		{
			Instantiate(nBase.hitFxs[0], bulletTargetPos.position, Quaternion.identity);
		}
		else if (fxNum == 1)
		{
			Instantiate(nBase.hitFxs[1], bulletTargetPos.position, Quaternion.identity);
		}
		else if (fxNum == 2)
		{
			Instantiate(nBase.hitFxs[2], bulletTargetPos.position, Quaternion.identity);
		}


	}

	#region OtherLink UI
	/// <summary>
	/// The RPCs in this region write only to the shared "other" widgets, so each receiving client
	/// shows the sending player's values there.
	/// </summary>
	[PunRPC]
	void OtherName(string namestring)
	{
		otherNameText.text = namestring;
	}

	[PunRPC]
	void OtherHealth(int healthNum)
	{

		// Same calculation as OtherHealthBar, but also sent by Start and OnPhotonPlayerConnected
		// with the owner's current health.
		otherhealthText.text = healthNum.ToString() + " / " + netCurrentMaxHealth.ToString();
		otherHealthGauge.fillAmount = (float)healthNum / (float)netCurrentMaxHealth;

	}
	/// <summary>
	/// The timer comes from the owner, while the cooldown and _isOn are read from this client's
	/// copy of that player. The colour bands match DashFxProcess.
	/// </summary>
	[PunRPC]
	void OtherDash(float dTime)
	{
		otherDashGauge.fillAmount = 1 - (dTime / nBase._coolDown);

		if (otherDashGauge.fillAmount >= 1)
		{
			otherDashGauge.color = Color.green;
		}
		else if ((otherDashGauge.fillAmount > 0.3f && otherDashGauge.fillAmount < 0.7f) && (nBase._isOn == true))
		{
			otherDashGauge.color = Color.yellow;
		}
		else if ((otherDashGauge.fillAmount <= 0.3f) && (nBase._isOn == true))
		{
			otherDashGauge.color = Color.red;
		}
		else if (nBase._isOn == false)
		{
			otherDashGauge.color = Color.gray;
		}

	}
	[PunRPC]
	void SendBoomEx(int value)
	{
		// Shows the count with an "x" prefix, so 3 booms appear as "x3". The next two RPCs format
		// bullets and level the same way.
		otherBoombText.text = "x"+value.ToString();

	}
	[PunRPC]
	void SendBulletEx(int value)
	{
		otherBulletText.text = "x"+value.ToString();

	}
	[PunRPC]
	void SendLevel(int value)
	{
		otherLevelText.text = "Lv"+value.ToString();
	}
	#endregion
	/// <summary>
	/// Melee hit: every other player and every monster within _attackDistance of _attackPos takes
	/// one weapon damage roll, and this player is knocked back by -7 for each target hit.
	/// </summary>
	public void GetWeaponDamage()
	{
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			// Skips this player's own object by ownerId.
			if (player.GetComponent<NetPlayerData>().ownerId == ownerId)
				continue;

			Transform pTransform = player.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			// The range test is a strict less-than, so a target exactly at _attackDistance is
			// missed.
			if (distance < nBase._attackDistance)
			{
				int damage = WeaponBaseDamageAmount();
				
				// ApplyDamage returns at once unless the target's copy is owned on this client, so
				// a player hit only takes damage on the client that owns that player.
				pTransform.GetComponent<NetPlayerData>().ApplyDamage(damage);
				nBase.KnockBack(-7);
				transform.Rotate(0, 0, 0);
			}
		}
		#region 몬스터
		// Monsters are not filtered by owner. Each object tagged "Monster" must carry a
		// NetBossProcess, which takes the damage and gives the position for the hit effect.
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
		{

			Transform pTransform = monster.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._attackDistance)
			{
				int damage = WeaponBaseDamageAmount();
				pTransform.GetComponent<NetBossProcess>().EnemyDamage(damage);
				nBase.HitFxProcess(pTransform.GetComponent<NetBossProcess>().hitFxPos);
				nBase._aSource.PlayOneShot(nBase.aClips[1]);
				nBase.KnockBack(-7);
				transform.Rotate(0, 0, 0);
			}


		}
		#endregion
		if (netCurrentHealth <= 0)
		{
			return;
		}
	}
	/// <summary>
	/// Big boom: needs at least 2 booms and positive minimum melee and cannon options. It hides the
	/// held bomb, spawns the effect and runs the area hit.
	/// </summary>
	public void AttackBDamageProcess()
	{
		nBase._bigBoomb.SetActive(false);

		if (netCurrentBoomEx >= 2 && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{
			Instantiate(nBase._bigBoomFxPrefab, nBase._attackPos.position, nBase._attackPos.rotation);
			EnemySightProcessAttackBigBoomb();

			// Charges are spent only on the owner and only when not defending. The effect and the
			// area damage happen even when no charge is taken.
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBoomEx -= 2;
				myBoombText.text = "x" + netCurrentBoomEx.ToString();
				photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);
				// This also resets tempMaxBoomEx on every copy, because AddBoomEx stores the new
				// count as the maximum.
				photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
			}
			// Refreshes the monster stage's player info view when that stage root exists.
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
	}
	/// <summary>
	/// Big shot: costs 2 bullets and hits at 2.5 times weapon damage through
	/// EnemySightProcessAttackBigShoot.
	/// </summary>
	public void AttackSDamageProcess()
	{


		if (netCurrentBulletEx >= 2 && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{
			Instantiate(nBase._bigshootFxPrefab, nBase._bigShottPos.position, nBase._bigShottPos.rotation);
			EnemySightProcessAttackBigShoot();
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBulletEx -= 2;
				myBulletText.text = "x" + netCurrentBulletEx.ToString();
				photonView.RPC("SendBulletEx", PhotonTargets.Others, netCurrentBulletEx);
				photonView.RPC("AddBulletEx", PhotonTargets.AllBuffered, netCurrentBulletEx);
				
			}
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
	}
	/// <summary>
	/// Spin: costs one boom and one bullet, so it needs at least one of each, and hits at double
	/// weapon damage within _spinDistance.
	/// </summary>
	public void AttackSpinDamageProcess()
	{
		if (netCurrentBoomEx > 0 && netCurrentBulletEx > 0 && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{

			Instantiate(nBase._bigSpinFxPrefab, transform.position, transform.rotation);
			EnemySightProcessAttackBigSpin();
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBoomEx -= 1;
				netCurrentBulletEx -= 1;
				myBoombText.text = "x" + netCurrentBoomEx.ToString();
				photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);

				
				myBulletText.text = "x" + netCurrentBulletEx.ToString();
				photonView.RPC("SendBulletEx", PhotonTargets.Others, netCurrentBulletEx);

				photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
				photonView.RPC("AddBulletEx", PhotonTargets.AllBuffered, netCurrentBulletEx);
			}
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
		// _isSpin is set even when the charge check fails and no spin attack happens.
		nBase._isSpin = true;
	}
	/// <summary>
	/// Hits other players and monsters within _bigAttackDistance of _attackPos for three weapon
	/// rolls. For example, a roll of 125 deals 375. Monsters take it through EnemySpecialDamage.
	/// </summary>
	void EnemySightProcessAttackBigBoomb()
	{
		// A dead attacker deals no area damage.
		if (netCurrentHealth <= 0)
		{

			return;
		}
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			if (player.GetComponent<NetPlayerData>().ownerId == ownerId)
				continue;

			Transform pTransform = player.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._bigAttackDistance)
			{
				int damage = WeaponBaseDamageAmount()*3;
				pTransform.GetComponent<NetPlayerData>().ApplyDamage(damage);
				nBase.KnockBack(-7);
				transform.Rotate(0, 0, 0);
			}

		}
		#region 몬스터
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
		{

			Transform pTransform = monster.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._bigAttackDistance)
			{
				int damage = WeaponBaseDamageAmount() * 3;
				pTransform.GetComponent<NetBossProcess>().EnemySpecialDamage(damage);
				nBase.KnockBack(-7);
				transform.Rotate(0, 0, 0);
			}


		}
		#endregion
	}
	/// <summary>
	/// Costs 3 booms and fires robotBooms[0] as a projectile carrying this ownerId and one weapon
	/// damage roll. The projectile deals the hit, not this method.
	/// </summary>
	void EnemySightProcessAttackSpeedBigBoomb()
	{
		if (netCurrentBoomEx >= 3 && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{
			GameObject go = Instantiate(nBase.robotBooms[0], nBase._bigShottPos.position, nBase._bigShottPos.rotation) as GameObject;
			go.GetComponent<NetSpeedRobotBullet>().myId = ownerId;
			go.GetComponent<NetSpeedRobotBullet>().damage = WeaponBaseDamageAmount();

			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBoomEx -= 3;
				myBoombText.text = "x" + netCurrentBoomEx.ToString();
				photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);
				photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
			}
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
	}

	/// <summary>
	/// Only one option robot can exist: while nBase.optionRobot is set, nothing happens. A new one
	/// costs 5 bullets and carries a cannon damage roll.
	/// </summary>
	void EnemySightProcessAttackSpeedOptionSpawn()
	{

		if (nBase.optionRobot != null)
			return;


		if (netCurrentBulletEx >= 5 && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{
			nBase.optionRobot = Instantiate(nBase.robotBooms[1], nBase._bigBoomb.transform.position, nBase._bigBoomb.transform.rotation) as GameObject;
			nBase.optionRobot.GetComponent<NetSpeedOpteon>().misileId = ownerId;
			nBase.optionRobot.GetComponent<NetSpeedOpteon>().misileDamage = CannonBaseDamageAmount();
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBulletEx -= 5;
				myBulletText.text = "x" + netCurrentBulletEx.ToString();
				photonView.RPC("SendBulletEx", PhotonTargets.Others, netCurrentBulletEx);
				photonView.RPC("AddBulletEx", PhotonTargets.AllBuffered, netCurrentBulletEx);
				
			}
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
	}
	/// <summary>
	/// Costs one boom. It fires robotBooms[0] from the position of robotBooms[3] with this ownerId
	/// and a weapon roll, and also spawns robotBooms[1] at the shoot point.
	/// </summary>
	void EnemySightProcessAttackHeavyBigBoomb()
	{
		if (netCurrentBoomEx > 0 && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{
			GameObject go = Instantiate(nBase.robotBooms[0], nBase.robotBooms[3].transform.position, nBase.robotBooms[3].transform.rotation) as GameObject;
			go.GetComponent<NetHeavyMisile>().myId = ownerId;
			go.GetComponent<NetHeavyMisile>().damage = WeaponBaseDamageAmount();

			Instantiate(nBase.robotBooms[1], nBase._shootPos.position, nBase._shootPos.rotation);
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBoomEx -= 1;
				myBoombText.text = "x" + netCurrentBoomEx.ToString();
				photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);
				photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
			}
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
	}

	/// <summary>
	/// Unlike the other area hits, range is measured from the player's own position, not
	/// _attackPos, and there is no knockback. Damage is three weapon rolls.
	/// </summary>
	void EnemySightProcessAttackHeavyJump()
	{
		if (netCurrentHealth <= 0)
		{

			return;
		}
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			if (player.GetComponent<NetPlayerData>().ownerId == ownerId)
				continue;
			Transform pTransform = player.transform;
			float distance = Vector3.Distance(transform.position, pTransform.position);
			if (distance < nBase._bigAttackDistance)
			{
				int damage = WeaponBaseDamageAmount()*3;
				pTransform.GetComponent<NetPlayerData>().ApplyDamage(damage);
				transform.Rotate(0, 0, 0);
			}

		}
		
#region 몬스터
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
		{

			Transform pTransform = monster.transform;
			float distance = Vector3.Distance(transform.position, pTransform.position);
			if (distance < nBase._bigAttackDistance)
			{
				int damage = WeaponBaseDamageAmount() * 3;
				pTransform.GetComponent<NetBossProcess>().EnemySpecialDamage(damage);
				transform.Rotate(0, 0, 0);
			}


		}
#endregion
	}
	/// <summary>
	/// Costs one boom and two bullets, spawns robotBooms[2] at the player and runs the jump's area
	/// hit.
	/// </summary>
	public void HeavyJumpDamageProcess()
	{
		nBase._bigBoomb.SetActive(false);

		if (netCurrentBoomEx >= 1 && netCurrentBulletEx >= 2 && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{
			Instantiate(nBase.robotBooms[2], transform.position, transform.rotation);
			EnemySightProcessAttackHeavyJump();
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBoomEx -= 1;
				netCurrentBulletEx -= 2;
				
				myBoombText.text = "x" + netCurrentBoomEx.ToString();
				photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);

				myBulletText.text = "x" + netCurrentBulletEx.ToString();
				photonView.RPC("SendBulletEx", PhotonTargets.Others, netCurrentBulletEx);

				photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
				photonView.RPC("AddBulletEx", PhotonTargets.AllBuffered, netCurrentBulletEx);
				
			}
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
	}
	/// <summary>
	/// Costs 4 booms and sets nBase.temp. While temp stays true, each call spawns robotBooms[0]
	/// even when no new charges are spent, until EnemySightProcessAttackEliteMisiles clears it.
	/// </summary>
	void EnemySightProcessAttackEliteDummyBoomb()
	{
		if (netCurrentBoomEx >= 4 && !nBase.temp && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{
			nBase.temp = true;
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBoomEx -= 4;
				myBoombText.text = "x" + netCurrentBoomEx.ToString();
				photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);
				photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
			}
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}

		if (nBase.temp)
		{
			Instantiate(nBase.robotBooms[0], nBase._bigBoomb.transform.position, nBase._bigBoomb.transform.rotation);
		}
	}
	/// <summary>
	/// Fires once for each armed temp flag: it spawns the missiles with this ownerId and a weapon
	/// roll, then clears the flag.
	/// </summary>
	void EnemySightProcessAttackEliteMisiles()
	{
		if (nBase.temp)
		{
			GameObject go = Instantiate(nBase.robotBooms[1], nBase._bigBoomb.transform.position, nBase._bigBoomb.transform.rotation) as GameObject;
			go.GetComponent<NetEliteMisilsProcess>().MisileId = ownerId;
			go.GetComponent<NetEliteMisilsProcess>().misileDamage = WeaponBaseDamageAmount(); 
			nBase.temp = false;
		}
	}
	/// <summary>
	/// Costs two booms and one bullet. It spawns robotBooms[2] as a NetEliteBoom carrying ownerId
	/// and a weapon roll, and robotBooms[3] at the position of robotBooms[4].
	/// </summary>
	void EnemySightProcessAttackEliteSpin()
	{
		if (netCurrentBoomEx >= 2 && netCurrentBulletEx >= 1 && netPOptionLongMinAttack > 0 && netPOptionMinAttack > 0)
		{
			GameObject go = Instantiate(nBase.robotBooms[2], nBase._bigBoomb.transform.position, nBase._bigBoomb.transform.rotation) as GameObject;
			
			go.GetComponent<NetEliteBoom>().myId = ownerId;
			go.GetComponent<NetEliteBoom>().damage = WeaponBaseDamageAmount();

			Instantiate(nBase.robotBooms[3], nBase.robotBooms[4].transform.position, nBase.robotBooms[4].transform.rotation);
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBoomEx -= 2;
				netCurrentBulletEx -= 1;
				myBoombText.text = "x" + netCurrentBoomEx.ToString();
				photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);
				myBulletText.text = "x" + netCurrentBulletEx.ToString();
				photonView.RPC("SendBulletEx", PhotonTargets.Others, netCurrentBulletEx);

				photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
				photonView.RPC("AddBulletEx", PhotonTargets.AllBuffered, netCurrentBulletEx);
			}
			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
	}
	/// <summary>
	/// Costs no charges. Each target in range takes half a weapon roll, truncated, so 125 becomes
	/// 62. Monsters also get the hit effect and sound.
	/// </summary>
	void EnemySightProcessAttackDashSpin()
	{
		if (netCurrentHealth <= 0)
		{
			return;
		}
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			if (player.GetComponent<NetPlayerData>().ownerId == ownerId)
				continue;
			Transform pTransform = player.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._bigAttackDistance)
			{
				int damage = (int)(WeaponBaseDamageAmount() * 0.5f);
				pTransform.GetComponent<NetPlayerData>().ApplyDamage(damage);
				transform.Rotate(0, 0, 0);

			}

		}
#region 몬스터
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
		{

			Transform pTransform = monster.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._bigAttackDistance)
			{
				int damage = (int)(WeaponBaseDamageAmount() * 0.5f);
				nBase.HitFxProcess(pTransform.GetComponent<NetBossProcess>().hitFxPos);
				nBase._aSource.PlayOneShot(nBase.aClips[1]);
				pTransform.GetComponent<NetBossProcess>().EnemyDamage(damage);
				transform.Rotate(0, 0, 0);
			}


		}
#endregion
	}
	/// <summary>
	/// Deals 2.5 weapon rolls, truncated, so 125 becomes 312, to targets within _bigAttackDistance
	/// of _attackPos.
	/// </summary>
	void EnemySightProcessAttackBigShoot()
	{
		if (netCurrentHealth <= 0)
		{

				return;
		}

		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			if (player.GetComponent<NetPlayerData>().ownerId == ownerId)
				continue;
			Transform pTransform = player.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._bigAttackDistance)
			{
				int damage = (int)(WeaponBaseDamageAmount() * 2.5f);
				pTransform.GetComponent<NetPlayerData>().ApplyDamage(damage);
				nBase.KnockBack(-7);
				transform.Rotate(0, 0, 0);

			}

		}
		#region 몬스터
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
		{

			Transform pTransform = monster.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._bigAttackDistance)
			{
				int damage = (int)(WeaponBaseDamageAmount() * 2.5f);
				pTransform.GetComponent<NetBossProcess>().EnemySpecialDamage(damage);
				nBase.KnockBack(-7);
				transform.Rotate(0, 0, 0);
			}


		}
		#endregion
	}
	/// <summary>
	/// Deals double weapon damage, so 125 becomes 250, and uses the smaller or larger _spinDistance
	/// instead of _bigAttackDistance.
	/// </summary>
	void EnemySightProcessAttackBigSpin()
	{
		if (netCurrentHealth <= 0)
		{
			return;
		}

		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			if (player.GetComponent<NetPlayerData>().ownerId == ownerId)
				continue;
			Transform pTransform = player.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._spinDistance)
			{
				int damage = WeaponBaseDamageAmount()*2;
				pTransform.GetComponent<NetPlayerData>().ApplyDamage(damage);
				nBase.KnockBack(-7);
				transform.Rotate(0, 0, 0);

			}

		}
		#region 몬스터
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
		{

			Transform pTransform = monster.transform;
			float distance = Vector3.Distance(nBase._attackPos.position, pTransform.position);
			if (distance < nBase._spinDistance)
			{
				int damage = WeaponBaseDamageAmount()*2;
				pTransform.GetComponent<NetBossProcess>().EnemySpecialDamage(damage);
				nBase.KnockBack(-7);
				transform.Rotate(0, 0, 0);
			}


		}
		#endregion
	}


	/// <summary>
	/// Adds the percentage option to total attack, then a random option bonus. For example, attack
	/// 100 with option 20 gives 120; with option range 5 to 10 the result is 125 to 130.
	/// </summary>
	public int WeaponBaseDamageAmount()
	{
		int attack = netTotalAttack + ((int)(netTotalAttack * (netPoptionAttack * (0.01f))));
		// The integer overload of Random.Range excludes its max, so the +1 makes
		// netPOptionMaxAttack itself a possible roll.
		int optionDamage = Random.Range(netPOptionMinAttack, netPOptionMaxAttack + 1);
		return attack + optionDamage;
	}
	/// <summary>
	/// Cannon damage has no percentage bonus: total attack plus a roll from the long-range option
	/// range, both ends included.
	/// </summary>
	public int CannonBaseDamageAmount()
	{
		int optionDamage = Random.Range(netPOptionLongMinAttack, netPOptionLongMaxAttack + 1);
		return netTotalAttack + optionDamage;
	}
	/// <summary>
	/// Same formula as WeaponBaseDamageAmount, multiplied by three.
	/// </summary>
	public int BoomBaseDamageAmount()
	{
		int attack = netTotalAttack + ((int)(netTotalAttack * (netPoptionAttack * (0.01f))));
		int optionDamage = Random.Range(netPOptionMinAttack, netPOptionMaxAttack + 1);
		return (attack + optionDamage) * 3;
	}
	/// <summary>
	/// Creates one floating text under the "NetHudCanvas" child, sets its text and destroys it
	/// after 0.8 seconds. The caller uses the returned object to start its Animator trigger.
	/// </summary>
	GameObject InitCBT(string text)
	{

		GameObject cbt = Instantiate(cbtPrefab);
		RectTransform cbtTransform = cbt.GetComponent<RectTransform>();
		cbt.transform.SetParent(transform.FindChild("NetHudCanvas"));
		// SetParent keeps the world pose by default, so the prefab's local position, scale and
		// rotation are copied back to place the text inside the canvas.
		cbtTransform.transform.localPosition = cbtPrefab.transform.localPosition;
		cbtTransform.transform.localScale = cbtPrefab.transform.localScale;
		cbtTransform.transform.localRotation = cbtPrefab.transform.localRotation;

		cbt.GetComponent<Text>().text = text;
		Destroy(cbt.gameObject, 0.8f);
		return cbt;
	}
	/// <summary>
	/// Fires the projectile for long skill numbers 7 to 10, using bullet prefabs 0 to 3. The
	/// projectile carries this ownerId and a cannon damage roll.
	/// </summary>
	public void ShootBullet()
	{
		if (netCurrentBulletEx > 0 && netPOptionLongMinAttack > 0)
		{
			if (netPOptionLongSkillNum == 7)
			{
				GameObject go = (GameObject)Instantiate(nBase._bulletPrefabs[0], nBase._shootPos.position, nBase._shootPos.rotation);
				go.GetComponent<NetBulletMove>().ownerId = ownerId;
				go.GetComponent<NetBulletMove>().damage = CannonBaseDamageAmount();
			}
			if (netPOptionLongSkillNum == 8)
			{
				GameObject go = (GameObject)Instantiate(nBase._bulletPrefabs[1], nBase._shootPos.position, nBase._shootPos.rotation);
				go.GetComponent<NetBulletMove>().ownerId = ownerId;
				go.GetComponent<NetBulletMove>().damage = CannonBaseDamageAmount();
			}
			if (netPOptionLongSkillNum == 9)
			{
				GameObject go = (GameObject)Instantiate(nBase._bulletPrefabs[2], nBase._shootPos.position, nBase._shootPos.rotation);
				go.GetComponent<NetBulletMove>().ownerId = ownerId;
				go.GetComponent<NetBulletMove>().damage = CannonBaseDamageAmount();
			}
			if (netPOptionLongSkillNum == 10)
			{
				GameObject go = (GameObject)Instantiate(nBase._bulletPrefabs[3], nBase._shootPos.position, nBase._shootPos.rotation);
				go.GetComponent<NetBulletMove>().ownerId = ownerId;
				go.GetComponent<NetBulletMove>().damage = CannonBaseDamageAmount();
			}

			// The bullet is spent whenever the charge check passed, even if the skill number
			// matched none of the four prefabs.
			if ((nBase._isDefence == false) && photonView.isMine)
			{
				netCurrentBulletEx -= 1;
				myBulletText.text = "x" + netCurrentBulletEx.ToString();
				// Unlike the other spending methods, the count shown to others is sent
				// OthersBuffered here.
				photonView.RPC("SendBulletEx", PhotonTargets.OthersBuffered, netCurrentBulletEx);
				photonView.RPC("AddBulletEx", PhotonTargets.AllBuffered, netCurrentBulletEx);
			}

			if (GameObject.Find("State_Root") != null)
			{
				nview.MonsterPlayerInfoView();
			}
		}
	}
	/// <summary>
	/// Ends knockback and plays clip 0.
	/// </summary>
	public void knockBackOff()
	{
		nBase._isKnockback = false;
		nBase._aSource.PlayOneShot(nBase.aClips[0]);
	}
	/// <summary>
	/// Knockback is switched on only when _isClosest is false.
	/// </summary>
	public void knockBackON()
	{
		if (!nBase._isClosest)
		{
			nBase._isKnockback = true;
		}

	}


	/// <summary>
	/// Puts the player back at the first spawn point, clears the camera root's local rotation and
	/// hides the exit button.
	/// </summary>
	public void MyPositionInit()
	{
		transform.position = spawnPos01.position;
		transform.rotation = spawnPos01.rotation;
		GameObject.Find("CameraRoot").transform.localRotation = Quaternion.identity;
		exitButton.SetActive(false);
	}
	/// <summary>
	/// Photon calls this when another player joins. Every copy refills health to the maximum and
	/// resets charges to the stored tempMax values.
	/// </summary>
	void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		netCurrentHealth = netCurrentMaxHealth;
		netCurrentBoomEx = tempMaxBoomEx;
		netCurrentBulletEx = tempMaxBulletEx;
		

		// Only the owner re-sends its name, health, level and charges, so the new player's "other"
		// HUD is filled. AddBoomEx and AddBulletEx go out again buffered.
		if (photonView.isMine)
		{
			photonView.RPC("OtherHealth", PhotonTargets.Others, netCurrentHealth);
			photonView.RPC("OtherName", PhotonTargets.Others, netPlayerNane);
			photonView.RPC("SendLevel", PhotonTargets.Others, netCurrentLevel);
			
			photonView.RPC("SendBoomEx", PhotonTargets.Others, netCurrentBoomEx);
			photonView.RPC("SendBulletEx", PhotonTargets.Others, netCurrentBulletEx);
			photonView.RPC("AddBoomEx", PhotonTargets.AllBuffered, netCurrentBoomEx);
			photonView.RPC("AddBulletEx", PhotonTargets.AllBuffered, netCurrentBulletEx);
		}
	}
	/// <summary>
	/// num indexes DataManager's language table. Korean and Japanese systems get their own columns
	/// and every other system language gets English. Entries 20 and 21 are the two result labels.
	/// </summary>
	public string MultiLanguage(int num)
	{
		string data = string.Empty;
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			data = DataManager.Instance.eData.LanguageData[num].korLanguage;
		}
		else if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			data = DataManager.Instance.eData.LanguageData[num].jarLanguage;
		}
		else
		{
			data = DataManager.Instance.eData.LanguageData[num].engLanguage;
		}
		return data;
	}
}
