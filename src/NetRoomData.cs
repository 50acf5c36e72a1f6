using UnityEngine;
using UnityEngine.UI;   // Text 오브젝트 system.

/// <summary>
/// One room-list row. The lobby sets the three fields, then calls DispRoomData; for example, 1 of 2
/// players shows "1/2".
/// </summary>
public class NetRoomData : MonoBehaviour
{
	[HideInInspector]
	public int connectPlayer;    // 현재 들어가 있는 유저의 수
	[HideInInspector]
	public int maxPlayer;        // 룸에 들어갈수 있는 최대 User
	[HideInInspector]
	public string roomName = string.Empty;

	public Text textRoomName;  // Room 이름 Text
	public Text textConnectInfo; // connect user info

	public void DispRoomData()
	{
		textRoomName.text = roomName;
		// 0/10 형태로 번역
		textConnectInfo.text = connectPlayer.ToString() + "/" + maxPlayer.ToString();
	}
}
