/*
 * Sells power-ups for stars kept in PlayerPrefs under star, which reads as 30 when unset. The fire
 * ball costs 30 stars and the brick ball 20. A purchase deducts the stars and sets the matching
 * static flag on FootarManege, which the next volley reads when it launches.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireUseWindow : MonoBehaviour
{
    public Button FireBtn;
    public Button BrickBallBtn;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Each frame the buttons are enabled or disabled from the current star count, so a
        // purchase greys out an option the player can no longer afford.
        if (PlayerPrefs.GetInt("star", 30) < 30)
        {
            FireBtn.interactable = false;
        }
        else
        {
            FireBtn.interactable = true;
        }
        if (PlayerPrefs.GetInt("star", 30) < 20)
        {
            BrickBallBtn.interactable = false;
        }
        else
        {
            BrickBallBtn.interactable = true;
        }
    }

    public void Use30StarBtn_press()
    {
        if (PlayerPrefs.GetInt("star", 30) >= 30)
        {
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 30) - 30);
            FootarManege.FireBallFlag = true;

        }
        // The window closes through its animation whether or not the purchase went through.
        this.gameObject.GetComponent<Animator>().Play("CloseFireBalluseWindow");
    }
     /// <summary>
     /// Charges 20 stars and sets the brick ball flag. Buying both power-ups sets both flags, and
     /// the fire ball then takes priority in FootarManege.Fire.
     /// </summary>
     public void Use30StarBtnForBrickBall_press()
    {
        if (PlayerPrefs.GetInt("star", 30) >= 20)
        {
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 30) - 20);
            FootarManege.BrickBallFlag = true;

        }
        this.gameObject.GetComponent<Animator>().Play("CloseFireBalluseWindow");
    }
    /// <summary>
    /// Hides the window and asks AdsManager for a video ad.
    /// </summary>
    public void WatchVideobtn_press()
    {
        this.gameObject.SetActive(false);
        AdsManager.Instance.ShowVideoAds();
    }

    public void close()
    {

        this.gameObject.GetComponent<Animator>().Play("CloseFireBalluseWindow");
    }
    public void DeActive()
    {
       this.gameObject.SetActive(false);
    }

}
