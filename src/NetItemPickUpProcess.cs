/*
 * Opens the item-pickup window and fills in the item name and count.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetItemPickUpProcess : MonoBehaviour {

    public GameObject getItemWindowPrefab;
    public Text[] getItemText;

    public void GetItemWindowOpen(string item, int num)
    {
        // Turning the window off first means reactivating it runs its OnEnable again, even if it
        // is already showing.
        if(getItemWindowPrefab.activeSelf)
        {
            getItemWindowPrefab.SetActive(false);
        }

        getItemWindowPrefab.SetActive(true);
        getItemText[0].text = item;
        getItemText[1].text = num.ToString();
    }
}
