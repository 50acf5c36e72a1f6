using UnityEngine;

public class BGMManager : MonoBehaviour
{ // 이미 생성 된 인스턴스가 있는지를 저장하는 변수 static 변수는 자동으로 null로 초기화된다.
	static BGMManager instance = null;

	// 인스턴스에 접근하기 위한 프로퍼티
	public static BGMManager Instance
	{
		get 
		{ 
            return instance; 
        }
	}

	void Awake()
	{
		// A copy loaded with a later scene hands its clip and volume to the surviving instance and
		// removes itself. If the clip is the same, the music keeps playing without restarting.
		if (instance != null && instance != this)
		{
			// 씬 전환 시에 중복 생성된 오브젝트를 파괴한다.
			if (instance.GetComponent<AudioSource>().clip != GetComponent<AudioSource>().clip)
			{
				instance.GetComponent<AudioSource>().clip = GetComponent<AudioSource>().clip;
				instance.GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume;
				instance.GetComponent<AudioSource>().Play();
			}
			Destroy(this.gameObject);
			return;
		}
		// 인스턴스 변수에 자기 자신의 참조 저장
		instance = this;
		GetComponent<AudioSource>().Play();
		// 씬 전환 시에 이 오브젝트는 파괴되지 않도록 한다. 
		DontDestroyOnLoad(gameObject);
	}
}
