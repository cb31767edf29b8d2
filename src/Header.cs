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
        // Scales against a 1032 by 600 reference and takes the smaller factor, so the header
        // height follows whichever side shrank more.
        float yy = parentsize.rect.width / 1032f;
        float pp = parentsize.rect.height / 600f;
        float final = 0f;
        if (yy < pp)
        {
            final = yy;
        }
        else
        {
            final = pp;
        }
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(
            parentsize.rect.width, realheight * final);
    }

}
