/*
 * On its first trigger contact the brick ball plays a hit sound and clears the brick power-up
 * flag. It then destroys both itself and what it touched, adding a blast effect for two seconds
 * when the target is a Dusman block.
 */
using UnityEngine;

public class BrickBallManage : MonoBehaviour
{
    public GameObject Bomm;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        AudioManager.instance.Play("BColl");
        FootarManege.BrickBallFlag = false;
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject effect = Instantiate(Bomm);
            effect.transform.position = collision.gameObject.transform.position;
            Destroy(collision.gameObject);
            Destroy(this.gameObject);
            AudioManager.instance.Play("EmeyDade");
            Destroy(effect, 2F);
        }
        else
        {
            Destroy(collision.gameObject);
            Destroy(this.gameObject);
            AudioManager.instance.Play("EmeyDade");
        }

    }
}
