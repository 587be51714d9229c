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
        Invoke("CloseW", 0.35f);
        Animator anim = GetComponent<Animator>();
        anim.Play("PuaseWindowClose");
        // Invoke counts scaled time, so the delayed CloseW only fires because timeScale is set
        // back to 1 in this same call.
        Time.timeScale = 1;
    }
    void CloseW()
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
        Invoke("rp", 0.35f);
        Animator anim = GetComponent<Animator>();
        anim.Play("PuaseWindowClose");
        Time.timeScale = 1;
       AdsManager.Instance.ShowVideoAds();
    }
    void rp()
    {
        Application.LoadLevel(1);
    }
    public void Home()
    {
        AudioManager.instance.Play("ButtonPress");
        Invoke("H", 0.4f);
        Animator anim = GetComponent<Animator>();
        anim.Play("PuaseWindowClose");
        Time.timeScale = 1;
       
        AdsManager.Instance.ShowVideoAds();
    }
    void H()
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
