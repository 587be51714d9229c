/*
 * Each ball leaving this trigger is stopped and relaunched with force 400 along PosShoote's
 * forward axis, and a Ball2 is turned into Ball3. After its first hit, it destroys itself whenever
 * StopBallFlag is false.
 */
using UnityEngine;

public class RoundemShoote : MonoBehaviour {
    bool ColFlag;
    int CollCount;
    public GameObject PosShoote;
    private void Update()
    {
        if (ColFlag && FootarManege.StopBallFlag==false)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Ball" || collision.tag == "Ball2"|| collision.tag=="BB" || collision.tag == "Ball3")
        {
            if (collision.tag=="Ball2")
            {
                collision.tag = "Ball3";
            }
            AudioManager.instance.Play("RundomColl");
            ColFlag = true;
            CollCount++;
            Rigidbody2D rb = collision.gameObject.GetComponent<Rigidbody2D>();
            rb.velocity = Vector3.zero;
            rb.AddForce(PosShoote.transform.forward * 400f);

            // && binds before ||, and ColFlag is already true, so this tests for the count
            // reaching BallScore or StopBallFlag being false. With BallScore 3 and StopBallFlag true,
            // the third exit destroys it.
            if (CollCount == FootarManege.BallScore || ColFlag && FootarManege.StopBallFlag == false)
            {
                Destroy(this.gameObject);
            }
           
        }
    }
}
