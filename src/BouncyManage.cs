/*
 * Removes this object after a ball touches it, either once the hit count reaches
 * FootarManege.BallScore or while FootarManege.StopBallFlag is false. Each touching ball is retagged
 * "BB" and given this object's colour.
 */
using UnityEngine;

public class BouncyManage : MonoBehaviour {
    
    public Color color;
    private int CollCount;
    private bool ColFlag;


    void Update()
    {
        if(ColFlag && !FootarManege.StopBallFlag)
        {
            Destroy(gameObject);
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ball")
        {
            ColFlag = true;
            CollCount++;
            if(CollCount == FootarManege.BallScore || (ColFlag && !FootarManege.StopBallFlag))
            {
                Destroy(gameObject);
            }
            AudioManager.instance.Play("BlueBallColl");

            collision.gameObject.tag = "BB";
            collision.gameObject.GetComponent<Renderer>().material.color = color;
        }
    }
}
