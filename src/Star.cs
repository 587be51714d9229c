/*
 * A collectible that reacts when any ball tag enters its trigger. It adds one to the saved star
 * count, shows a StarDis effect for 2 seconds and removes itself.
 */
using UnityEngine;

public class Star : MonoBehaviour {

    public GameObject StarDis;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ball" || collision.tag == "Ball2"||collision.tag=="BB" || collision.tag == "Ball3")
        {
            // The default of 30 matches Losswindow, so the first star collected with no saved
            // value stores 31.
            int stars = PlayerPrefs.GetInt("star", 30);
            stars++;
            PlayerPrefs.SetInt("star", stars);

            GameObject obj = Instantiate(StarDis);
            obj.transform.position = this.gameObject.transform.position;
            Destroy(this.gameObject);
            Destroy(obj, 2f);
            AudioManager.instance.Play("StarSelect");
        }
    }
}
