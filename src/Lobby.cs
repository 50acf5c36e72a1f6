using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

[System.Serializable] 
[ExecuteInEditMode]
public class Lobby : MonoBehaviour
{
	// Skin holding all of the style information for the lobby.
	public GUISkin menuSkin;
	public GameObject userDataPrefab;
	public LevelInfo[] slotData;
	public Vector2 buttonSize;

	public Texture lockTexture;
	public Vector2 lockSize;
	public Vector2 lockOffset;

	public float collectionAmount;
	public int hoursBetweenCollection;

	// Instance of the General Objects
	public GameObject userData;

	private int menuNumber = 0;

	private float pageOffset = 0;
	private float pageNumber = 0;

	private long lastCollection;
	private System.DateTime lastCollectionDT;

	// Initially Set the Collect Button
	public IEnumerator Start ()
	{
		if (!PlayerPrefs.HasKey("LastCollection"))
			PlayerPrefs.SetString("LastCollection", "0");

		// The stored value is a DateTime in ToBinary form; "0" marks a first run and is replaced
		// by the binary form of default(DateTime).
		lastCollection = long.Parse (PlayerPrefs.GetString ("LastCollection"));
		if (lastCollection == 0)
		{	
			// Set the default collection time to zero so that we know it's the first time logging in.
			// This is important because it allows for a timer to start after starting the game.
			System.DateTime collectTime = new System.DateTime();
			// Because default(DateTime) is year 1, the first-run gap to Now is far above
			// hoursBetweenCollection, so Collect is offered at once.
			lastCollection = collectTime.ToBinary();
			PlayerPrefs.SetString("LastCollection", lastCollection.ToString());
		}
		
		// Converts the binary data into a system date time format which is passed,
		// This way can properly subtract times
		lastCollectionDT = System.DateTime.FromBinary(lastCollection);
		
		// Allows the UserData object to instantiate before calling the function
		yield return new WaitForSeconds(0.1f);
		
		// Reuses a UserData left by an earlier scene; a new one is made only when none is found,
		// so profile state is not duplicated.
		if (GameObject.Find("UserData(Clone)"))
			userData = GameObject.Find("UserData(Clone)");
		
		if (userData == null)
			userData = (GameObject)Instantiate(userDataPrefab, transform.position, transform.rotation);
		// Kept across scene loads, so the chips it holds reach the slot scene and the next lobby.
		DontDestroyOnLoad(userData);
	}
	
	// Draws the collect button and the level selection buttons
	public void OnGUI ()
	{
		GUI.skin = menuSkin;

		if (userData)
		{
			System.TimeSpan timeDeduction = System.DateTime.Now - lastCollectionDT;
			// When hoursBetweenCollection is 0, Collect is always available.
			if (timeDeduction.TotalHours >= hoursBetweenCollection)
			{
				GUI.color = Color.white;

				if (GUI.Button (new Rect(10, Screen.height - 100, 150, 75), "Collect"))
				{
					// The time is saved before coins are added, so a second click in the same
					// frame sees the new time.
					lastCollectionDT = System.DateTime.Now;
					lastCollection = lastCollectionDT.ToBinary();
					PlayerPrefs.SetString("LastCollection", lastCollection.ToString());
					// Passing false applies the coins at once, with no count-up animation.
					userData.GetComponent<UserData>().AddCoins(collectionAmount, false, 0);
				}
			}
			else
			{
				GUI.color = Color.gray;
				GUI.Button (new Rect(10, Screen.height - 100, 150, 75), GetTimeStamp(timeDeduction));
			}
		}

		GUI.color = Color.white;

		// The outer box size is calculated from the variable box size, then placed in a group to center horizontally
		if (slotData.Length > 0)
		{
			// Five buttons fit per page, with 5 units of spacing between and around them; with
			// buttonSize.x 100 this gives 530.
			float groupSize = 5 * buttonSize.x + 30;
			GUI.BeginGroup (new Rect (Screen.width/2 - groupSize/2, 90, groupSize, buttonSize.y + 10), string.Empty, "Box");

			for (int i = 0; i < slotData.Length; i++)
			{
				// Button i sits at i * (width + 5) + 5, so with width 100 button 2 starts at 215.
				Vector2 buttonPosition = new Vector2(buttonSize.x * i + 5 + i * 5, 5);
				// Each page moves the row left by one group width less 5; with groupSize 530, page
				// 1 shifts buttons by 525.
				float pageOffset = groupSize * pageNumber - pageNumber * 5;

				Rect buttonRect = new Rect (buttonPosition.x - pageOffset, buttonPosition.y, buttonSize.x, buttonSize.y);

				if (slotData[i].Icon)
				{
					if (GUI.Button (buttonRect, slotData[i].Icon))
					{
						// Icons named "ComingSoon Logo" never load a scene and never show a lock,
						// whatever the level.
						if (slotData[i].levelToUnlock <= PlayerPrefs.GetInt("Level") && slotData[i].Icon.name != "ComingSoon Logo")
							UnityEngine.SceneManagement.SceneManager.LoadScene(slotData[i].sceneName);
					}

					if (slotData[i].levelToUnlock > PlayerPrefs.GetInt("Level") && slotData[i].Icon.name != "ComingSoon Logo")
					{
						GUI.Label (new Rect(buttonPosition.x - pageOffset + lockOffset.x, buttonPosition.y + lockOffset.y, lockSize.x, lockSize.y), lockTexture);
						// The required level is shown only while the pointer is over a locked
						// button.
						if (buttonRect.Contains(Event.current.mousePosition))
							GUI.Label (new Rect(buttonPosition.x - pageOffset, buttonPosition.y, buttonSize.x, buttonSize.y/2), "Level " + slotData[i].levelToUnlock.ToString());
					}
				}
			}

			GUI.EndGroup ();
		}

		if (GUI.Button (new Rect(75, 90, 40, buttonSize.y + 10), "<"))
		{
			if (pageNumber > 0)
				pageNumber -= 1;
		}

		if (GUI.Button (new Rect(Screen.width - 115, 90, 40, buttonSize.y + 10), ">"))
		{
			// Pages run from 0 to 4, whatever the length of slotData.
			if (pageNumber < 4)
				pageNumber += 1;
		}

	}

	// Determines the time deduction from the collection time to now
	public string GetTimeStamp(System.TimeSpan timeDeduction)
	{
		// Shows time left as 59 minus seconds and 59 minus minutes elapsed, counting down across the
		// hoursBetweenCollection window; with two hours, 0h 10m 5s elapsed shows "01 : 49 : 54".
		int currentSecond = 59 - timeDeduction.Seconds;
		int currentMinute = 59 - timeDeduction.Minutes;
		int currentHour = hoursBetweenCollection - 1 - (int)timeDeduction.TotalHours;

		string timeStamp;
		if (currentHour < 10) timeStamp = "0" + currentHour.ToString();
		else timeStamp = currentHour.ToString();

		if (currentMinute < 10) timeStamp += " : 0" + currentMinute.ToString();
		else timeStamp += " : " + currentMinute.ToString();

		if (currentSecond < 10) timeStamp += " : 0" + currentSecond.ToString();
		else timeStamp += " : " + currentSecond.ToString();

		return timeStamp;
	}
}
