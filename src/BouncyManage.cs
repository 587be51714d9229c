/*
 * Removes this object after a ball touches it, either once the hit count reaches
 * FootarManege.BOLLSCORE or while FootarManege.StopBalFag is false. Each touching ball is retagged
 * "BB" and given this object's colour.
 */
using UnityEngine;

public class BouncyManage : MonoBehaviour {
    
    public Color color;
    private int CollCount;
    private bool ColFlage;


    void Update()
    {
        if(ColFlage && !FootarManege.StopBalFag)
        {
            Destroy(gameObject);
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ball")
        {
            ColFlage = true;
            CollCount++;
            if(CollCount == FootarManege.BOLLSCORE || (ColFlage && !FootarManege.StopBalFag))
            {
                Destroy(gameObject);
            }
            AudioManager.instance.Play("BlueBallColl");

            collision.gameObject.tag = "BB";
            collision.gameObject.GetComponent<Renderer>().material.color = color;
        }
    }
}
