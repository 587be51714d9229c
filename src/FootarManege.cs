using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FootarManege : MonoBehaviour
{
    public static List<GameObject> Rows = new List<GameObject>();
    public static bool StopBallFlag = false;
    public float Speed;
    public GameObject Ball;
    public GameObject FireBall;
    public GameObject BrickBall;
    public GameObject RundomBall;
    public GameObject star;
    public GameObject Row;
    public Transform Ballpostion;
    public GameObject Heandler;
    public GameObject Emey;
    public GameObject LastPopup;
    public GameObject PlushBall;
    public TextMesh Balltext;
    public GameObject BouncBall;
    public Transform Spawn;
    public GameObject FireBallPo;
    public GameObject BrickBallPo;
    public GameObject PuaseWindw;
    public Text Startext;
    public Text BestScoretext;
    public Text Scoretext;
    public GameObject BrickBallWindow;
    public GameObject FireBallWindow;
    public Text BoxCallText;
    public GameObject ClearScreenPopup;
    public Button SpeedUp_btn;
    public Button BrickBall_btn;
    public Button FireBall_btn;
    public Color color1, color2, color3, color4, color5;
    private Rigidbody2D rb;
    int MaxValue = 1;
    int BallCounter;
    float StopBallPo;

    public static int BallScore = 1;
    int MinValue;
    int BoxStock;
    int BoxValue;
    int Randompos;
    int RowStock;
    public static bool GameOverFlag;
    Vector3[] pos = new Vector3[7];
    List<GameObject> CollBAll = new List<GameObject>();
    int TotalBall;
    Vector3 Shootepo;
    public static bool FireBallFlag;
    public static bool BrickBallFlag;
    int BestScore;
    public int Score;
    bool ShooteFlag;
    bool OneTimeGetPosFag;
    bool ClearScreenFlag;
    bool ClearScreenFlag2;
    bool ClearScreenFlag3;

    void Start()
    {

        SaveLoad.color1 = color1;
        SaveLoad.color2 = color2;
        SaveLoad.color3 = color3;
        SaveLoad.color4 = color4;
        SaveLoad.color5 = color5;
        GameControll.BoxCallCount = 0;
        Rows.Clear();
        SaveLoad.Load();
        if (SaveLoad.savedGames.Count > 0)
        {
            for (int i = 0; i < SaveLoad.savedGames.Count; i++)
            {
                GameObject Trow = Instantiate(Row);
                Trow.transform.position = new Vector2(0F, SaveLoad.savedGames[i].Y);
                for (int j = 0; j < SaveLoad.savedGames[i].ChildList.Count; j++)
                {
                    if (SaveLoad.savedGames[i].ChildList[j].Tag == "Dusman")
                    {
                        GameObject Tem = Instantiate(Emey);
                        Tem.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        Tem.transform.Find("Text").GetComponent<TextMesh>().text = SaveLoad.savedGames[i].ChildList[j].Value;
                        Tem.transform.Find("Text").GetComponent<TextMesh>().fontSize = ManasgeTextSize(Tem.transform.Find("Text").GetComponent<TextMesh>().text);
                        Tem.GetComponent<SpriteRenderer>().color = SetColor(SaveLoad.savedGames[i].ChildList[j].Color);
                        Animator am = Tem.GetComponent<Animator>();
                        am.Play("LoadState");
                        Tem.transform.SetParent(Trow.transform);
                    }
                    else if (SaveLoad.savedGames[i].ChildList[j].Tag == "PB")
                    {
                        GameObject Tem = Instantiate(PlushBall);
                        Tem.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        Tem.transform.SetParent(Trow.transform);
                    }
                    else if (SaveLoad.savedGames[i].ChildList[j].Tag == "DBall")
                    {
                        GameObject Tem = Instantiate(RundomBall);
                        Tem.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        Tem.transform.SetParent(Trow.transform);
                    }
                    else if (SaveLoad.savedGames[i].ChildList[j].Tag == "Star")
                    {
                        GameObject Tem = Instantiate(star);
                        Tem.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        Tem.transform.SetParent(Trow.transform);
                    }
                    else if (SaveLoad.savedGames[i].ChildList[j].Tag == "BouncBoll")
                    {
                        GameObject Tem = Instantiate(BouncBall);
                        Tem.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        Tem.transform.SetParent(Trow.transform);
                    }

                }
                if (Trow.transform.position==new Vector3(0,-3.216F,0)&& Trow.transform.childCount!=0)
                {
                    for (int t = 0; t < Trow.transform.childCount; t++)
                    {
                        if (Trow.transform.GetChild(t).tag=="Dusman")
                        {
                            Animator am = Trow.transform.GetChild(t).gameObject.GetComponent<Animator>();
                            am.Play("WorningAnim");
                        }
                        else
                        {
                            Destroy(Trow.transform.GetChild(t).gameObject);
                        }
                    }

                }
                else if (Trow.transform.position == new Vector3(0, -4.092999f, 0) && Trow.transform.childCount != 0)
                {
                    LastPopup.SetActive(true);
                    GameOverFlag = true;
                    if (Score > BestScore)
                    {
                        PlayerPrefs.SetInt("BestScore", Score);
                        BestScore = Score;
                    }

                }
                else
                {
                    GameOverFlag = false;
                    StopBallFlag = false;
                }

                Rows.Add(Trow);

            }
            StopBallPo = PlayerPrefs.GetFloat("BallPo", 0);
            BallScore = PlayerPrefs.GetInt("TBall", 1);
            Score = PlayerPrefs.GetInt("Score", 1);
        }
        else
        {
            BallScore = 1;
            Score = 0;
            GameOverFlag = false;
            StopBallFlag = false;
            LastPopup.SetActive(false);

            Invoke("CreateEmey", 1.3F);

        }
        BestScore = PlayerPrefs.GetInt("BestScore", 0);
        Heandler.SetActive(false);
        pos[0] = new Vector3(-2.62F, 3.94F, 1);
        pos[1] = new Vector3(-1.746F, 3.94F, 1);
        pos[2] = new Vector3(-0.873F, 3.94F, 1);
        pos[3] = new Vector3(0F, 3.94F, 1);
        pos[4] = new Vector3(0.873F, 3.94F, 1);
        pos[5] = new Vector3(1.746F, 3.94F, 1);
        pos[6] = new Vector3(2.62F, 3.94F, 1);
    }
    // Update is called once per frame
    void Update()
    {
        ClearEmptyRow();
        if (Rows.Count == 0 && ClearScreenFlag3)
        {
            ClearScreenFlag3 = false;
            ClearScreenFlag2 = true;
        }
        if (ClearScreenFlag2)
        {
            ClearScreenFlag2 = false;
            ClearScreenPopup.SetActive(true);
        }
        if (!OneTimeGetPosFag)
       {
            bool check = false;
            for (int i = 0; i < CollBAll.Count; i++)
            {
                CollBAll[i].transform.localPosition = Vector3.Lerp(CollBAll[i].gameObject.transform.localPosition, new Vector2(StopBallPo, -3.9457F), Time.deltaTime * 8F);
                if (CollBAll[i].transform.position == new Vector3(StopBallPo, -3.9457F, 0F))
                {
                    if (check)
                    {
                        Destroy(CollBAll[i].gameObject);
                        CollBAll.RemoveAt(i);
                    }
                    check = true;
                }
            }

       }
        Startext.text = PlayerPrefs.GetInt("star", 30).ToString();
        Scoretext.text = Score.ToString();
        BestScoretext.text = "Best Score:" + BestScore;
        BoxCallText.text = GameControll.BoxCallCount.ToString();
        FireBallPo.SetActive(FireBallFlag);
        BrickBallPo.SetActive(BrickBallFlag);

        if (!StopBallFlag && !GameOverFlag)
        {
            Balltext.gameObject.SetActive(true);
            Balltext.text = BallScore.ToString();
            SpeedUp_btn.gameObject.SetActive(false);
            FireBall_btn.interactable = true;
            BrickBall_btn.interactable = true;
            if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Began))
            {
                ShooteFlag = true;
                Heandler.SetActive(true);

            }
            else
            {
                Ballpostion.transform.position = Vector3.Lerp(Ballpostion.gameObject.transform.localPosition, new Vector2(StopBallPo, -3.923F), Time.deltaTime * 8F);
            }
            if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended) && ShooteFlag)
            {
                StopBallFlag = true;
                Shootepo = Spawn.transform.forward;
                StartCoroutine("Fire");
                ShooteFlag = false;
                BallCounter = 0;
                Heandler.SetActive(false);

                FireBall_btn.interactable = false;
                BrickBall_btn.interactable = false;

            }
        }
        else
        {
            Balltext.gameObject.SetActive(false);
        }
        ClearScreenManagePopup();
    }
    void SpeedBtnActivat()
    {
        SpeedUp_btn.gameObject.SetActive(true);
    }
    IEnumerator Fire()
    {
        AudioManager.instance.Play("ShooteBall");
        ClearScreenFlag3 = true;
        bool brikfaestflag = true;
        TotalBall = BallScore;
        Invoke("SpeedBtnActivat", 5.0F);
        OneTimeGetPosFag = true;
        foreach (var item in CollBAll)
        {
            Destroy(item);
        }
        CollBAll.Clear();
        if (FireBallFlag)
        {
            GameObject pelt = Instantiate(FireBall, Spawn.position, Spawn.rotation);
            rb = pelt.GetComponent<Rigidbody2D>();
            rb.AddForce(Shootepo * Speed);
        }
        else if (BrickBallFlag)
        {
            for (int i = 0; i < TotalBall + 1; i++)
            {
                if (brikfaestflag)
                {
                    GameObject pelt = Instantiate(BrickBall, Spawn.position, Spawn.rotation);
                    rb = pelt.GetComponent<Rigidbody2D>();
                    rb.AddForce(Shootepo * Speed);
                    brikfaestflag = false;
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    GameObject pelt = Instantiate(Ball, Spawn.position, Spawn.rotation);
                    rb = pelt.GetComponent<Rigidbody2D>();
                    rb.AddForce(Shootepo * Speed);
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        else
        {
            for (int i = 0; i < TotalBall; i++)
            {
                GameObject pelt = Instantiate(Ball, Spawn.position, Spawn.rotation);
                rb = pelt.GetComponent<Rigidbody2D>();
                rb.AddForce(Shootepo * Speed);
                yield return new WaitForSeconds(0.1f);
            }

        }

    }
    void ClearEmptyRow()
    {
        for (int i = 0; i < Rows.Count; i++)
        {
            if (Rows[i].transform.childCount == 0)
            {
                Destroy(Rows[i]);
                Rows.RemoveAt(i);
            }
        }
    }
    Color SetColor(int no)
    {
        switch (no)
        {
            case 1:
                return color1;
            case 2:
                return color2;
            case 3:
                return color3;
            case 4:
                return color4;
            case 5:
                return color5;
            default:
                return color1;

        }
    }
    int ManasgeTextSize(string text)
    {
        if (Int32.Parse(text) < 100)
        {
            return 110;
        }
        else if (Int32.Parse(text) < 1000)
        {
            return 80;
        }
        else if (Int32.Parse(text) < 10000)
        {
            return 60;
        }
        else if (Int32.Parse(text) < 100000)
        {
            return 50;
        }
        else if (Int32.Parse(text) < 1000000)
        {
            return 40;
        }
        return 0;
    }
    public void CreateEmey()
    {
        Score++;
        if (Score < 3)
        {
            BoxStock = 2;
        }
        else if (Score > 3 && Score < 10)
        {
            BoxStock = Random.Range(4, 7);
        }
        else if (Score > 10 && Score < 50)
        {
            BoxStock = Random.Range(5, 7);
        }
        else if (Score > 50 && Score < 100)
        {
            BoxStock = Random.Range(6, 7);
        }
        else if (Score > 100)
        {
            BoxStock = Random.Range(7, 7);
        }
        GameObject TRow = Instantiate(Row);
        TRow.transform.position = new Vector2(0F, 3.8F);
        List<int> posarr = new List<int>();
        bool Bchack = true;
        bool Echack = true;
        for (int i = 0; i < BoxStock; i++)
        {
            Randompos = UniqueRandomInt(0, 7, posarr);
            int Tem = Random.Range(0, 15);
            if (Bchack)
            {
                Bchack = false;
                GameObject Em = Instantiate(Emey);
                Em.transform.position = pos[Randompos];
                Animator am = Em.GetComponent<Animator>();
                am.Play("CreatePrefabsAnim");
                Em.GetComponent<SpriteRenderer>().color = SetColor(Random.Range(1, 6));
                Em.transform.Find("Text").GetComponent<TextMesh>().text = Score.ToString();
                Em.transform.Find("Text").GetComponent<TextMesh>().fontSize = ManasgeTextSize(Em.transform.Find("Text").GetComponent<TextMesh>().text);
                Em.transform.SetParent(TRow.transform);
            }
            else if (Echack)
            {
                Echack = false;
                MaxValue++;
                GameObject Em = Instantiate(PlushBall);
                Em.transform.position = pos[Randompos];
                Em.transform.SetParent(TRow.transform);
            }


            else if (Tem == 1 || Tem == 3 || Tem == 4 || Tem == 8 || Tem == 10 || Tem == 11 || Tem == 12 || Tem == 14 || Tem == 15 || Tem == 9 || Tem == 13 || Tem == 2)
            {
                GameObject Em = Instantiate(Emey);
                Em.transform.position = pos[Randompos];
                Animator am = Em.GetComponent<Animator>();
                am.Play("CreatePrefabsAnim");
                Em.GetComponent<SpriteRenderer>().color = SetColor(Random.Range(1, 6));
                Em.transform.Find("Text").GetComponent<TextMesh>().text = Score.ToString();
                Em.transform.Find("Text").GetComponent<TextMesh>().fontSize = ManasgeTextSize(Em.transform.Find("Text").GetComponent<TextMesh>().text);
                Em.transform.SetParent(TRow.transform);
            }
            else if (Tem == 5)
            {
                GameObject Em = Instantiate(BouncBall);
                Em.transform.position = pos[Randompos];
                Em.transform.SetParent(TRow.transform);
            }
            else if (Tem == 6)
            {
                GameObject Em = Instantiate(RundomBall);
                Em.transform.position = pos[Randompos];
                Em.transform.SetParent(TRow.transform);
            }
            else if (Tem == 7)
            {
                GameObject Em = Instantiate(star);
                Em.transform.position = pos[Randompos];
                Em.transform.SetParent(TRow.transform);
            }

        }
        Rows.Add(TRow);

    }
    public int UniqueRandomInt(int min, int max, List<int> arr)
    {
        int val = Random.Range(min, max);
        while (arr.Contains(val))
        {
            val = Random.Range(min, max);
        }
        arr.Add(val);
        return val;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ball" || collision.gameObject.tag == "Ball3")
        {
            if (OneTimeGetPosFag)
            {
                StopBallPo = collision.gameObject.transform.position.x;
                PlayerPrefs.SetFloat("BallPo", StopBallPo);
                OneTimeGetPosFag = false;
            }
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            CollBAll.Add(collision.gameObject);
            BallCounter += 1;
            if (BallCounter == TotalBall && StopBallFlag)
            {
                foreach (GameObject item in Rows)
                {
                    item.transform.position = new Vector2(0, item.transform.position.y - 0.877F);
                    if (item.transform.position == new Vector3(0, -3.216F, 0) && item.transform.childCount != 0)
                    {
                        for (int t = 0; t < item.transform.childCount; t++)
                        {
                            if (item.transform.GetChild(t).tag == "Dusman")
                            {
                                Animator am = item.transform.GetChild(t).gameObject.GetComponent<Animator>();
                                am.Play("WorningAnim");
                            }
                            else
                            {
                                Destroy(item.transform.GetChild(t).gameObject);
                            }
                        }

                    }
                    else if (item.transform.position == new Vector3(0, -4.092999f, 0) && item.transform.childCount != 0)
                    {
                        LastPopup.SetActive(true);
                        GameOverFlag = true;
                        if (Score > BestScore)
                        {
                            PlayerPrefs.SetInt("BestScore", Score);
                            BestScore = Score;
                        }

                    }
                }
                StopBallFlag = false;

                Time.timeScale = 1;
                CreateEmey();
                SaveLoad.Save();
                PlayerPrefs.SetInt("TBall", BallScore);
                PlayerPrefs.SetInt("Score", Score);
            }
        }
        else if (collision.gameObject.tag == "FireBall")
        {
            StopBallPo = collision.gameObject.transform.position.x;
            PlayerPrefs.SetFloat("BallPo", StopBallPo);
            Destroy(collision.gameObject);
            FireBallFlag = false;
            BrickBallFlag = false;
            if (StopBallFlag)
            {
                foreach (GameObject item in Rows)
                {
                    item.transform.position = new Vector2(0, item.transform.position.y - 0.877F);
                    if (item.transform.position == new Vector3(0, -3.216F, 0) && item.transform.childCount != 0)
                    {
                        for (int t = 0; t < item.transform.childCount; t++)
                        {
                            if (item.transform.GetChild(t).tag == "Dusman")
                            {
                                Animator am = item.transform.GetChild(t).gameObject.GetComponent<Animator>();
                                am.Play("WorningAnim");
                            }
                            else
                            {
                                Destroy(item.transform.GetChild(t).gameObject);
                            }
                        }

                    }
                    else if (item.transform.position == new Vector3(0, -4.092999f, 0) && item.transform.childCount != 0)
                    {
                        LastPopup.SetActive(true);
                        GameOverFlag = true;
                        if (Score > BestScore)
                        {
                            PlayerPrefs.SetInt("BestScore", Score);
                            BestScore = Score;
                        }

                    }
                }
                StopBallFlag = false;

                Time.timeScale = 1;
                CreateEmey();
            }

        }
        else if (collision.gameObject.tag == "BB")
        {
            collision.gameObject.tag = "Ball2";
            collision.gameObject.GetComponent<Renderer>().material.color = Color.white;

        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {

    }

    public void Puase_Btn()
    {
        AudioManager.instance.Play("ButtonPress");
        PuaseWindw.SetActive(true);
        Invoke("OpanWindow", 0.4F);

    }
    void OpanWindow()
    {
        Time.timeScale = 0;
    }
    public void SpeedBtnPress()
    {
        AudioManager.instance.Play("ButtonPress");
        Time.timeScale = 1.5F;
    }

    void ClearScreenManagePopup()
    {
        foreach (var item in Rows)
        {
            for (int i = 0; i < item.transform.childCount; i++)
            {
                if (item.transform.GetChild(i).tag == "Dusman")
                {
                    ClearScreenFlag = false;
                    return;
                }
                else
                {
                    ClearScreenFlag = true;
                }
            }
        }
        if (ClearScreenFlag&&ClearScreenFlag3)
        {
            ClearScreenFlag = false;
            ClearScreenFlag3 = false;
            ClearScreenPopup.SetActive(true);

        }
    }
    public void FireBall_btnPress()
    {
        AudioManager.instance.Play("ButtonPress");
        FireBallWindow.SetActive(true);
    }
    public void BrickBall_btnPress()
    {
        AudioManager.instance.Play("ButtonPress");
        BrickBallWindow.SetActive(true);
    }

}
