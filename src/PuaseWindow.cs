/*
 * Handles the pause menu buttons, each of which resumes time by setting Time.timeScale to 1 and
 * then closes or hides the window. Replay and Home also show a video ad and, after a short delay,
 * load scene 1 or scene 0. Replay first deletes any save file.
 */
using UnityEngine;

public class PuaseWindow : MonoBehaviour {

	
	public void Counti()
    {
        AudioManager.instance.Play("ButtonPress");
        Invoke("CloseWindow", 0.35f);
        GetComponent<Animator>().Play("PuaseWindowClose");
        // Invoke counts scaled time, so the delayed CloseWindow only fires because timeScale is set
        // back to 1 in this same call.
        Time.timeScale = 1;
    }
    void CloseWindow()
    {
        AudioManager.instance.Play("ButtonPress");
        this.gameObject.SetActive(false);
    }
    public void Replay()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/savedGames.nik"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/savedGames.nik");
        }
        AudioManager.instance.Play("ButtonPress");
        Invoke("LoadGame", 0.35f);
        GetComponent<Animator>().Play("PuaseWindowClose");
        Time.timeScale = 1;
       AdsManager.Instance.ShowVideoAds();
    }
    void LoadGame()
    {
        Application.LoadLevel(1);
    }
    public void Home()
    {
        AudioManager.instance.Play("ButtonPress");
        Invoke("LoadMenu", 0.4f);
        GetComponent<Animator>().Play("PuaseWindowClose");
        Time.timeScale = 1;
       
        AdsManager.Instance.ShowVideoAds();
    }
    void LoadMenu()
    {
        Application.LoadLevel(0);
    }

    public void Free_Life_btn()
    {
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
        AdsManager.Instance.ShowVideoAds();
    }
}
