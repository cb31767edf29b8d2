using UnityEngine;

public class BGScale : MonoBehaviour {

	public RectTransform parentsize;
	// Update is called once per frame
	void Update () {
		// This runs every frame, so the rect follows parent resizes. parentsize must be assigned.
		gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2(parentsize.rect.width, parentsize.rect.height);
	}
}
