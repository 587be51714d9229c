/*
 * Retags any Ball2 that collides with this wall as Ball3.
 */
using UnityEngine;

public class WallManagement : MonoBehaviour {

    private void OnCollisionEnter2D(Collision2D collision)
     {
        if (collision.gameObject.tag=="Ball2")
        {
            collision.gameObject.tag = "Ball3";
        }
     }
}
