/*
 * Each enable replays the GetItemWindow clip from Awake's cached Animation, stopping other clips.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetItemWindowProcess : MonoBehaviour 
{
    Animation _ani;

	void Awake()
	{
        _ani = transform.GetComponent<Animation>();
	}

    void OnEnable()
    {
        _ani.Play("GetItemWindow",PlayMode.StopAll);
    }
}
