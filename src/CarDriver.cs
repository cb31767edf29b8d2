/*
 * Drives a four-wheel vehicle from keys, on-screen buttons or device tilt, and reports parking and
 * crashes to a PlayArea on the object named MainCamera. Each frame moveCar first passes speed to
 * the BGSound on forSound, then sets motor and brake torque on all wheels from the throttle, then
 * sets front steer angles according to the Controller preference. gethited then checks for a full
 * stop on parking spots. Touch handlers set the flags that moveCar reads, and they run coroutines
 * that ramp torque while a pedal is held. The shared Troq flag lets one ramp start per press.
 */
using UnityEngine;
using System.Collections;

public class CarDriver : MonoBehaviour {

	public WheelCollider FrontLeftWheel, FrontRightWheel;
	public WheelCollider RearLeftWheel,RearRightWheel;
	/// <summary>
	/// Arms the parking check. It is cleared once Park starts, so Park starts once per stop, and it
	/// is re-armed as soon as the vehicle moves.
	/// </summary>
	public bool hited = true;
	WheelHit WheelHitRL,WheelHitRR,WheelHitFL,WheelHitFR;
	public bool leftCheckB;
	public bool rightCheckB;
	public bool leftCheck = false;
	public bool rightCheck = false;
	bool forCheck = false;
	bool revCheck = false;
	public float maxTroque = 300.0f;
	public float IncreaseMaxTroque = 70f;
	public float InitialMaxTroque;
	public float revMaxTroque = 150.0f;
	public float InitialReverseMaxTroque;
	public int topSpeed = 300;
	public float currentSpeed ;
	public float speed;
	public float decellarationSpeed = 30.0f;
	private float currentsteer1 = 0.02f;
	public float currentsteer;
	public float brakeValue = 50.0f;
	/// <summary>
	/// Steering limits in degrees, blended by speed: lowspeedSteer at rest and highspeedsteer once
	/// speedFactor reaches 1.
	/// </summary>
	private float lowspeedSteer = 30.0f;
	private float highspeedsteer = 5.0f;

	public float tiltangle = 50.0f;

	public float speedFactor;
	public bool Troq = true;
	public Vector3 centerofMass1;
	public Rigidbody rb;

	int r2;

	public Transform FL;
	public Transform RL;
	public Transform FR;
	public Transform RR;


	/// <summary>
	/// Saves the inspector torques before any ramp changes them, so the release handlers can
	/// restore them.
	/// </summary>
	void Awake () {
		InitialMaxTroque = maxTroque;
		InitialReverseMaxTroque = revMaxTroque;
	
	}
	
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody> ().centerOfMass = centerofMass1;
		rb = GetComponent<Rigidbody> ();
		hited = true;
	}
	
	// Update is called once per frame
	void Update () {
		 // moveCar runs first so gethited sees this frame's speed.
		 moveCar();
		gethited();
	}


	public void moveCar(){

		GameObject soundObj = GameObject.Find("forSound");
		BGSound sound = soundObj.GetComponent<BGSound>();


		// speed is set later in this method, so the sound gets last frame's value, truncated to
		// whole km/h.
		sound.CurentSpeed = (int)speed;



		//Forward
		if (forCheck || Input.GetKey("up")) {


			speedFactor = rb.velocity.magnitude / topSpeed;
			speedFactor *= 3.2f;

			// Signed wheel speed from the rear-left rpm, rounded; a negative value means the
			// wheels turn backward. With radius 0.5 and rpm 100: 6*0.5*100*60/1000 = 18.
			currentSpeed = 6 * RearLeftWheel.radius * RearLeftWheel.rpm * 60 / 1000;
			currentSpeed = Mathf.Round(currentSpeed);
			// Body speed in km/h from m/s: 10 m/s gives 36.
			speed = rb.velocity.magnitude*3.6f;


			if (speed <= topSpeed) {


				// Under topSpeed, wheels still spinning backward are braked with no drive until
				// rpm reaches zero; above topSpeed the else branch cuts torque and brakes.
				if(currentSpeed < 0){
					RearLeftWheel.brakeTorque = decellarationSpeed;
					RearRightWheel.brakeTorque = decellarationSpeed;
					FrontLeftWheel.brakeTorque = decellarationSpeed;
					FrontRightWheel.brakeTorque = decellarationSpeed;
					RearLeftWheel.motorTorque = 0;
					RearRightWheel.motorTorque = 0;
					FrontLeftWheel.motorTorque = 0;
					FrontRightWheel.motorTorque = 0;
				}else{


				RearLeftWheel.brakeTorque = 0;
				RearRightWheel.brakeTorque = 0;
				FrontLeftWheel.brakeTorque = 0;
				FrontRightWheel.brakeTorque = 0;



				RearLeftWheel.motorTorque = maxTroque;
				RearRightWheel.motorTorque = maxTroque;
				FrontLeftWheel.motorTorque = maxTroque;
				FrontRightWheel.motorTorque = maxTroque;




				// Adds a push along the transform's right direction, scaled by the current torque,
				// on top of wheel torque.
				rb.AddForce(transform.right * maxTroque);
				}
			} else {


				RearLeftWheel.motorTorque = 0;
				RearRightWheel.motorTorque = 0;
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.motorTorque = 0;


				RearLeftWheel.brakeTorque = decellarationSpeed;
				RearRightWheel.brakeTorque = decellarationSpeed;
				FrontLeftWheel.brakeTorque = decellarationSpeed;
				FrontRightWheel.brakeTorque = decellarationSpeed;
			
			}

		} else if (revCheck ||Input.GetKey("down")) {

			currentSpeed = 6 * RearLeftWheel.radius * RearLeftWheel.rpm * 60 / 1000;
			currentSpeed = Mathf.Round(currentSpeed);
			speed = rb.velocity.magnitude*3.6f;


		if (speed <= topSpeed) {


				// The mirror of the forward case: forward-spinning wheels are braked before
				// reverse torque is applied.
				if(currentSpeed > 0){
					RearLeftWheel.brakeTorque = decellarationSpeed;
					RearRightWheel.brakeTorque = decellarationSpeed;
					FrontLeftWheel.brakeTorque = decellarationSpeed;
					FrontRightWheel.brakeTorque = decellarationSpeed;
					RearLeftWheel.motorTorque = 0;
					RearRightWheel.motorTorque = 0;
					FrontLeftWheel.motorTorque = 0;
					FrontRightWheel.motorTorque = 0;
				}else{
					


			RearLeftWheel.brakeTorque = 0;
			RearRightWheel.brakeTorque = 0;
			FrontLeftWheel.brakeTorque = 0;
			FrontRightWheel.brakeTorque = 0;



			RearLeftWheel.motorTorque = revMaxTroque * -1;
			RearRightWheel.motorTorque = revMaxTroque * -1;
			FrontLeftWheel.motorTorque = revMaxTroque * -1;
			FrontRightWheel.motorTorque = revMaxTroque * -1;

				// The reverse push goes along the negative of the transform's up direction.
				rb.AddForce(transform.up * (revMaxTroque * -1));

				}
			}else{

				RearLeftWheel.motorTorque = 0;
				RearRightWheel.motorTorque = 0;
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.motorTorque = 0;


				RearLeftWheel.brakeTorque = decellarationSpeed;
				RearRightWheel.brakeTorque = decellarationSpeed;
				FrontLeftWheel.brakeTorque = decellarationSpeed;
				FrontRightWheel.brakeTorque = decellarationSpeed;

			}


		}else {
			// With no throttle, torque is cut and all wheels brake; speed is still updated for the
			// sound and the parking check.
			speed = rb.velocity.magnitude*3.6f;
			RearLeftWheel.motorTorque = 0;
			RearRightWheel.motorTorque = 0;
			FrontLeftWheel.motorTorque = 0;
			FrontRightWheel.motorTorque = 0;


			RearLeftWheel.brakeTorque = decellarationSpeed;
			RearRightWheel.brakeTorque = decellarationSpeed;
			FrontLeftWheel.brakeTorque = decellarationSpeed;
			FrontRightWheel.brakeTorque = decellarationSpeed;
			
		}



		// 2 means buttons or arrow keys, 1 means device tilt, and 0 means currentsteer applied
		// while leftCheck or rightCheck is set. Any other value leaves steer angles unchanged.
		int controller = PlayerPrefs.GetInt("Controller");



		// Left,Right (Buttons)
		if (controller == 2) {


			if (leftCheckB || Input.GetKey("left")) {

				speedFactor = rb.velocity.magnitude / topSpeed;
				
				
				speedFactor *= 2.8f;
				// Lerp clamps to 0..1. At 30 m/s with topSpeed 300: 30/300*2.8 = 0.28, so the
				// angle is 30 - 25*0.28 = 23 degrees.
				currentsteer = Mathf.Lerp (lowspeedSteer, highspeedsteer, speedFactor);
				
				FrontLeftWheel.steerAngle = currentsteer * -1;
				FrontRightWheel.steerAngle = currentsteer * -1;
			

			} else if (rightCheckB || Input.GetKey("right")) {

				speedFactor = rb.velocity.magnitude / topSpeed;
				
				
				speedFactor *= 2.8f;
				currentsteer = Mathf.Lerp (lowspeedSteer, highspeedsteer, speedFactor);
				
				FrontLeftWheel.steerAngle = currentsteer;
				FrontRightWheel.steerAngle = currentsteer;
			

			}else{

				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;



			}

		}else if(controller == 1){
			float horizontal = Input.acceleration.x;



			
			// This applies the angle computed on the previous frame, because currentsteer is
			// updated after it. Tilt x of 0.2 with tiltangle 50 gives 10 degrees.
			FrontLeftWheel.steerAngle = currentsteer;
			FrontRightWheel.steerAngle = currentsteer;
			


			currentsteer = horizontal*tiltangle;

			



		}else if(controller == 0){
			if (leftCheck) {
				speedFactor = rb.velocity.magnitude / topSpeed;
				currentsteer1 = currentsteer;
				FrontLeftWheel.steerAngle = currentsteer1;
				FrontRightWheel.steerAngle = currentsteer1;
			} else if (rightCheck) {
				speedFactor = rb.velocity.magnitude / topSpeed;
				currentsteer1 = currentsteer;
				FrontLeftWheel.steerAngle = currentsteer1;
				FrontRightWheel.steerAngle = currentsteer1;
			} else {
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;
				currentsteer = 0;
			}


			}




	}

	/// <summary>
	/// Starts the ramp only while Troq is set, so repeated down events don't stack coroutines; a
	/// held forward pedal also blocks the reverse ramp.
	/// </summary>
	public void touchDownForword(){
		forCheck = true;
		if (Troq == true) {
			StartCoroutine ("IncreaseTroque");
			Troq = false;
		}
	}
	/// <summary>
	/// Release restores the base torque, stops the ramp and re-arms Troq for either pedal.
	/// </summary>
	public void touchUpForword(){
		
		forCheck = false;
		Troq = true;
		maxTroque = InitialMaxTroque;
		StopCoroutine ("IncreaseTroque");
	}

	/// <summary>
	/// Every 0.075 s this adds 1 while torque is below IncreaseMaxTroque, and otherwise sets it to
	/// IncreaseMaxTroque. From 60 it reaches 70 after ten ticks, about 0.75 s.
	/// </summary>
	IEnumerator IncreaseTroque(){

		while (true){
			yield return new WaitForSeconds (0.075f);
			
			if (maxTroque < IncreaseMaxTroque) {
				maxTroque = maxTroque + 1f;
			} else {
				maxTroque = IncreaseMaxTroque;
			}
		}

	}

	public void touchDownBack(){
		revCheck = true;
		if (Troq == true) {
			StartCoroutine ("IncreaseRevTroque");
			Troq = false;
		}
	}

	public void touchUpBack(){
		revCheck = false;
		Troq = true;
		revMaxTroque = InitialReverseMaxTroque;
		StopCoroutine ("IncreaseRevTroque");
	}

	IEnumerator IncreaseRevTroque(){
		
		while (true){
			yield return new WaitForSeconds (0.075f);
			
			if (revMaxTroque < IncreaseMaxTroque) {
				revMaxTroque = revMaxTroque + 1f;
			} else {
				revMaxTroque = IncreaseMaxTroque;
			}
		}
		
	}


	/// <summary>
	/// Button flags read by the Controller 2 branch.
	/// </summary>
	public void touchDownLeft(){
		leftCheckB = true;
	}
	public void touchUpLeft(){
		
		leftCheckB = false;
	}
	public void touchDownRight(){
		rightCheckB = true;
	}
	public void touchUpRight(){
		
		rightCheckB = false;
	}

	/// <summary>
	/// The &amp;&amp; order means tags are read only after all four wheels report ground hits. Any
	/// nonzero truncated speed stops Park, hides and empties the parking bar, zeroes health and
	/// re-arms hited.
	/// </summary>
	void gethited(){
		if ((int)speed == 0) {
			if (RearLeftWheel.GetGroundHit (out WheelHitRL) && RearRightWheel.GetGroundHit (out WheelHitRR)
				&& FrontLeftWheel.GetGroundHit (out WheelHitFL) && FrontRightWheel.GetGroundHit (out WheelHitFR) && WheelHitFL.collider.gameObject.tag  == "ParkPlace" && WheelHitFR.collider.gameObject.tag  == "ParkPlace"  && WheelHitRL.collider.gameObject.tag  == "ParkPlace" && WheelHitRR.collider.gameObject.tag == "ParkPlace" && hited == true) {
				GameObject gameObj = GameObject.Find ("MainCamera");
				PlayArea playArea = gameObj.GetComponent<PlayArea> ();
				playArea.StartCoroutine ("Park");
				hited = false;
					
			}
		} else {
			GameObject gameObj = GameObject.Find ("MainCamera");
			PlayArea playArea = gameObj.GetComponent<PlayArea> ();
			playArea.StopCoroutine ("Park");
			playArea.parkingbarshow.SetActive (false);
			playArea.parkingbar.size = 0;
			playArea.health = 0;
			hited = true;
		}
	}
		


	/// <summary>
	/// Building contact sets PlayArea.il; Water disables the PlayArea menu and starts Crashed.
	/// Other tags are ignored.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag  == "Building"){
		GameObject gameObj = GameObject.Find ("MainCamera");
		PlayArea playArea = gameObj.GetComponent<PlayArea> ();
		playArea.il = true;	
		}else if (other.gameObject.tag  == "Water") {
			GameObject gameObj = GameObject.Find ("MainCamera");
			PlayArea playArea = gameObj.GetComponent<PlayArea> ();
			playArea.PlayAreaMenu.enabled = false;
			playArea.StartCoroutine ("Crashed");
		}
		}

}
