/*
 * Provides sound and music toggles saved in PlayerPrefs under SV and MV, where 1, the default,
 * means on. Start reads both keys to set the button sprites, the static volume values and the
 * background music. Each button then flips its setting and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingWindows : MonoBehaviour {

    public Button M_btn;
    public Button S_btn;
    public Sprite M_on;
    public Sprite M_off;
    public Sprite S_on;
    public Sprite S_off;
    /// <summary>
    /// flag_s and flag_m are true when their setting is off. volume and Mvolume hold the matching 1
    /// or 0, and all four are static, so they are shared by every instance and readable by other
    /// classes.
    /// </summary>
    public static bool flag_s;
    public static bool flag_m;
    public static float volume;
    public static float Mvolume;

    private void Start()
    {
        if (PlayerPrefs.GetInt("SV", 1) == 1)
        {
            flag_s = false;
            S_btn.image.sprite = S_on;
            volume =1;
        }
        else
        {
            S_btn.image.sprite = S_off;
            flag_s = true;
            volume = 0;
        }
        if (PlayerPrefs.GetInt("MV", 1) == 1)
        {
            FindObjectOfType<AudioManager>().MPlay("BG");
            M_btn.image.sprite = M_on;
            flag_m = false;
            Mvolume = 1;
        }
        else
        {
            M_btn.image.sprite = M_off;
            flag_m = true;
            Mvolume = 0;
            FindObjectOfType<AudioManager>().MStop("BG");
        }
    }
    public void sound_Btn()
    {
        AudioManager.instance.Play("ButtonPress");
        // flag_s being true means sound is off, so this branch turns it on. Two presses return
        // both the flag and the stored value to where they started.
        if (flag_s == true)
        {
            volume = 1;
            S_btn.image.sprite = S_on;
            flag_s = false;
            PlayerPrefs.SetInt("SV", 1);
        }
        else
        {
            volume = 0;
            S_btn.image.sprite = S_off;
            flag_s = true;
            PlayerPrefs.SetInt("SV", 0);
        }
    }
    public void music_Btn()
    {
        AudioManager.instance.Play("ButtonPress");
        if (flag_m == true)
        {
            Mvolume = 1;
            FindObjectOfType<AudioManager>().MPlay("BG");
            M_btn.image.sprite = M_on;
            
            flag_m = false;
            PlayerPrefs.SetInt("MV", 1);
        }
        else
        {
            Mvolume = 0;
            FindObjectOfType<AudioManager>().MStop("BG");
            M_btn.image.sprite = M_off;
            flag_m = true;
            PlayerPrefs.SetInt("MV", 0);
        }
    }
    
}
