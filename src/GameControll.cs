using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControll : MonoBehaviour
{
    public GameObject DisEmey;
    public GameObject DisPlus;
    public static int BoxCallCount;

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Dusman")
        {
            BoxCallCount++;
            AudioManager.instance.Play("BColl");
            int Tem = int.Parse(collision.gameObject.transform.Find("Text").GetComponent<TextMesh>().text);
            Animator am = collision.gameObject.transform.Find("Text").GetComponent<Animator>();

            if (Tem > 0)
            {
                Tem--;
                am.Play("TextAnim");
                collision.gameObject.transform.Find("Text").GetComponent<TextMesh>().text = Tem.ToString();
                if (Int32.Parse(collision.gameObject.GetComponentInChildren<TextMesh>().text) == 0)
                {
                    GameObject eem = Instantiate(DisEmey);
                    eem.transform.position = collision.gameObject.transform.position;
                    AudioManager.instance.Play("CubeBlast");
                    Color temcolor= collision.gameObject.GetComponent<SpriteRenderer>().color;
                    eem.GetComponent<Renderer>().material.color=temcolor;
                    Destroy(collision.gameObject);
                    Destroy(eem,2F);
                }


            }


        }


    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "PB")
        {
            AudioManager.instance.Play("WhiteBallSelect");
            FootarManege.BallScore += 1;
            GameObject dis = Instantiate(DisPlus);
            dis.transform.position = collision.gameObject.transform.position;
            Destroy(collision.gameObject);
            Destroy(dis, 2F);
        }

    }


    public void Retry_btn_press()
    {
        SceneManager.LoadScene(0);
    }
}
