/*
 * Handles contacts between the object carrying this script and blocks or plus-ball pickups. When
 * it leaves a Dusman block, it counts the hit and lowers the block's number by one, destroying the
 * block with a blast when the number reaches zero. Touching a PB pickup adds one to
 * FootarManege.BallScore, which takes effect from the next volley because Fire copies the count at
 * launch. Retry reloads the first scene, where FootarManege.Start resets BoxCallCount and rebuilds
 * the board.
 */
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
            // BoxCallCount is the hit total that FootarManege shows in the HUD.
            BoxCallCount++;
            AudioManager.instance.Play("BColl");
            // The number is read from the block's Text child: "3" becomes "2", and "1" becomes
            // "0", which destroys the block.
            int number = int.Parse(collision.gameObject.transform.Find("Text").GetComponent<TextMesh>().text);
            Animator am = collision.gameObject.transform.Find("Text").GetComponent<Animator>();

            if (number > 0)
            {
                number--;
                am.Play("TextAnim");
                collision.gameObject.transform.Find("Text").GetComponent<TextMesh>().text = number.ToString();
                if (Int32.Parse(collision.gameObject.GetComponentInChildren<TextMesh>().text) == 0)
                {
                    GameObject effect = Instantiate(DisEmey);
                    effect.transform.position = collision.gameObject.transform.position;
                    AudioManager.instance.Play("CubeBlast");
                    // The blast takes the block's sprite color, so the effect matches the
                    // destroyed block.
                    effect.GetComponent<Renderer>().material.color = collision.gameObject.GetComponent<SpriteRenderer>().color;
                    Destroy(collision.gameObject);
                    Destroy(effect,2F);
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
            GameObject effect = Instantiate(DisPlus);
            effect.transform.position = collision.gameObject.transform.position;
            Destroy(collision.gameObject);
            Destroy(effect, 2F);
        }

    }


    public void Retry_btn_press()
    {
        SceneManager.LoadScene(0);
    }
}
