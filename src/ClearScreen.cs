/*
 * Hides its own game object when Desble is called.
 */
using UnityEngine;

public class ClearScreen : MonoBehaviour
{
    public void Desble()
    {
      this.gameObject.SetActive(false);
    }
}
