/*
 * The fire ball destroys whatever it triggers against but is not destroyed itself, so it stays in
 * flight. Dusman blocks also get a blast effect that is removed after two seconds.
 */
using UnityEngine;

public class FireBallManage : MonoBehaviour
{
    public GameObject Bomm;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        AudioManager.instance.Play("BColl");
        if (collision.gameObject.tag=="Dusman")
        {
            GameObject effect = Instantiate(Bomm);
            effect.transform.position = collision.gameObject.transform.position;
            Destroy(collision.gameObject);
            AudioManager.instance.Play("EmeyDade");
            Destroy(effect,2F);

        }
        else
        {
            Destroy(collision.gameObject);
            AudioManager.instance.Play("EmeyDade");
        }
       
    }
}
