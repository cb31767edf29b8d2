using UnityEngine;

/// <summary>
/// Follow camera on MainCamera: each frame it stands distance behind and height above the chosen bus
/// and looks at it. PlayArea sets height and distance for the camera views.
/// </summary>
public class CarCamera : MonoBehaviour {

	public float height;
	public float distance;

	void LateUpdate () {
		Transform bus = GetComponent<PlayArea> ().UserCar [PlayerPrefs.GetInt ("MyBus")].transform;
		// The bus drives along its right, so behind is against it.
		transform.position = bus.position - bus.right * distance + Vector3.up * height;
		transform.LookAt (bus);
	}
}
