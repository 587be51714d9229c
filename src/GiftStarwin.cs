/*
 * Closes the gift-star window: Ok_btn_press plays its close animation and CloseGiftStarwin
 * deactivates it.
 */
using UnityEngine;

public class GiftStarwin : MonoBehaviour
{
    public void Ok_btn_press()
    {
        this.gameObject.GetComponent<Animator>().Play("CloseGiftStarWin");
    }
    public void CloseGiftStarwin()
    {
        this.gameObject.SetActive(false);
    }
}
