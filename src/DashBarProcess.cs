/*
 * Each frame, fills the dash bar to 1 minus the player's cooldown timer and colors it green when
 * full, yellow above 0.3 and red at or below 0.3 while _isOn, and gray when _isOn is false and the
 * bar is not full.
 */
using UnityEngine;
using UnityEngine.UI;

public class DashBarProcess : MonoBehaviour {

    public Image dashBar;
    PlayerBase pBase;
	
	// Use this for initialization
	void Start ()
    {
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Example: a cooldown value of 0.8 gives a fill of 0.2, which turns red while _isOn is
        // true. A full bar is green whatever _isOn is.
        dashBar.fillAmount = 1f - pBase._coolDownTimer;
        if(dashBar.fillAmount >= 1)
        {
            dashBar.color = Color.green;
        }

        else if(dashBar.fillAmount > 0.3f && dashBar.fillAmount < 1f && pBase._isOn)
        {
            dashBar.color = Color.yellow;
        }

        else if (dashBar.fillAmount <= 0.3f && pBase._isOn)
        {
            dashBar.color = Color.red;
        }

        else if (!pBase._isOn)
        {
            dashBar.color = Color.gray;
        }

    }
}
