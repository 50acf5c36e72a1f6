/*
 * Each animal tile picks its sprite from ClipName at start. While the left mouse button is held, a
 * raycast from the pointer that hits this tile while it is not falling hands the tile to the
 * PuzzleManager through AddLink, and releasing the button calls ResetLink. DestroyAnimal schedules
 * two steps. Hide turns the sprite invisible and spawns the Effect prefab playing the animal's
 * clip. Remove then calls DeleteAnimal and RebornAnimal on the manager and destroys the tile.
 * Sprite and sound are only set for ClipName values char01 to char06, which index sprites and
 * aClips from 0 to 5.
 */
using UnityEngine;

public class Animal : MonoBehaviour
{
    public AudioClip[] aClips;
    public string ClipName;
    public int Index;
    public GameObject Effect;

    //Animal 중복 방지용
    PuzzleManager manager;
    GameObject Touched;
    public SpriteRenderer sp;
    public Sprite[] sprites;

    void Start()
    {
        // This overwrites any renderer assigned in the inspector, so the tile must carry its own
        // SpriteRenderer.
        sp = GetComponent<SpriteRenderer>();
        // char01 to char06 map to sprites[0] to sprites[5]; any other ClipName leaves the
        // renderer's current sprite in place.
        if (ClipName == "char01")
        {
            sp.sprite = sprites[0]; 
        }
        if (ClipName == "char02")
        {
            sp.sprite = sprites[1];
        }
        if (ClipName == "char03")
        {
            sp.sprite = sprites[2];
        }
        if (ClipName == "char04")
        {
            sp.sprite = sprites[3];
        }
        if (ClipName == "char05")
        {
            sp.sprite = sprites[4];
        }
        if (ClipName == "char06")
        {
            sp.sprite = sprites[5];
        }
        // This looks up the scene object named "PuzzleManager" once; without it, GetComponent runs
        // on null and Start throws.
        manager = GameObject.Find("PuzzleManager").GetComponent<PuzzleManager>();
        // The tile needs a direct child named "Touched"; TouchEffect shows and hides it.
        Touched = transform.FindChild("Touched").gameObject;
    }

    /// <summary>
    /// Every tile runs this each frame. The vertical velocity is cast to int, which truncates
    /// toward zero, so a speed of -0.8 counts as resting and allows a touch while -1.2 does not.
    /// </summary>
    void Update()
    {
        //마우스를 누른 채 유지하고 있으면
        if (Input.GetMouseButton(0))
        {
            //터치 포지션 값을 얻어온다.
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //RayCast와 충돌체를  저장시킬 오브젝트 변수 참조.
            RaycastHit hit;
            //이동하고 있을때는 터치해도 소리가 나지 않도록 y값이 0일때만 올수있음
            if((int)GetComponent<Rigidbody>().velocity.y == 0 &&
                Physics.Raycast(touchPosition, Vector3.forward, out hit, 100.0f))
                //Ray에 맞은 오브젝트가 자신인지 비교
                if (hit.collider.gameObject == this.gameObject)
                {
                    // This fires on every frame the button stays held over this tile, not once per
                    // press.
                    manager.AddLink(gameObject);
                }
        } else
        {
            // Each tile calls this on every frame the button is up, so the manager receives one
            // ResetLink per tile per frame.
            manager.ResetLink();
        }
    }

    /// <summary>
    /// Both delays count in seconds from this call. removeDelay should exceed hideDelay, because
    /// once Remove destroys the object, a Hide still pending never runs.
    /// </summary>
    public void DestroyAnimal(float hideDelay, float removeDelay)
    {
        Invoke("Hide", hideDelay);
        Invoke("Remove", removeDelay);
    }

    void Hide()
    {
        //사라지게 하기
        GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        // The effect spawns at localPosition, which matches the world position only when the
        // tile's parent sits at the origin. PlayOneShot plays the clip passed to it, independent
        // of the clip field set just before.
        if (ClipName == "char01")
        {
            //Destroy Animal의 Hide()메서드가 호출될 때
            //파티클 프리팹(빵껑~하는거)도 함께 생성	
            GameObject effect = Instantiate(Effect, transform.localPosition, Quaternion.identity) as GameObject;
            //프리팹 내부에서 AudioSource컴포넌트를 찾아 할당된 AudioClip 재생(빵껑하는소리)
            //mouse소리
            effect.GetComponent<AudioSource>().clip = aClips[0];
            effect.GetComponent<AudioSource>().PlayOneShot(aClips[0]);
        }
        else if (ClipName == "char02")
        {
            
            GameObject effect = Instantiate(Effect, transform.localPosition, Quaternion.identity) as GameObject;
            //dog소리
            effect.GetComponent<AudioSource>().clip = aClips[1];
            effect.GetComponent<AudioSource>().PlayOneShot(aClips[1]);
        }
        else if (ClipName == "char03")
        {
            
            GameObject effect = Instantiate(Effect, transform.localPosition, Quaternion.identity) as GameObject;
            //고양이 소리
            effect.GetComponent<AudioSource>().clip = aClips[2];
            effect.GetComponent<AudioSource>().PlayOneShot(aClips[2]);
        }
        else if (ClipName == "char04")
        {
            
            GameObject effect = Instantiate(Effect, transform.localPosition, Quaternion.identity) as GameObject;
            //기린 소리
            effect.GetComponent<AudioSource>().clip = aClips[3];
            effect.GetComponent<AudioSource>().PlayOneShot(aClips[3]);
        }

        else if (ClipName == "char05")
        {
            
            GameObject effect = Instantiate(Effect, transform.localPosition, Quaternion.identity) as GameObject;
            //하마 소리
            effect.GetComponent<AudioSource>().clip = aClips[4];
            effect.GetComponent<AudioSource>().PlayOneShot(aClips[4]);
        }

        else if (ClipName == "char06")
        {
            
            GameObject effect = Instantiate(Effect, transform.localPosition, Quaternion.identity) as GameObject;
            //원숭이 소리
            effect.GetComponent<AudioSource>().clip = aClips[5];
            effect.GetComponent<AudioSource>().PlayOneShot(aClips[5]);
        }
    }

    /// <summary>
    /// The manager gets the live object before Destroy; Destroy only takes effect at the end of the
    /// frame, so the reference stays valid during both calls.
    /// </summary>
    void Remove()
    {
        //Cache된 Animal list를 제거해주는 PuzzleManager의 DeleteAnimal()메서드 호출
        manager.DeleteAnimal(gameObject);
        manager.RebornAnimal(gameObject);

        //Animal Destroy
        Destroy(gameObject);
    }

    /// <summary>
    /// Passing true shows the Touched child and false hides it.
    /// </summary>
    void TouchEffect(bool active)
    {

        Touched.SetActive(active);

    }
}
