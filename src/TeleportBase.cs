/*
 * Sets up a base scene that has a teleporter. Awake spawns the selected robot at startPoint. Start
 * loads saved data, finds the scene UI by name, plays the arrival effect, loads the inventory and
 * refills the player from stocks through SceneIniProcess. Walking into the trigger opens
 * teleportWindow and baseFx. TelePortGoVillage plays the exit effect, saves data and inventory,
 * and then loads another scene.
 */
using UnityEngine;
using System.Collections;

public class TeleportBase : MonoBehaviour {

    public Transform startPoint;
    private GameObject teleportWindow;
	private GameObject playerMesh;
	private GameObject joystick;
    private GameObject stateWindow;
	private PlayerStatusUIView pView;
	public GameObject baseFx;
	public GameObject telePortFx;
	public bool isDungoen;
	public bool isEnter;
	public GameObject[] robots;
	
    void Awake () {

		// Values 0 to 3 pick the matching robots entry, so the array needs four entries. Any other
		// value spawns no robot.
		switch(PlayerData.Instance.robotSelect){
		case 0: Instantiate (robots[0],startPoint.position,startPoint.rotation);break;
		case 1: Instantiate (robots[1],startPoint.position,startPoint.rotation);break;
		case 2: Instantiate (robots[2],startPoint.position,startPoint.rotation);break;
		case 3: Instantiate (robots[3],startPoint.position,startPoint.rotation);break;
		}

		
		pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();


	}
	
	void Start ()
	{
		DataManager.Load();
        // GameObject.Find matches exact names and skips inactive objects, so these four objects
        // must exist and be active when Start runs.
        stateWindow = GameObject.Find("CharacterStateWindow_Root").gameObject;
        playerMesh = GameObject.Find("battleKebinMesh").gameObject;
		teleportWindow = GameObject.Find ("TeleportWindow_Root").gameObject;
		joystick = GameObject.Find ("Joystick").gameObject;
		telePortFx.SetActive (false);
		// playerMesh and teleportWindow must be assigned before this line, because the coroutine
		// runs up to its first yield at once.
		StartCoroutine(PlayerAppear ());
		CharacterPanel.Instance.SetStateProcess ();
		Inventory.Instance.LoadInventory ();
		SceneIniProcess ();
	    stateWindow.SetActive(false);

	    pView.StatusUiView();
	}

	IEnumerator PlayerAppear () {
		// Starting with isEnter true makes OnTriggerEnter ignore the player until an OnTriggerExit
		// has cleared the flag.
		isEnter = true;
		playerMesh.SetActive (false);
		teleportWindow.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		telePortFx.SetActive(true);
		yield return new WaitForSeconds (1.0f);
		playerMesh.SetActive (true);

	}

	IEnumerator PlayerExit () {
		joystick.SetActive (false);
		teleportWindow.SetActive (false);
		telePortFx.SetActive(true);
		yield return new WaitForSeconds (0.5f);
		playerMesh.SetActive (false);
		yield return new WaitForSeconds (0.8f);
		// Data and inventory are saved before the scene load, 1.3 seconds after the exit starts.
		DataManager.Save();
		Inventory.Instance.SaveInventory ();
		LoadingScreenManager.LoadScene(44);
	}

	
	public void TelePortGoVillage () {
		StartCoroutine(PlayerExit ());
	}
	
	
	void OnTriggerEnter (Collider other) {
		// Dungeon teleporters never open the window on entry. On exit, only the flag and baseFx
		// are reset for them.
		if(other.tag =="Player" && !isEnter && !isDungoen){
			teleportWindow.SetActive (true);
			baseFx.SetActive (true);
			isEnter = true;

		}
	}
	
	void OnTriggerExit (Collider other) {
		if(other.tag == "Player" && isEnter)
		{
			if(!isDungoen)
				teleportWindow.SetActive (false);
			isEnter = false;
			baseFx.SetActive (false);
			
		}
	}
	public void SceneIniProcess () {
		// Option values act as percentages. Example: totalHealth 500 and optionHealth 10 give 500
		// + (int)(500 × 10 × 0.01) = 550, and health starts full.
		PlayerData.Instance.currentMaxHealth = PlayerData.Instance.totalHealth + (int)((float)PlayerData.Instance.totalHealth *CharacterPanel.Instance.optionHealth * 0.01f);
		PlayerData.Instance.currentHealth = PlayerData.Instance.currentMaxHealth;
		// With stamina and oil both at zero, stamina becomes 1 before the clamp and refill.
		if(PlayerData.Instance.currentStamina == 0f && PlayerData.Instance.oil == 0){
			PlayerData.Instance.currentStamina = 1f;
		}

		PlayerData.Instance.currentMaxStamina = PlayerData.Instance.totalStamina + (int)((float)PlayerData.Instance.totalStamina * CharacterPanel.Instance.optionStamina *0.01f);
		if(PlayerData.Instance.currentStamina >= PlayerData.Instance.currentMaxStamina) {
			PlayerData.Instance.currentStamina = PlayerData.Instance.currentMaxStamina;
		}
		if(PlayerData.Instance.currentStamina < PlayerData.Instance.currentMaxStamina){
			int staminaNeeded= 0;
			// Stamina is a float and the cast truncates. For example, 40.7 of 100 gives staminaNeeded 59,
			// and 59 is refilled to make 99.7.
			staminaNeeded = (int)(PlayerData.Instance.currentMaxStamina - PlayerData.Instance.currentStamina);
			// The missing amount comes from stock. For example, max 100, current 40 and oil 25
			// give current 65 and oil 0. Zeroing staminaNeeded makes sure the partial branch below is
			// skipped after a full refill.
			if(staminaNeeded <= PlayerData.Instance.oil){
				PlayerData.Instance.currentStamina += staminaNeeded;
				PlayerData.Instance.oil -= staminaNeeded;
				staminaNeeded = 0;
					
			}
			if(staminaNeeded > PlayerData.Instance.oil) {
				PlayerData.Instance.currentStamina += PlayerData.Instance.oil;
				PlayerData.Instance.oil = 0;
				staminaNeeded = 0;
			}
		}
		
		
		// Boom and bullets follow the stamina pattern, each with its own option percentage and
		// stock. Example: limit 30, currentBoomEx 10 and boom 5 need 20, more than the stock, so
		// currentBoomEx becomes 15 and boom 0.
		PlayerData.Instance.currentLimitBoomEx = PlayerData.Instance.totalMaxBoom + (int)((float)PlayerData.Instance.totalMaxBoom * CharacterPanel.Instance.optionMaxboom *0.01f);
		if(PlayerData.Instance.currentBoomEx >= PlayerData.Instance.currentLimitBoomEx) {
			PlayerData.Instance.currentBoomEx = PlayerData.Instance.currentLimitBoomEx;
		}
		
		if(PlayerData.Instance.currentBoomEx < PlayerData.Instance.currentLimitBoomEx){
			int boomNeeded= 0;
			boomNeeded = PlayerData.Instance.currentLimitBoomEx - PlayerData.Instance.currentBoomEx;
			if(boomNeeded <= PlayerData.Instance.boom){
				PlayerData.Instance.currentBoomEx += boomNeeded;
				PlayerData.Instance.boom -= boomNeeded;
				boomNeeded = 0;
				
			}
			if(boomNeeded > PlayerData.Instance.boom){
				PlayerData.Instance.currentBoomEx += PlayerData.Instance.boom;
				PlayerData.Instance.boom = 0;
				boomNeeded = 0;
				
			}
		}
		PlayerData.Instance.currentLimitBulletEx = PlayerData.Instance.totalMaxBullet + (int)((float)PlayerData.Instance.totalMaxBullet * CharacterPanel.Instance.optionMaxbullet *0.01f);
		if(PlayerData.Instance.currentBulletEx >= PlayerData.Instance.currentLimitBulletEx) {
			PlayerData.Instance.currentBulletEx = PlayerData.Instance.currentLimitBulletEx;
		}
		
		if(PlayerData.Instance.currentBulletEx < PlayerData.Instance.currentLimitBulletEx){
			int bulletNeeded= 0;
			bulletNeeded = PlayerData.Instance.currentLimitBulletEx - PlayerData.Instance.currentBulletEx;
			if(bulletNeeded <= PlayerData.Instance.bullet){
				PlayerData.Instance.currentBulletEx += bulletNeeded;
				PlayerData.Instance.bullet -= bulletNeeded;
				bulletNeeded = 0;
				
			}
			if(bulletNeeded > PlayerData.Instance.bullet) {
				PlayerData.Instance.currentBulletEx += PlayerData.Instance.bullet;
				PlayerData.Instance.bullet = 0;
				bulletNeeded = 0;
				
			}
		}
		// currentHillKitEx has a fixed cap of 2 with no option bonus. Example: currentHillKitEx 0
		// and hillKit 1 need 2, so they end as 1 and 0.
		if(PlayerData.Instance.currentHillKitEx >=2) {
			PlayerData.Instance.currentHillKitEx = 2;
		}
		if(PlayerData.Instance.currentHillKitEx < 2) {
			int hillKitNeeded =0;
			hillKitNeeded = 2 - PlayerData.Instance.currentHillKitEx;
			if(hillKitNeeded <=PlayerData.Instance.hillKit) {
				PlayerData.Instance.currentHillKitEx += hillKitNeeded;
				PlayerData.Instance.hillKit -=hillKitNeeded;
				hillKitNeeded= 0;
			}
			if(hillKitNeeded > PlayerData.Instance.hillKit) {
				PlayerData.Instance.currentHillKitEx += PlayerData.Instance.hillKit;
				PlayerData.Instance.hillKit = 0;
				hillKitNeeded = 0;
			}
			
		}
	}
	
	

}
