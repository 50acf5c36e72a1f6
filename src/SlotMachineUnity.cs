/*
 * Declares serializable data types that Unity can store as fields of scripts and show in the
 * Inspector, covering a slot machine and its lobby: reels and symbols, symbol payout ranges,
 * paylines, bonus visuals, levels, audio, buttons and text displays. They hold only fields and no
 * methods, so other scripts read them. Lobby reads LevelInfo to draw and unlock scene buttons, and
 * UserData reads AudioInfo to pick a clip and volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class ReelInfo
{
	public GameObject reel;
	public SlotInfo[] slotOrder;
	// Quich check to see if the reel is or is not spinning
	public bool spinning;
	
	/// <summary>
	/// Hidden in the Inspector but still serialized, so a value saved with a scene or prefab is
	/// kept.
	/// </summary>
	[HideInInspector]
	public float targetPosition;
}

[System.Serializable]
public class SlotInfo
{
	public int ID;
	public GameObject sprite;
	public Vector2 size;

	public bool canAnimate;

	public bool animating;

	public bool collided;
}

[System.Serializable]
public class IconInfo
{
	public string Name;
	public Sprite sprite;
	public Sprite[] spriteAnimation;

	public float animatedFramesPerSecond;

	public IconType iconType;
	public Frequency frequency;

	/// <summary>
	/// The Range attributes cap the Inspector sliders for xTwo, xThree, xFour and xFive at 5, 50,
	/// 250 and 1000; values set from code are not limited by them.
	/// </summary>
	[Range(0, 5)]
	public float xTwo;

	[Range(0, 50)]
	public float xThree;

	[Range(0, 250)]
	public float xFour;

	[Range(0, 1000)]
	public float xFive;

	[System.Serializable]
	public enum Frequency
	{
		MostCommon, Common, LessCommon, Rare
	}


	[System.Serializable]
	public enum IconType
	{
		Normal, Bonus, Scatter, Wild
	}
}

[System.Serializable]
public class LineInfo
{
	public LineNumbersInfo LineNumbers;
	public Vector3 lineBoxPosition;

	[HideInInspector]
	public Vector3[] anchorPositions;

	[HideInInspector]
	public int[] lineNumbers;

	[HideInInspector]
	public float winningValue;

	[HideInInspector]
	public int winningIconID;
	
	[HideInInspector]
	public int[] winningIconIDs;
	public GameObject lineParent;
	public Color thisColor;
	[HideInInspector]
	public bool winner;
}

[System.Serializable]
public class LineNumbersInfo
{
	public slot firstReel;
	public slot secondReel;
	public slot thirdReel;
	public slot forthReel;
	public slot fifthReel;

	/// <summary>
	/// Each of the five reel fields names one row; with no explicit values, Top, Middle and Bottom
	/// are 0, 1 and 2.
	/// </summary>
	[System.Serializable]
	public enum slot
	{
		Top, Middle, Bottom
	}
}

[System.Serializable]
public class LinesInfo
{
	public Texture lineBlock;
	public Vector2 lineBoxSize;
	public float lineNumberSize;
	public Shader lineShader;
	public float lineWidth;
	
	public LineInfo[] lineInfo;
}

[System.Serializable]
public class BonusItemInfo
{
	public GameObject @object;
	[HideInInspector]
	public float valueOpacity = 0;
}

[System.Serializable]
public class BonusInfo
{
	public GameObject bonusText;
	public GameObject bonusBackground;
	public GameObject bonusInfoParent;
	public TextMesh bonusAmountText;
	
	public Camera bonusCamera;
	
	// Collection of all fade objects
	public BonusItemInfo[] bonusItemInfo;

	// Winning amounts upon completion
	public float[] winningAmounts;

	public SpriteRenderer[] fadeObjects;
}

[System.Serializable]
public class LevelInfo
{
	/// <summary>
	/// Lobby skips entries with a null Icon, and loads sceneName only when levelToUnlock is at most
	/// the saved "Level" value and the Icon's name is not "ComingSoon Logo"; at Level 3, an entry
	/// needing 5 shows a lock and "Level 5" on hover.
	/// </summary>
	public Texture Icon;
	public string sceneName;
	public int levelToUnlock;
	[HideInInspector]
	public bool Locked;
}

[System.Serializable]
public class AudioInfo
{
	public string clipName;
	/// <summary>
	/// Range runs from 0 to 100; UserData scales it to AudioSource.volume, whose range is 0 to 1.
	/// </summary>
	[Range(0, 100)]
	public float audioVolume;
	public AudioClip audioClip;
}

[System.Serializable]
public class ButtonInfo
{
	public GameObject sprite;
	public FunctionType functionType;
	
	/// <summary>
	/// ButtonInfo and DisplayInfo each nest their own FunctionType, so the two enums are distinct
	/// types.
	/// </summary>
	[System.Serializable]
	public enum FunctionType
	{
		Spin, DecreaseLines, IncreaseLines, DecreaseBet, IncreaseBet, PayTable, MaxBet, Settings, Lobby
	}
}

[System.Serializable]
public class DisplayInfo
{
	public TextMesh textObject;
	public FunctionType functionType;
	[System.Serializable]
	public enum FunctionType
	{
		LineCount, BetAmount, TotalBet, TotalWin
	}

}

[System.Serializable]
public class PayoutInfo
{
	public int amount;
	public int ID;
}
