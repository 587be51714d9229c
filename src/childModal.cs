/*
 * Serializable record of one row child: its x and y position, tag, shown value and colour number,
 * set by the constructor and each readable and writable through a property.
 */
using System;

[Serializable]
public class childModal
{
    private float x;
    private float y;
    private string tag;
    private string value;
    private int color;

    public childModal(float x, float y, string tag, string value, int color)
    {
        this.x = x;
        this.y = y;
        this.tag = tag;
        this.value = value;
        this.color = color;
    }

    public float X{get { return x; }set { x = value; }}
    public float Y{get { return y; }set { y = value; }}
    public string Tag{get { return tag; }set { tag = value; }}
    public string Value{get { return this.value; }set { this.value = value; }}
    public int Color{get { return color; }set { color = value; }}
}
