/*
 * Each frame scales realwidth and realheight by the smaller of the parent's ratios to 1032 and
 * 600, so the element keeps its aspect.
 */
using UnityEngine;

public class BTScale : MonoBehaviour {
	public RectTransform parentsize;

	public float realwidth;
	public float realheight;

	 void Update () {

		float smaller;
		float scaleX = (parentsize.rect.width/1032);
		float scaleY = (parentsize.rect.height/600);


		if (scaleX < scaleY) {
			smaller = scaleX;
		} else {
			smaller = scaleY;
		}
		gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2(realwidth*smaller, realheight*smaller);
	}
}
