/*
 * Every frame, stretches this object's RectTransform to its parent's width and sets its height to
 * realheight scaled by the smaller of the parent's width/1032 and height/600 ratios; for a
 * 2064×900 parent and realheight 100 that is min(2, 1.5) × 100 = 150.
 */
using UnityEngine;
using UnityEngine.UI;

public class Header : MonoBehaviour
{

    public RectTransform parentsize;
    public float realwidth;
    public float realheight;

    // Update is called once per frame
    void Update()
    {
        float scaleX = parentsize.rect.width / 1032f;
        float scaleY = parentsize.rect.height / 600f;
        float smaller = 0f;
        if (scaleX < scaleY)
        {
            smaller = scaleX;
        }
        else
        {
            smaller = scaleY;
        }
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(
            parentsize.rect.width, realheight * smaller);
    }

}
