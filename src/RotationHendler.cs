/*
 * Turns the object about z toward the mouse, easing with Slerp at speed per second. It snaps to a
 * fixed rotation when the aim is near horizontal.
 */
using UnityEngine;

public class RotationHendler : MonoBehaviour {
    public float speed;
  void Update()
    {
        Vector2 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - this.transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Quaternion targetRotation = Quaternion.AngleAxis(angle, Vector3.forward);    

        // For a rotation about z, z and w are the sine and cosine of half the angle. So w below
        // 0.15 means beyond about 163°, and z below 0.15 means under about 17°.
        if (targetRotation.w < 0.15)
        {
           transform.rotation = new Quaternion(0, 0, 1, 0.15f);
        }
        else if (targetRotation.z < 0.15)
        {
            transform.rotation = new Quaternion(0, 0, 0.15f, 1);
        }
        else
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);
    }
}
