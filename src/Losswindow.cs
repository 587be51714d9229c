/*
 * Runs the loss window's two ways out of a lost game. Use30 takes 30 stars from PlayerPrefs, and
 * one second later Remove2Row blasts the enemy blocks out of the first two entries of the shared
 * FootarManege.Rows list and clears GameOverFlag. Retry_btnPress deletes the save file and shows a
 * video ad. Half a second later ClearRows destroys the tagged objects in every row, empties the
 * list and loads scene 1. Both paths start the CloseLossWindos animation before their delayed
 * work runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.IO;

public class Losswindow : MonoBehaviour {

    public GameObject DisOBJ;
    public GameObject DisPB;
    public GameObject DisStar;
    public GameObject ClearMessage;
    Animator anim;
     
    void Start ()
    {
        anim = this.gameObject.GetComponent<Animator>();
    }
   
    void Update ()
    {
        // This runs every frame, so ClearMessage is hidden again on each frame this window is
        // active.
        ClearMessage.SetActive(false);
    }

    public void Use30()
    {
        // A missing "star" key counts as 30, so a player with no saved value can pay once. With 45
        // stars the new value is 15, and below 30 nothing happens.
        if (PlayerPrefs.GetInt("star", 30) >= 30)
        {
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star", 30) - 30);
            anim.Play("CloseLossWindos");
            // Invoke finds the method by its name string, so renaming Remove2Row breaks this call
            // without a compile error.
            Invoke("Remove2Row", 1f);
                    
        }
    }

    public void Retry_btnPress()
    {
        // Without a save file this button does nothing: no animation, no ad and no reload.
        if (File.Exists(Application.persistentDataPath + "/savedGames.nik"))
        {
            File.Delete(Application.persistentDataPath + "/savedGames.nik");
            anim.Play("CloseLossWindos");
            AdsManager.Instance.ShowVideoAds();
            Invoke("ClearRows", .5f);
        }
    }

    void ClearRows()
    {
       
        // Children are matched by tag, and children with any other tag are left alone. Destroy is
        // deferred to the end of the frame, so childCount and the indexes j stay stable during the
        // loop.
        for (int i = 0; i < FootarManege.Rows.Count; i++)
        {
            for (int j = 0; j < FootarManege.Rows[i].transform.childCount; j++)
            {
                if (FootarManege.Rows[i].transform.GetChild(j).tag == "Dusman")
                {
                    // Each enemy leaves a DisOBJ effect tinted with its sprite's colour, and the
                    // effect is removed after 2 seconds.
                    GameObject obj = Instantiate(DisOBJ);
                    obj.transform.position = FootarManege.Rows[i].transform.GetChild(j).gameObject.transform.position;
                    AudioManager.instance.Play("EmeyDade");
                    obj.GetComponent<Renderer>().material.color = FootarManege.Rows[i].transform.GetChild(j).gameObject.GetComponent<SpriteRenderer>().color;
                    Destroy(FootarManege.Rows[i].transform.GetChild(j).gameObject);
                    Destroy(obj, 2f);
                }
                else if (FootarManege.Rows[i].transform.GetChild(j).tag == "PB")
                {

                    GameObject obj = Instantiate(DisPB);
                    obj.transform.position = FootarManege.Rows[i].transform.GetChild(j).gameObject.transform.position;
                    AudioManager.instance.Play("EmeyDade");

                    Destroy(FootarManege.Rows[i].transform.GetChild(j).gameObject);
                    Destroy(obj, 2f);
                }

                else if (FootarManege.Rows[i].transform.GetChild(j).tag == "DBall")
                {

                    Destroy(FootarManege.Rows[i].transform.GetChild(j).gameObject);
                   
                }
                else if (FootarManege.Rows[i].transform.GetChild(j).tag == "Star")
                {

                    GameObject obj = Instantiate(DisStar);
                    obj.transform.position = FootarManege.Rows[i].transform.GetChild(j).gameObject.transform.position;
                    AudioManager.instance.Play("EmeyDade");
                    Destroy(FootarManege.Rows[i].transform.GetChild(j).gameObject);
                    Destroy(obj, 2f);
                }
                else if (FootarManege.Rows[i].transform.GetChild(j).tag == "BouncBoll")
                {

                    Destroy(FootarManege.Rows[i].transform.GetChild(j).gameObject);
                }
            }
        }
        AudioManager.instance.Play("CubeBlast");
        // Rows is static and survives the scene load, so it is emptied here to keep the next scene
        // from starting with references to these destroyed rows.
        FootarManege.Rows.Clear();
        Invoke("LoadLevel", 1.5f);
    }

    void LoadLevel()
    {
        Application.LoadLevel(1);
    }

    void Remove2Row()
    {
        // This expects FootarManege.Rows to hold at least two entries. Only Dusman-tagged children
        // of rows 0 and 1 are destroyed; stars, balls and other tags in those rows stay.
        for (int i = 0; i < FootarManege.Rows[0].transform.childCount; i++)
        {
            if (FootarManege.Rows[0].transform.GetChild(i).tag == "Dusman")
            {
                GameObject obj = Instantiate(DisOBJ);
                obj.transform.position = FootarManege.Rows[0].transform.GetChild(i).gameObject.transform.position;
                AudioManager.instance.Play("EmeyDade");
                obj.GetComponent<Renderer>().material.color = FootarManege.Rows[0].transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().color;
                Destroy(FootarManege.Rows[0].transform.GetChild(i).gameObject);
                Destroy(obj, 2f);
            }
        }

        for (int i = 0; i < FootarManege.Rows[1].transform.childCount; i++)
        {
            if (FootarManege.Rows[1].transform.GetChild(i).tag == "Dusman")
            {
                GameObject obj = Instantiate(DisOBJ);
                obj.transform.position = FootarManege.Rows[1].transform.GetChild(i).gameObject.transform.position;
                AudioManager.instance.Play("EmeyDade");
                obj.GetComponent<Renderer>().material.color = FootarManege.Rows[1].transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().color;
                Destroy(FootarManege.Rows[1].transform.GetChild(i).gameObject);
                Destroy(obj, 2f);
            }
        }
        AudioManager.instance.Play("CubeBlast");
        // This runs after the 30 stars were already deducted in Use30. It clears GameOverFlag
        // first, then hides the window.
        FootarManege.GameOverFlag = false;
        this.gameObject.SetActive(false);
    }
}
