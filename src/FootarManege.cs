/*
 * Runs the turn loop of a row-dropping block shooter. It spawns or restores rows of blocks and
 * pickups, fires a volley of balls when a touch is released, and collects the balls as they hit
 * this object. When the volley ends, it moves every row down one step and adds a new row. Rows and
 * most flags are static so that the purchase window and the projectile scripts can read and set
 * them. Start rebuilds a saved board or schedules the first row. Update drives aiming, ball
 * gathering, the HUD and the clear-screen popup, and OnCollisionEnter2D ends each volley and
 * saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FootarManege : MonoBehaviour
{
    /// <summary>
    /// Every live row object. Rows parent their blocks and pickups, so moving a row moves its
    /// contents. Because the list is static it outlives a scene load, which is why Start clears it.
    /// </summary>
    public static List<GameObject> Rows = new List<GameObject>();
    /// <summary>
    /// True from touch release until the volley ends. While it is set, aiming and firing are
    /// blocked and the power-up buttons stay disabled.
    /// </summary>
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
    /// <summary>
    /// Counts balls tagged Ball or Ball3 that have landed in the current volley; the volley ends
    /// when it equals TotalBall.
    /// </summary>
    int BallCounter;
    /// <summary>
    /// X position where the first ball of the last volley landed. The launch marker and the
    /// gathered balls move there, and the value is saved as BallPo.
    /// </summary>
    float StopBallPo;

    /// <summary>
    /// Balls per volley. GameControll raises it when a PB pickup is touched, and it is saved as
    /// TBall.
    /// </summary>
    public static int BallScore = 1;
    int MinValue;
    /// <summary>
    /// Item count for the row that CreateEmey builds. It keeps its value between calls, which
    /// matters when no score band matches.
    /// </summary>
    int BoxStock;
    int BoxValue;
    int Randompos;
    int RowStock;
    public static bool GameOverFlag;
    /// <summary>
    /// Seven column slots for new row items, 0.873 apart, from x -2.62 to 2.62.
    /// </summary>
    Vector3[] pos = new Vector3[7];
    /// <summary>
    /// Landed balls that Update slides to the landing point. Any that reach the point after one is
    /// already there are destroyed, and the rest are destroyed at the next shot.
    /// </summary>
    List<GameObject> CollBalls = new List<GameObject>();
    /// <summary>
    /// Copy of BallScore taken when a volley starts, so pickups collected mid-volley only change
    /// the next volley.
    /// </summary>
    int TotalBall;
    Vector3 ShootDirection;
    /// <summary>
    /// Set by FireUseWindow after stars are spent. Both flags are cleared when a fire ball returns,
    /// and the brick flag also clears when a brick ball hits anything.
    /// </summary>
    public static bool FireBallFlag;
    public static bool BrickBallFlag;
    int BestScore;
    public int Score;
    /// <summary>
    /// Set on touch begin, so only a touch that began while the game was ready can fire on release.
    /// </summary>
    bool ShooteFlag;
    /// <summary>
    /// True from a shot until the first ball lands. While it is true the landing x is not known
    /// yet, so Update does not gather balls.
    /// </summary>
    bool OneTimeGetPosFlag;
    /// <summary>
    /// ClearScreenFlag means the last scan found rows with no blocks. ClearScreenFlag3 means a
    /// volley was fired since the popup last opened, which limits the popup to once per volley.
    /// ClearScreenFlag2 is a one-frame relay that opens the popup when all rows are gone.
    /// </summary>
    bool ClearScreenFlag;
    bool ClearScreenFlag2;
    bool ClearScreenFlag3;

    /// <summary>
    /// Copies the inspector colors to SaveLoad, then either rebuilds the saved board row by row or,
    /// when nothing is saved, resets the run and spawns the first row after 1.3 seconds.
    /// </summary>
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
                // Each row is rebuilt at its saved height with x 0. Each saved child is recreated
                // from the prefab matching its tag, and children with any other tag are skipped.
                GameObject row = Instantiate(Row);
                row.transform.position = new Vector2(0F, SaveLoad.savedGames[i].Y);
                for (int j = 0; j < SaveLoad.savedGames[i].ChildList.Count; j++)
                {
                    if (SaveLoad.savedGames[i].ChildList[j].Tag == "Dusman")
                    {
                        GameObject child = Instantiate(Emey);
                        child.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        child.transform.Find("Text").GetComponent<TextMesh>().text = SaveLoad.savedGames[i].ChildList[j].Value;
                        // Font size comes from the number's digit count, as for new blocks. Loaded
                        // blocks play LoadState instead of the spawn animation.
                        child.transform.Find("Text").GetComponent<TextMesh>().fontSize = ManageTextSize(child.transform.Find("Text").GetComponent<TextMesh>().text);
                        child.GetComponent<SpriteRenderer>().color = GetColor(SaveLoad.savedGames[i].ChildList[j].Color);
                        child.GetComponent<Animator>().Play("LoadState");
                        child.transform.SetParent(row.transform);
                    }
                    else if (SaveLoad.savedGames[i].ChildList[j].Tag == "PB")
                    {
                        GameObject child = Instantiate(PlushBall);
                        child.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        child.transform.SetParent(row.transform);
                    }
                    else if (SaveLoad.savedGames[i].ChildList[j].Tag == "DBall")
                    {
                        GameObject child = Instantiate(RundomBall);
                        child.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        child.transform.SetParent(row.transform);
                    }
                    else if (SaveLoad.savedGames[i].ChildList[j].Tag == "Star")
                    {
                        GameObject child = Instantiate(star);
                        child.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        child.transform.SetParent(row.transform);
                    }
                    else if (SaveLoad.savedGames[i].ChildList[j].Tag == "BouncBoll")
                    {
                        GameObject child = Instantiate(BouncBall);
                        child.transform.position = new Vector2(SaveLoad.savedGames[i].ChildList[j].X, SaveLoad.savedGames[i].ChildList[j].Y);
                        child.transform.SetParent(row.transform);
                    }

                }
                // Rows start at y 3.8 and move down 0.877 per turn. After 8 moves a row sits at
                // -3.216, the last safe line, and after 9 it reaches the losing line (3.8 - 9 ×
                // 0.877 = -4.093). On the last safe line, blocks play a warning and pickups are
                // removed. Unity's Vector3 equality tolerates tiny float error, which these
                // exact-looking checks rely on.
                if (row.transform.position==new Vector3(0,-3.216F,0)&& row.transform.childCount!=0)
                {
                    for (int t = 0; t < row.transform.childCount; t++)
                    {
                        if (row.transform.GetChild(t).tag=="Dusman")
                        {
                            row.transform.GetChild(t).gameObject.GetComponent<Animator>().Play("WorningAnim");
                        }
                        else
                        {
                            Destroy(row.transform.GetChild(t).gameObject);
                        }
                    }

                }
                else if (row.transform.position == new Vector3(0, -4.092999f, 0) && row.transform.childCount != 0)
                {
                    // A row with items on the losing line ends the game and stores a new best
                    // score.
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

                Rows.Add(row);

            }
            // Landing x, ball count and score are restored only when a saved board exists, with
            // defaults used for missing keys.
            StopBallPo = PlayerPrefs.GetFloat("BallPo", 0);
            BallScore = PlayerPrefs.GetInt("TBall", 1);
            Score = PlayerPrefs.GetInt("Score", 1);
        }
        else
        {
            // A fresh run starts at score 0, and CreateEmey raises it to 1 for the first row.
            BallScore = 1;
            Score = 0;
            GameOverFlag = false;
            StopBallFlag = false;
            LastPopup.SetActive(false);

            Invoke("CreateEmey", 1.3F);

        }
        BestScore = PlayerPrefs.GetInt("BestScore", 0);
        // The aiming handle stays hidden until a touch begins.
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
        // Each frame this drops empty rows and may open the clear-screen popup. It then slides
        // landed balls together and refreshes the HUD. When no volley is running and the game
        // isn't over, it also handles aiming and firing.
        ClearEmptyRow();
        // If all rows are gone after a shot, the popup opens once through the ClearScreenFlag2
        // relay.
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
        if (!OneTimeGetPosFlag)
       {
            bool check = false;
            for (int i = 0; i < CollBalls.Count; i++)
            {
                // Landed balls ease toward the landing point at y -3.9457. The factor deltaTime ×
                // 8 closes about 13% of the remaining gap per frame at 60 fps.
                CollBalls[i].transform.localPosition = Vector3.Lerp(CollBalls[i].gameObject.transform.localPosition, new Vector2(StopBallPo, -3.9457F), Time.deltaTime * 8F);
                if (CollBalls[i].transform.position == new Vector3(StopBallPo, -3.9457F, 0F))
                {
                    // Once one ball sits on the point, any other ball found there later in the
                    // list is destroyed and removed from CollBalls.
                    if (check)
                    {
                        Destroy(CollBalls[i].gameObject);
                        CollBalls.RemoveAt(i);
                    }
                    check = true;
                }
            }

       }
        Startext.text = PlayerPrefs.GetInt("star", 30).ToString();
        Scoretext.text = Score.ToString();
        BestScoretext.text = "Best Score:" + BestScore;
        BoxCallText.text = GameControll.BoxCallCount.ToString();
        // The power-up markers show while their flags are set.
        FireBallPo.SetActive(FireBallFlag);
        BrickBallPo.SetActive(BrickBallFlag);

        if (!StopBallFlag && !GameOverFlag)
        {
            Balltext.gameObject.SetActive(true);
            Balltext.text = BallScore.ToString();
            // The speed-up button shows only during a volley. Hiding it here also covers a delayed
            // SpeedBtnActivate that fires after the volley has ended.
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
                // Between touches, the launch marker eases toward the last landing x.
                Ballpostion.transform.position = Vector3.Lerp(Ballpostion.gameObject.transform.localPosition, new Vector2(StopBallPo, -3.923F), Time.deltaTime * 8F);
            }
            // Release fires only if the touch began while the game was ready. Spawn's forward
            // vector at that moment becomes the launch direction.
            if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended) && ShooteFlag)
            {
                StopBallFlag = true;
                ShootDirection = Spawn.transform.forward;
                StartCoroutine("Fire");
                ShooteFlag = false;
                // BallCounter restarts so that OnCollisionEnter2D counts only this volley's
                // returns.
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
    /// <summary>
    /// Called through Invoke five seconds into a volley.
    /// </summary>
    void SpeedBtnActivate()
    {
        SpeedUp_btn.gameObject.SetActive(true);
    }
    /// <summary>
    /// Coroutine that launches the volley one ball every 0.1 seconds. It picks fire, brick or
    /// normal balls from the power-up flags, and the fire ball wins when both flags are set.
    /// </summary>
    IEnumerator Fire()
    {
        AudioManager.instance.Play("ShooteBall");
        ClearScreenFlag3 = true;
        bool brickBallFirst = true;
        TotalBall = BallScore;
        Invoke("SpeedBtnActivate", 5.0F);
        // Until the first ball lands, Update stops gathering, and the first collision records the
        // new landing x.
        OneTimeGetPosFlag = true;
        // Balls kept from the previous volley are destroyed before the new ones launch.
        foreach (var item in CollBalls)
        {
            Destroy(item);
        }
        CollBalls.Clear();
        // A fire ball volley is a single ball. It ends the turn through the FireBall branch of
        // OnCollisionEnter2D rather than through the ball count.
        if (FireBallFlag)
        {
            GameObject pelt = Instantiate(FireBall, Spawn.position, Spawn.rotation);
            rb = pelt.GetComponent<Rigidbody2D>();
            rb.AddForce(ShootDirection * Speed);
        }
        else if (BrickBallFlag)
        {
            // A brick volley launches TotalBall + 1 balls with the brick ball first, so all
            // TotalBall normal balls still fly. For example, BallScore 5 gives one brick ball plus
            // five normal balls, launched from 0 to 0.5 seconds.
            for (int i = 0; i < TotalBall + 1; i++)
            {
                if (brickBallFirst)
                {
                    GameObject pelt = Instantiate(BrickBall, Spawn.position, Spawn.rotation);
                    rb = pelt.GetComponent<Rigidbody2D>();
                    rb.AddForce(ShootDirection * Speed);
                    brickBallFirst = false;
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    GameObject pelt = Instantiate(Ball, Spawn.position, Spawn.rotation);
                    rb = pelt.GetComponent<Rigidbody2D>();
                    rb.AddForce(ShootDirection * Speed);
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        else
        {
            // A normal volley launches TotalBall balls; for example, 5 balls leave at 0, 0.1, 0.2,
            // 0.3 and 0.4 seconds.
            for (int i = 0; i < TotalBall; i++)
            {
                GameObject pelt = Instantiate(Ball, Spawn.position, Spawn.rotation);
                rb = pelt.GetComponent<Rigidbody2D>();
                rb.AddForce(ShootDirection * Speed);
                yield return new WaitForSeconds(0.1f);
            }

        }

    }
    /// <summary>
    /// Removes rows whose items have all been destroyed, so the row shift and the scans no longer
    /// see them.
    /// </summary>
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
    /// <summary>
    /// Maps a color number from 1 to 5 to the inspector colors; any other number falls back to
    /// color1.
    /// </summary>
    Color GetColor(int no)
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
    /// <summary>
    /// Picks the block's font size by digit count: for example, 7 gives 110, 250 gives 80 and 12000
    /// gives 50. A number of 1,000,000 or more gets 0. Int32.Parse throws if the text is not an
    /// integer.
    /// </summary>
    int ManageTextSize(string text)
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
    /// <summary>
    /// Adds a new row at the top for the next turn. It raises Score, picks how many of the seven
    /// columns to fill, and places items in distinct columns. Block numbers equal the new Score, so
    /// later rows need more hits.
    /// </summary>
    public void CreateEmey()
    {
        Score++;
        // Integer Random.Range excludes its max, so scores 4-9 give 4 to 6 items, 11-49 give 5 or
        // 6, and 51-99 give 6. Above 100, Range(7, 7) returns 7, a full row. Scores of exactly 3,
        // 10, 50 or 100 match no branch and reuse the previous row's count.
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
        GameObject row = Instantiate(Row);
        // Items take their y of 3.94 from pos while the row sits at 3.8. Parenting keeps world
        // position, so the items stay where they were placed.
        row.transform.position = new Vector2(0F, 3.8F);
        List<int> usedPositions = new List<int>();
        bool needBlock = true;
        bool needPlusBall = true;
        for (int i = 0; i < BoxStock; i++)
        {
            // Each item takes a column that no other item in this row uses.
            Randompos = UniqueRandomInt(0, 7, usedPositions);
            // roll runs from 0 to 14. Eleven values make a block, 5 a bounce ball, 6 a random ball
            // and 7 a star, while 0 leaves the chosen column empty.
            int roll = Random.Range(0, 15);
            // The first item placed is always a block and the second a plus-ball; only later items
            // depend on roll.
            if (needBlock)
            {
                needBlock = false;
                GameObject child = Instantiate(Emey);
                child.transform.position = pos[Randompos];
                child.GetComponent<Animator>().Play("CreatePrefabsAnim");
                child.GetComponent<SpriteRenderer>().color = GetColor(Random.Range(1, 6));
                child.transform.Find("Text").GetComponent<TextMesh>().text = Score.ToString();
                child.transform.Find("Text").GetComponent<TextMesh>().fontSize = ManageTextSize(child.transform.Find("Text").GetComponent<TextMesh>().text);
                child.transform.SetParent(row.transform);
            }
            else if (needPlusBall)
            {
                needPlusBall = false;
                MaxValue++;
                GameObject child = Instantiate(PlushBall);
                child.transform.position = pos[Randompos];
                child.transform.SetParent(row.transform);
            }


            else if (roll == 1 || roll == 3 || roll == 4 || roll == 8 || roll == 10 || roll == 11 || roll == 12 || roll == 14 || roll == 15 || roll == 9 || roll == 13 || roll == 2)
            {
                GameObject child = Instantiate(Emey);
                child.transform.position = pos[Randompos];
                child.GetComponent<Animator>().Play("CreatePrefabsAnim");
                child.GetComponent<SpriteRenderer>().color = GetColor(Random.Range(1, 6));
                child.transform.Find("Text").GetComponent<TextMesh>().text = Score.ToString();
                child.transform.Find("Text").GetComponent<TextMesh>().fontSize = ManageTextSize(child.transform.Find("Text").GetComponent<TextMesh>().text);
                child.transform.SetParent(row.transform);
            }
            else if (roll == 5)
            {
                GameObject child = Instantiate(BouncBall);
                child.transform.position = pos[Randompos];
                child.transform.SetParent(row.transform);
            }
            else if (roll == 6)
            {
                GameObject child = Instantiate(RundomBall);
                child.transform.position = pos[Randompos];
                child.transform.SetParent(row.transform);
            }
            else if (roll == 7)
            {
                GameObject child = Instantiate(star);
                child.transform.position = pos[Randompos];
                child.transform.SetParent(row.transform);
            }

        }
        Rows.Add(row);

    }
    /// <summary>
    /// Draws from [min, max) until it gets a value not in arr, then records it there. It would loop
    /// forever if every value were used, but BoxStock never exceeds the seven columns.
    /// </summary>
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
    /// <summary>
    /// Footer contact handling. Normal balls are stopped and counted, and the last one ends the
    /// turn. A fire ball ends the turn at once, and BB-tagged objects are retagged.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ball" || collision.gameObject.tag == "Ball3")
        {
            // Only the first ball back sets the landing x, which is where the next volley launches
            // from.
            if (OneTimeGetPosFlag)
            {
                StopBallPo = collision.gameObject.transform.position.x;
                PlayerPrefs.SetFloat("BallPo", StopBallPo);
                OneTimeGetPosFlag = false;
            }
            // Landed balls are frozen with gravity off so that Update can slide them to the
            // landing point.
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            CollBalls.Add(collision.gameObject);
            BallCounter += 1;
            // When the count reaches TotalBall during a volley, the turn ends. Every row steps
            // down 0.877, the warning and losing lines are checked as in Start, a new row is added
            // and the board is saved. For example, with TotalBall 5 the fifth returning ball
            // triggers this.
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
                                item.transform.GetChild(t).gameObject.GetComponent<Animator>().Play("WorningAnim");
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

                // The 1.5× speed from SpeedBtnPress lasts only until the volley ends.
                Time.timeScale = 1;
                // CreateEmey runs after the shift, so the new row at 3.8 does not move this turn.
                CreateEmey();
                SaveLoad.Save();
                // TBall and Score are stored next to the board so that Start can restore them.
                PlayerPrefs.SetInt("TBall", BallScore);
                PlayerPrefs.SetInt("Score", Score);
            }
        }
        else if (collision.gameObject.tag == "FireBall")
        {
            // A fire ball ends the turn on contact whatever BallCounter holds, and its landing x
            // becomes the next launch point.
            StopBallPo = collision.gameObject.transform.position.x;
            PlayerPrefs.SetFloat("BallPo", StopBallPo);
            Destroy(collision.gameObject);
            FireBallFlag = false;
            BrickBallFlag = false;
            // Rows shift only while a volley is running; otherwise only the landing x and the
            // flags change.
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
                                item.transform.GetChild(t).gameObject.GetComponent<Animator>().Play("WorningAnim");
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
            // BB-tagged objects become Ball2 and turn white. They are not frozen or counted, since
            // only Ball and Ball3 are.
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
        // The pause window opens first, and StopTime sets timeScale to 0 after 0.4 seconds.
        Invoke("StopTime", 0.4F);

    }
    void StopTime()
    {
        Time.timeScale = 0;
    }
    /// <summary>
    /// Runs the game at 1.5× until the turn ends, where timeScale is reset to 1.
    /// </summary>
    public void SpeedBtnPress()
    {
        AudioManager.instance.Play("ButtonPress");
        Time.timeScale = 1.5F;
    }

    /// <summary>
    /// Sets ClearScreenFlag to false and returns at the first block found, and sets it to true when
    /// the rows hold only pickups. If no row has children, the flag keeps its last value. Through
    /// ClearScreenFlag3, the popup opens at most once per volley.
    /// </summary>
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
    /// <summary>
    /// Opens the purchase windows that set the power-up flags; Update disables these buttons during
    /// a volley.
    /// </summary>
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
