/*
 * Handles the main menu buttons. Play animates the logo and window closed and loads scene 1 after
 * 1.35 seconds, and New Game removes the save file first. The other buttons show a video ad or
 * open an external page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.IO;
public class ManageMenu : MonoBehaviour {

    public GameObject Logo;
    public GameObject Window;
    public GameObject GiftStarWindow;
    public Button FreeStar_btn;
    Animator LogoAnim;
    Animator WindowAnim;
    void Start()
    {
        LogoAnim = Logo.GetComponent<Animator>();
        WindowAnim = Window.GetComponent<Animator>();


    }
    public void PlayBtn_press()
    {
        AudioManager.instance.Play("ButtonPress");
        WindowAnim.Play("PressPlay");
        LogoAnim.Play("closeLogo");
        Invoke("LoadLevel", 1.35f);
    }
    
    void LoadLevel()
    {
        Application.LoadLevel(1);
    }
  
    public void FreeStrar_btn()
    {
        AdsManager.Instance.ShowVideoAds();
    }
   
    public void MoreApp_btnPress()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void NewGame_btnpress()
    {
        // After deleting the file the method calls itself. The second call finds no file and loads
        // scene 1, so both branches end in the same load.
        if (File.Exists(Application.persistentDataPath + "/savedGames.nik"))
        {
            File.Delete(Application.persistentDataPath + "/savedGames.nik");
            NewGame_btnpress();
            
        }
        else
        {
            Application.LoadLevel(1);
        }
    }
}
