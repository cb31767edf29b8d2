/*
 * Orbits the camera 20 degrees per second around the saved bus index, facing it.
 */
using UnityEngine;

public class CamCam : MonoBehaviour {

	public GameObject[] Target;

	void Update (){
		transform.RotateAround (Target [PlayerPrefs.GetInt("MyBus")].transform.position, Vector3.up, 20 * Time.deltaTime);
		transform.LookAt (Target [PlayerPrefs.GetInt("MyBus")].transform);
	}
}
