/*
 * Keeps a single audio controller that survives scene loads and gives play and stop calls for its
 * sources. While the engine flag is set, each physics step sets engine pitch from the speed
 * another script writes into CurentSpeed.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

	public AudioSource BackGroundSound;
	public AudioSource BTSound;
	public AudioSource playarea1;
	public AudioSource EngineSound;
	public AudioSource BusIdle;
	public AudioSource StarSound;
	public int MAXSPEED = 270;
	public float CurentSpeed;
	public bool liver = false;
	private static BGSound instance = null;

	public static BGSound Instance {
		get {
			return instance;
		}
	}
		void Awake() {
			// A later copy destroys its own object, so the first one stays the instance.
			if (instance != null && instance != this) {
				Destroy (this.gameObject);
				return;
			} else {
				instance = this;
			}
			DontDestroyOnLoad (this.gameObject);
		}

	// Use this for initialization
	void Start () {

	}

	void FixedUpdate(){


		if (liver == true) {
			// Pitch scales linearly with speed: 135 over the default 270 gives 0.5.
			EngineSound.pitch = CurentSpeed / MAXSPEED;
		}

	}

	public void bgPlay(){
		BackGroundSound.Play ();
	}

	public void bgStop(){
		BackGroundSound.Stop ();
	}

	public void playAreaPlay(){
		playarea1.Play ();
	}

	public void playAreaStop(){
		playarea1.Stop ();
	}

	public void BTEffect(){
		BTSound.Play ();
	}

	public void CarEnginePlay(){
		liver = true;
		EngineSound.Play ();
		BusIdle.Play ();
	}
	public void CarEngineStop(){
		liver = false;
		EngineSound.Stop ();
		BusIdle.Stop ();
	}


	public void StarSoundPlay(){
		StarSound.Play ();
	}

}
