/*
 * Runs the play scene of a parking game: the level-select menu, the start of each of 20 levels,
 * the countdown, crash damage, the parking meter and the pause, fail and complete menus. Progress
 * is kept in PlayerPrefs: unlockLevel gates the level buttons, ParkingPlace picks the level that
 * Levels builds, and MyBus picks which car and which cameras are used. A level button stores
 * ParkingPlace and calls Levels, which places the car, sets the time and score, and starts
 * GoTimer. A level ends through GoTimer, the hit count in Update, Park or Crashed; each of these
 * shows a menu, stops the engine sound and stops all coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PlayArea : MonoBehaviour 
{
   
	/// <summary>
	/// Follow camera on this object, whose height and distance CamClick and Levels set for the two
	/// outside views.
	/// </summary>
	private CarCamera carCamera;
	/// <summary>
	/// Indexed by the MyBus preference, so it needs an entry for every value MyBus can hold.
	/// </summary>
	public GameObject[] UserCar;
	public Transform LevelBlocks;
	public Transform[] LevelRoadBlocks;
	/// <summary>
	/// Filled by FindRoadBlocks with the children named Level1, Level2 and so on, and indexed by
	/// ParkingPlace minus one.
	/// </summary>
	public List<Transform> LevelRB = new List<Transform>();
	public Transform LevelParkingPlace;
	public Transform[] LevelPark;
	/// <summary>
	/// Filled by FindParkPlace in the same way as LevelRB.
	/// </summary>
	public List<Transform> LevelPP = new List<Transform>();
	/// <summary>
	/// Camera state cycled by CamClick: 0 near follow, 4 in-glass, 3 front, 1 far follow.
	/// </summary>
	private int cameraView;
	// The level that Levels last started, which RetryClick starts again.
	private int currentLevel;
	/// <summary>
	/// Both camera arrays are indexed by MyBus, like UserCar.
	/// </summary>
	public Camera[] CameraFront;
	public Camera[] CameraInGlass;

	public RawImage[] locks;
	public RawImage[] StarsC;
	public Text[] HighScore;
	public Texture[] starT;
	public Canvas PlayAreaMenu;
	public Canvas SelectLevel;
	public Canvas LevelFailed;
	public Canvas LevelCompleted;
	public Canvas Pause;
	public Scrollbar parkingbar;
	/// <summary>
	/// Amount added to health on each 0.1 second step of Park.
	/// </summary>
	public float value = 5.0f;
	/// <summary>
	/// Fill level of the parking bar as a percent; Park shows health/100 and resets it to 0 when
	/// the bar is full.
	/// </summary>
	public float health;
	public GameObject parkingbarshow;
	public Animation Panel1;
	public Animation Panel2;
	public Button Left;
	public Button Right;
	/// <summary>
	/// 0 or 1, which of the two level-select pages is showing; LeftClick and RightClick flip it.
	/// </summary>
	private int panelPage;
	public Text timer;
	private int seconds;
	private int minutes;
	/// <summary>
	/// Seconds left in the level; GoTimer counts it down and Update shows it as mm:ss.
	/// </summary>
	public int TimeS;
	/// <summary>
	/// Counts down with TimeS, one per second; Levels starts it at twice TimeS in every level but
	/// 17.
	/// </summary>
	public int ScoreL;
	public RawImage LeftB;
	public RawImage RightB;
	public RawImage SteeringB;
	public Scrollbar life;
	/// <summary>
	/// Update reads this flag as one hit, then clears it.
	/// </summary>
	public bool il;
	/// <summary>
	/// Hits taken in the current level; the fifth hit fails the level.
	/// </summary>
	private int hits;
	/// <summary>
	/// False for 2 seconds after a hit counts, so that a single hit lasting many frames takes only
	/// one fifth of the life bar.
	/// </summary>
	bool wait = true;
	public Canvas TimesUp;

	void Start () 
	{
		
		// PlayerPrefs.GetInt returns 0 for a key that was never stored, so this block runs only
		// until the key holds a nonzero value. It opens level 1, then writes the key so the block
		// does not run again.
		if (PlayerPrefs.GetInt ("123456") == 0) 
		{
			PlayerPrefs.SetInt("unlockLevel",1);
			PlayerPrefs.SetInt ("123456", 100);
		}
		panelPage = 0;
		PlayAreaMenu.enabled = false;
		SelectLevel.enabled = true;
		LevelFailed.enabled = false;
		LevelCompleted.enabled = false;
		Pause.enabled = false;
		carCamera = GetComponent<CarCamera> ();
		// All front and in-glass cameras start off, so only this object's camera renders until
		// CamClick switches view.
		for (int i = 0; i < CameraFront.Length; i++) 
		{
			CameraFront [i].enabled = false;
		}
		for (int i = 0; i < CameraInGlass.Length; i++) 
		{
			CameraInGlass [i].enabled = false;
		}

		setLockTexture ();
		setStars ();
		setScore ();
		SelectController();
		VolumeONOFF();
		TimesUp.enabled = false;
	}
	// Controller Selection
	void SelectController()
	{
		// Any value other than 0, 1 or 2 leaves the three control images as they are. Mode 1 hides
		// all three.
		if (PlayerPrefs.GetInt ("Controller") == 0) 
		{
			SteeringB.enabled = true;
			LeftB.enabled = false;
			RightB.enabled = false;
		}
		else if (PlayerPrefs.GetInt ("Controller") == 1) 
		{
			SteeringB.enabled = false;
			LeftB.enabled = false;
			RightB.enabled = false;
		}
		else if (PlayerPrefs.GetInt ("Controller") == 2) 
		{
			SteeringB.enabled = false;
			LeftB.enabled = true;
			RightB.enabled = true;
		}
	}
	// button click Sound
	void ClickSound()
	{
		// A sound1 value of 1 mutes button clicks; any other value, including the unset 0, plays
		// the click on the BGSound of the object named forSound.
		int sound1 = PlayerPrefs.GetInt ("sound1");
		if (sound1 != 1)
		{
			GameObject fs = GameObject.Find("forSound");
			BGSound soundC = fs.GetComponent<BGSound>();
			soundC.BTEffect();
		}
	}

	//Set Lock texture
	void setLockTexture()
	{
		// Hides the lock image of each unlocked level; with unlockLevel 3, locks 0 to 2 are
		// hidden. locks must have at least unlockLevel entries.
		int val = PlayerPrefs.GetInt ("unlockLevel");
		for(int i = 0; i < val; i++)
		{
			locks[i].enabled = false;
		}
	}
	//Set Stars
	void setStars()
	{
		int val = PlayerPrefs.GetInt ("unlockLevel");
		for(int i =0; i < val; i++)
		{
			// The stored star count is used as an index into starT, so starT needs an entry for
			// every star value GameOver can save. For example, index 2 reads StarScore3.
			int scr = PlayerPrefs.GetInt("StarScore"+(i+1));
			StarsC [i].texture = starT [scr];
		}
	}
	//Highscore
	void setScore()
	{
		//setValue
		foreach(Text score in HighScore)
		{
			// Every slot is reset first, so a locked level shows "0000" and an unlocked one shows
			// its stored score, which prints as "0" when none was saved.
			score.text = "0000";
		}
		//getValue
		int val = PlayerPrefs.GetInt ("unlockLevel");
		for(int i = 0 ; i < val; i++)
		{
			HighScore[i].text = PlayerPrefs.GetInt("HighScore"+(i+1)).ToString();
		}
	}

	void Update () 
	{
		// Runs every frame. With TimeS 75 this gives minutes 1 and seconds 15, shown as "01:15".
		minutes = TimeS / 60; 
		seconds = TimeS % 60;
		timer.text = minutes.ToString ("00") + ":" + seconds.ToString ("00");

		if (il == true) 
		{
			if (wait == true) {
				// Five hits of 0.2 take the bar from 1 to 0. That matches the hits == 5 check
				// below.
				life.size = life.size - 0.2f;
				hits += 1; 
				// Waitfor2 uses scaled time, so while PauseClick holds timeScale at 0 the 2 second
				// window does not run out.
				StartCoroutine ("Waitfor2");
				wait = false;
			}
			// The failure path stops every coroutine, including Waitfor2, so wait stays false
			// until Levels sets it back to true.
			if (hits == 5) {
				LevelFailed.enabled = true;
				LevelFailed.GetComponentInChildren<Animation> ().Play ("FAILED");

				GameObject fs1 = GameObject.Find ("forSound");
				BGSound soundC1 = fs1.GetComponent<BGSound> ();
				soundC1.CarEngineStop ();

				
				GameObject obj1 = GameObject.Find ("Add"); 
				GoogleMobileAdsDemoScript script1 = obj1.GetComponent <GoogleMobileAdsDemoScript>();
				script1.showIV();
				
				
				// hits is cleared here and again in Levels, so the next level starts with the full
				// five hits.
				hits = 0;
				StopCoroutine ("GoTimer");
				StopAllCoroutines ();
			}
			// Cleared on every frame it was set, whether or not the hit counted, so a hit during
			// the 2 second window is dropped.
			il = false;
		}
	}

	IEnumerator Waitfor2()
	{
		yield return new WaitForSeconds (2);
		wait = true;
		StopCoroutine("Waitfor2");
	}

	/// <summary>
	/// Started by name in Levels and ResumeClick, so that PauseClick can stop it by name. Each pass
	/// waits one second of scaled time and then takes one from both TimeS and ScoreL.
	/// </summary>
	IEnumerator GoTimer() 
	{
		while (true) 
		{
			yield return new WaitForSeconds (1.0f);
			TimeS -- ;
			ScoreL -- ;
			// Reaching exactly zero ends the level. TimesUp shows for 1 second, then the failed
			// menu appears, the engine stops, and half a second later the interstitial ad shows.
			if(TimeS == 0)
			{
				TimesUp.enabled = true;
				PlayAreaMenu.enabled = false;
				yield return new WaitForSeconds (1f);
				TimesUp.enabled = false;

				LevelFailed.enabled = true;
				LevelFailed.GetComponentInChildren<Animation>().Play("FAILED");

				GameObject obj1 = GameObject.Find ("forSound"); 
				BGSound script1 = obj1.GetComponent <BGSound>();
				script1.CarEngineStop();

				yield return new WaitForSeconds(0.5f);

				GameObject obj = GameObject.Find ("Add"); 
				GoogleMobileAdsDemoScript script = obj.GetComponent <GoogleMobileAdsDemoScript>();
				script.showIV ();

				StopCoroutine("GoTimer");
				// Stops all coroutines on this component, so the endless loop ends here and any
				// running Park or Waitfor2 ends too.
				StopAllCoroutines ();
			}
		}
	}


	//Crashed, Level Failed
	IEnumerator Crashed()
	{
		yield return new WaitForSeconds(1.5f);
		LevelFailed.enabled = true;
		LevelFailed.GetComponentInChildren<Animation>().Play("FAILED");
		GameObject fs = GameObject.Find ("forSound");
		BGSound sound = fs.GetComponent<BGSound>();
		sound.CarEngineStop();
		
		yield return new WaitForSeconds(0.6f);

		GameObject go = GameObject.Find ("Add");
		GoogleMobileAdsDemoScript add = go.GetComponent <GoogleMobileAdsDemoScript>();
		add.showIV();

		StopCoroutine ("GoTimer");
		StopCoroutine ("Crashed");
		StopAllCoroutines ();
	}

	//Park
	IEnumerator Park() 
	{
		parkingbarshow.SetActive(true);
		
		while (true) 
		{
			yield return new WaitForSeconds (0.1f);
			parkingbar.size = health/100f;
			health += value;
			// The exact compare works because health moves in steps of 5 from 0 and 100/100f is
			// exactly 1. A value that does not divide 100 would skip past 1.
			if (parkingbar.size == 1f)
			{
				parkingbarshow.SetActive(false);
				parkingbar.size = 0f;
				health=0;
				// GameOver scores the level before levelUpValueSet advances ParkingPlace. After
				// that, NextLevelClick loads the next level and RetryClick must restore
				// currentLevel.
				GetComponent<GameOver>().gameover();
				levelUpValueSet ();
				GameObject fs = GameObject.Find ("forSound");
				BGSound sound = fs.GetComponent<BGSound>();
				sound.CarEngineStop();
				StopCoroutine("Park");
				StopAllCoroutines();
			}
		}
	}

	/// <summary>
	/// Moves ParkingPlace to the next level and unlocks it if needed. With ParkingPlace 3 and
	/// unlockLevel 3, both become 4; with ParkingPlace 2 and unlockLevel 5, only ParkingPlace
	/// becomes 3. At level 20 nothing changes.
	/// </summary>
	public void levelUpValueSet()
	{
		int i = PlayerPrefs.GetInt("ParkingPlace");
		if (i == 20) {
			return;
		}
		PlayerPrefs.SetInt ("ParkingPlace", i + 1);
		int j = PlayerPrefs.GetInt ("unlockLevel");
		if(i+1 > j)
		{
			PlayerPrefs.SetInt("unlockLevel",j+1);
		}
	}

	//Camera change
	public void CamClick ()
	{
		ClickSound ();
		// Cycles the views. From 0 it goes to the in-glass camera (4), or to the front camera (3)
		// when MyBus is 2; 4 goes to 3, 3 goes to the far follow view (1), and 1 goes back to the
		// near view (0). The follow views switch this object's camera back on, and the others
		// switch it off.
		if (cameraView == 0) 
		{ 
			foreach (Camera cam in CameraFront) 
			{ 
				cam.enabled = false; 
			} 
			foreach (Camera cam in CameraInGlass) 
			{ 
				cam.enabled = false; 
			} 
			if (PlayerPrefs.GetInt ("MyBus") == 2) 
			{ 
				foreach (Camera cam in CameraFront) { cam.enabled = false; } 
				foreach (Camera cam in CameraInGlass) { cam.enabled = false; } 
				CameraFront [PlayerPrefs.GetInt ("MyBus")].enabled = true; 
				cameraView = 3; 
				GetComponent<Camera>().enabled = false; 
			} 
			else 
			{ 
				CameraInGlass [PlayerPrefs.GetInt ("MyBus")].enabled = true; 
				cameraView = 4; 
			} 
			GetComponent<Camera>().enabled = false; 
		} 
		else if (cameraView == 4) 
		{ 
			foreach (Camera cam in CameraFront) { cam.enabled = false; } 
			foreach (Camera cam in CameraInGlass) { cam.enabled = false; } 
			CameraFront [PlayerPrefs.GetInt ("MyBus")].enabled = true; 
			cameraView = 3; 
			GetComponent<Camera>().enabled = false; 
		} 
		else if (cameraView == 1) 
		{ 
			foreach (Camera cam in CameraFront) { cam.enabled = false; } 
			foreach (Camera cam in CameraInGlass) { cam.enabled = false; } 
			carCamera.height = 0.4f; 
			carCamera.distance = 1f; 
			cameraView = 0; 
			GetComponent<Camera>().enabled = true; 
		} 
		else if (cameraView == 3) 
		{ 
			foreach (Camera cam in CameraFront) { cam.enabled = false; } 
			foreach (Camera cam in CameraInGlass) { cam.enabled = false; } 
			carCamera.height = 0.8f; 
			carCamera.distance = 2f; 
			cameraView = 1; 
			GetComponent<Camera>().enabled = true; 
		}
	}
	//Pause Game and Pause menu Open
	public void PauseClick()
	{
		// timeScale 0 also freezes every WaitForSeconds here, so Waitfor2 and DisableButton stand
		// still until ResumeClick. GoTimer is also stopped so that ResumeClick can start one fresh
		// copy.
		Time.timeScale = 0f;
		ClickSound ();
		StopCoroutine ("GoTimer");
		Pause.enabled = true;
		GameObject fs = GameObject.Find ("forSound");
		BGSound sound = fs.GetComponent<BGSound>();
		sound.CarEngineStop();
	}
	//Resume game
	public void ResumeClick()
	{
		// Starts GoTimer again from the TimeS it had when paused; it does not reset the time.
		Time.timeScale = 1;
		ClickSound ();
		StartCoroutine ("GoTimer");
		Pause.enabled = false;
		// soundImage 1 means sound is off; any other value plays the engine again.
		int sound = PlayerPrefs.GetInt ("soundImage");
		if (sound != 1)
		{
			GameObject fs = GameObject.Find("forSound");
			BGSound soundC = fs.GetComponent<BGSound>();
			soundC.CarEnginePlay();
		}
	}
	//Main Menu
	public void HomeClick()
	{
		ClickSound ();
		GameObject obj = GameObject.Find ("Add"); 
		GoogleMobileAdsDemoScript script = obj.GetComponent <GoogleMobileAdsDemoScript>();
		script.showI ();

		// PlayArea 0 is stored before the Loading scene loads, so that scene can see the play
		// scene was left.
		PlayerPrefs.SetInt ("PlayArea", 0);
		Application.LoadLevel ("Loading");
	}
	//Select Level menu Open
	public void SelectLevelClick ()
	{
		GameObject fs = GameObject.Find ("forSound");
		BGSound sound = fs.GetComponent<BGSound>();
		sound.CarEngineStop();
		ClickSound ();

		// Puts the two level-select panels back to their start positions, with the second one 1140
		// units to the right. panelPage is reset to 0 to match.
		Panel1.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
		Panel1.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
		Panel2.GetComponent<RectTransform>().offsetMin = new Vector2(1140,0);
		Panel2.GetComponent<RectTransform>().offsetMax = new Vector2(1140,0);

		SelectLevel.enabled = true;
		PlayAreaMenu.enabled = false;
		LevelFailed.enabled = false;
		LevelCompleted.enabled = false;
		Pause.enabled = false;

		setLockTexture ();
		setStars ();
		setScore ();
		panelPage = 0;
		// This menu can be opened from Pause, so the time scale is restored here.
		Time.timeScale = 1;
	}
	//Level Failled menu Open, Retry the same Level
	public void RetryClick()
	{
		GameObject fs = GameObject.Find ("forSound");
		BGSound sound = fs.GetComponent<BGSound>();
		sound.CarEngineStop();
		ClickSound ();
		LevelFailed.enabled = false;
		LevelCompleted.enabled = false;
		PlayAreaMenu.enabled = true;
		Pause.enabled = false;
		SelectLevel.enabled = false;
		// A completed level has already moved ParkingPlace on through levelUpValueSet, so it is
		// set back to the level Levels last started before that level is rebuilt.
		PlayerPrefs.SetInt ("ParkingPlace", currentLevel);
		Levels ();
	}
	//Restart the game from Pause menu only
	public void RestartClick()
	{
		GameObject fs = GameObject.Find ("forSound");
		BGSound sound = fs.GetComponent<BGSound>();
		sound.CarEngineStop();
		ClickSound ();
		Pause.enabled = false;
		LevelFailed.enabled = false;

		// Unlike RetryClick, this leaves ParkingPlace as it is, so it reloads whatever level that
		// key holds.
		Levels ();
	}
	//Next level in Level completed menu
	public void NextLevelClick ()
	{
		GameObject fs = GameObject.Find ("forSound");
		BGSound sound = fs.GetComponent<BGSound>();
		sound.CarEngineStop();
		ClickSound ();
		LevelFailed.enabled = false;
		LevelCompleted.enabled = false;
		PlayAreaMenu.enabled = true;
		Pause.enabled = false;
		SelectLevel.enabled = false;

		// Relies on levelUpValueSet having already moved ParkingPlace to the next level.
		Levels ();
	}
	//Volume OnOFF
    public void VolumeONOFF()
	{
		// In both branches the menu music and the engine stop. Only the play-area music depends on
		// soundImage, and it plays for any value other than 1.
		int sound = PlayerPrefs.GetInt ("soundImage");
		if (sound != 1) 
		{
			GameObject fs = GameObject.Find("forSound");
			BGSound soundC = fs.GetComponent<BGSound>();
			soundC.bgStop();
			soundC.playAreaPlay();
			soundC.CarEngineStop();
		}
		else
		{
			GameObject fs = GameObject.Find("forSound");
			BGSound soundC = fs.GetComponent<BGSound>();
			soundC.bgStop();
			soundC.playAreaStop();
			soundC.CarEngineStop();
		}
	}
	//More games
	public void moregameclick ()
	{
		ClickSound ();
		GameObject obj1 = GameObject.Find ("Add");
		GoogleMobileAdsDemoScript script1 = obj1.GetComponent <GoogleMobileAdsDemoScript>();
		script1.MoreGamesLink ();
	}
	//Chose bus Scene Load
	public void SelectLevelBackClick()
	{
		ClickSound ();
		PlayerPrefs.SetInt ("PlayArea", 0);
		// Stores ChooseBus 1 as well as PlayArea 0 before the Loading scene, unlike HomeClick.
		PlayerPrefs.SetInt ("ChooseBus", 1);
		Application.LoadLevel ("Loading");
	}
	//Levels in game
	public void Levels()
	{
		TimesUp.enabled = false;
		// Saved so RetryClick can return here after levelUpValueSet has moved ParkingPlace on.
		currentLevel = PlayerPrefs.GetInt ("ParkingPlace");
		// Started before the menus are set up. A value of ParkingPlace outside 1 to 20 sets no
		// time, so TimeS keeps its last value.
		StartCoroutine ("GoTimer");
		GetComponent<Camera>().enabled = true;
		carCamera = GetComponent<CarCamera> ();
		
		carCamera.height = 0.4f;
		carCamera.distance = 1f;
		cameraView = 0;
		foreach (Camera cam in CameraFront) {
			cam.enabled = false;
		}
		foreach (Camera cam in CameraInGlass) {
			cam.enabled = false;
		}

		// Shows every road block gathered so far before FindRoadBlocks hides them all and shows
		// only the current level's block.
		foreach(Transform road in LevelRB)
		{
			road.gameObject.SetActive(true);
		}
		FindRoadBlocks ();
		FindParkPlace ();
		LevelFailed.enabled = false;
		LevelCompleted.enabled = false;
		SelectLevel.enabled = false;
		PlayAreaMenu.enabled = true;
		Pause.enabled = false;
		parkingbarshow.SetActive(false);
		parkingbar.size = 0f;
		life.size = 1f;

		hits = 0;
		il = false;
		wait = true;

		// Each branch sets the same four things: TimeS, ScoreL, GameOver.starscore, and the
		// position and rotation of the car picked by MyBus.
		if(PlayerPrefs.GetInt("ParkingPlace")==1)
		{
			TimeS = 40;
			ScoreL = 80;
			GetComponent<GameOver> ().starscore = 40;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(-17.111f,-3.025f,1.751f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, 120, 0);
		} 
		else if(PlayerPrefs.GetInt("ParkingPlace")==2)
		{
			TimeS = 50;
			ScoreL = 100;
			GetComponent<GameOver> ().starscore = 70;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(-7.43f,-3.025f,-16.75f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, 120, 0);
		} 
		else if(PlayerPrefs.GetInt("ParkingPlace")==3)
		{
			TimeS = 50;
			ScoreL = 100;
			GetComponent<GameOver> ().starscore = 70;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(2.034f,-2.512f,-20.334f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, 91, 0);
		} 
		else if(PlayerPrefs.GetInt("ParkingPlace")==4)
		{
			TimeS = 60;
			ScoreL = 120;
			GetComponent<GameOver> ().starscore = 80;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(-14.38f,-3.799f,29.55f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, -12f, 0);
		} 
		else if(PlayerPrefs.GetInt("ParkingPlace")==5)
		{
			TimeS = 40;
			ScoreL = 80;
			GetComponent<GameOver> ().starscore = 60;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(1.608f,-3.799f,57.083f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, 210, 0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==6)
		{
			TimeS = 55;
			ScoreL = 110;
			GetComponent<GameOver> ().starscore = 65;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(20.918f,-3.34f,53.377f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, 145.410f, 0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==7)
		{
			TimeS = 80;
			ScoreL = 160;
			GetComponent<GameOver> ().starscore = 95;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(17.367f,-3.299f,55.302f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f, -76.3f, 0f);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==8)
		{
			TimeS = 65;
			ScoreL = 130;
			GetComponent<GameOver> ().starscore = 75;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(-1.43f, -3.004f, 16.26f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f, -252.6f, 0f);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==9)
		{
			TimeS = 75;
			ScoreL = 150;
			GetComponent<GameOver> ().starscore = 85;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(19.227f, -2.412f, -4.823f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f, 52.84f, 0f);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==10)
		{
			TimeS = 110;
			ScoreL = 220;
			GetComponent<GameOver> ().starscore = 125;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(0.19f,-3.212f,5.78f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f, 52.84f, 0f);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==11)
		{
			TimeS = 110;
			ScoreL = 220;
			GetComponent<GameOver> ().starscore = 125;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(17.503f,-2.485f,-6.489f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f, -140.87f, 0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==12)
		{
			TimeS = 63;
			ScoreL = 126;
			GetComponent<GameOver> ().starscore = 63;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(16.435f,-2.485f,-5.037f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f, -373.8f, 0f);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==13)
		{
			TimeS = 90;
			ScoreL = 180;
			GetComponent<GameOver> ().starscore = 110;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(-8.05f,-2.934f,-6.03f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f, -282.6f, 0f);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==14)
		{
			TimeS = 60;
			ScoreL = 120;
			GetComponent<GameOver> ().starscore = 80;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(1.232f,-3.8f,42.183f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f,-192.1f,0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==15)
		{
			TimeS = 100;
			ScoreL = 200;
			GetComponent<GameOver> ().starscore = 125;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(18.243f,-3.8f,29.437f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f,-128.2f,0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==16)
		{
			TimeS = 105;
			ScoreL = 210;
			GetComponent<GameOver> ().starscore = 130;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(16.452f,-2.473f,-4.797f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f,-22.62f,0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==17)
		{
			TimeS = 119;
			ScoreL = 240;
			GetComponent<GameOver> ().starscore = 140;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(16.5f, -3.302f, 55.39f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0f,-91.32f,0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==18)
		{
			TimeS = 105;
			ScoreL = 210;
			GetComponent<GameOver> ().starscore = 130;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(20.03f, -2.452f, -4.81f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, 50, 0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==19)
		{
			TimeS = 110;
			ScoreL = 220;
			GetComponent<GameOver> ().starscore = 135;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(-12.982f,-3f,-1.698f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, -36.11f, 0);
		}
		else if(PlayerPrefs.GetInt("ParkingPlace")==20)
		{
			TimeS = 115;
			ScoreL = 230;
			GetComponent<GameOver> ().starscore = 140;
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.position = new Vector3(1.753f,-3.835f,57.47f);
			UserCar[PlayerPrefs.GetInt("MyBus")].transform.rotation = Quaternion.Euler(0, 206.9f, 0);
		}


		int sound = PlayerPrefs.GetInt ("soundImage");
		if (sound != 1)
		{
			GameObject fs = GameObject.Find("forSound");
			BGSound soundC = fs.GetComponent<BGSound>();
			soundC.CarEnginePlay();
		}
		GameObject fs1 = GameObject.Find("forSound");
		BGSound soundC1 = fs1.GetComponent<BGSound>();
		// Gives the engine sound the selected car's top speed.
		soundC1.MAXSPEED = UserCar[PlayerPrefs.GetInt("MyBus")].GetComponent<CarDriver>().topSpeed;

		GetComponent<GameOver>().StartM ();
		// GameOver.StartM runs first, then both touch-up calls on the car's CarDriver.
		UserCar[PlayerPrefs.GetInt("MyBus")].GetComponent<CarDriver>().touchUpForword();
		UserCar[PlayerPrefs.GetInt("MyBus")].GetComponent<CarDriver>().touchUpBack();

	
		Time.timeScale = 1;
	}
	//FindRoadblocks
	void FindRoadBlocks()
	{
		// Collects the transforms under LevelBlocks, the parent included. The counter b only moves
		// on when the next name in sequence is found, so Level2 is taken only after Level1 has
		// been met in hierarchy order.
		LevelRoadBlocks = LevelBlocks.GetComponentsInChildren<Transform>();
		int b =1;
		foreach(Transform road in LevelRoadBlocks)
		{
			if(road.name == "Level"+b)
			{
				LevelRB.Add(road);
				b+=1;
			}
		}

		foreach(Transform road in LevelRB)
		{
			road.gameObject.SetActive(false);
		}

		// With ParkingPlace 4 this shows entry 3, the block named Level4.
		LevelRB[PlayerPrefs.GetInt("ParkingPlace")-1].gameObject.SetActive(true);
	}
	//FindParkPlace
	void FindParkPlace()
	{
		// Uses the same sequential name match as FindRoadBlocks, but for the parking spots under
		// LevelParkingPlace.
		LevelPark = LevelParkingPlace.GetComponentsInChildren<Transform>();

		int b =1;

		foreach(Transform park in LevelPark)
		{
			if(park.name == "Level"+b)
			{
				LevelPP.Add(park);
				b+=1;
			}
		}
		
		foreach(Transform park in LevelPP)
		{
			park.gameObject.SetActive(false);
		}
		// Only the current level's parking spot stays active.
		LevelPP[PlayerPrefs.GetInt("ParkingPlace")-1].gameObject.SetActive(true);
	}
	// 20 Level functions
	public void level1()
	{
		ClickSound ();
		PlayerPrefs.SetInt("ParkingPlace",1);
		Levels ();
	}
	/// <summary>
	/// Each level button from 2 to 20 starts its level only when unlockLevel has reached it; level
	/// 1 is always open.
	/// </summary>
	public void level2()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 2) {
			PlayerPrefs.SetInt ("ParkingPlace", 2);
			Levels ();
		}
	}
	public void level3()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 3) 
		{
			PlayerPrefs.SetInt ("ParkingPlace", 3);
			Levels ();
		}
	}
	public void level4()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 4) {
			PlayerPrefs.SetInt ("ParkingPlace", 4);
			Levels ();
		}
	}
	public void level5()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 5) {
			PlayerPrefs.SetInt ("ParkingPlace", 5);
			Levels ();
		}
	}
	public void level6()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 6) {
			PlayerPrefs.SetInt ("ParkingPlace", 6);
			Levels ();
		}
	}
	public void level7()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 7) {
			PlayerPrefs.SetInt ("ParkingPlace", 7);
			Levels ();
		}
	}
	public void level8()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 8) {
			PlayerPrefs.SetInt ("ParkingPlace", 8);
			Levels ();
		}
	}
	public void level9()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 9) {
			PlayerPrefs.SetInt ("ParkingPlace", 9);
			Levels ();
		}
	}
	public void level10()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 10) {
			PlayerPrefs.SetInt ("ParkingPlace", 10);
			Levels ();
		}
	}
	public void level11()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 11) {
			PlayerPrefs.SetInt ("ParkingPlace", 11);
			Levels ();
		}
	}
	public void level12()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 12) {
			PlayerPrefs.SetInt ("ParkingPlace", 12);
			Levels ();
		}
	}
	public void level13()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 13) {
			PlayerPrefs.SetInt ("ParkingPlace", 13);
			Levels ();
		}
	}
	public void level14()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 14) {
			PlayerPrefs.SetInt ("ParkingPlace", 14);
			Levels ();
		}
	}
	public void level15()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 15) {
			PlayerPrefs.SetInt ("ParkingPlace", 15);
			Levels ();
		}
	}
	public void level16()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 16) {
			PlayerPrefs.SetInt ("ParkingPlace", 16);
			Levels ();
		}
	}
	public void level17()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 17) {
			PlayerPrefs.SetInt ("ParkingPlace", 17);
			Levels ();
		}
	}
	public void level18()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 18) {
			PlayerPrefs.SetInt ("ParkingPlace", 18);
			Levels ();
		}
	}
	public void level19()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 19) {
			PlayerPrefs.SetInt ("ParkingPlace", 19);
			Levels ();
		}
	}
	public void level20()
	{
		ClickSound ();
		int i  =PlayerPrefs.GetInt("unlockLevel");
		if (i >= 20) {
			PlayerPrefs.SetInt ("ParkingPlace", 20);
			Levels ();
		}
	}
	//Left button0 = up & 1 = down
	public void LeftClick()
	{
		ClickSound ();
		if (panelPage == 0) 
		{
			Panel1.Play ("Panel1Left");
			Panel2.Play ("Panel2Left");
			panelPage = 1;
		}
		else
		{
			Panel1.Play ("Panel1Right");
			Panel2.Play ("Panel2Right");
			panelPage = 0;
		}
		// Both arrows are blocked while the slide plays, so a quick second click cannot get
		// panelPage out of step with the panels.
		StartCoroutine ("DisableButton");
	}
	//Right button1 = down & 0 = up
	public void RightClick()
	{
		ClickSound ();
		if (panelPage == 1)
		{
			Panel2.Play ("Panel2Right");
			Panel1.Play ("Panel1Right");
			panelPage = 0;
		} 
		else 
		{
			Panel2.Play ("Panel2Left");
			Panel1.Play ("Panel1Left");
			panelPage = 1;
		}
		StartCoroutine ("DisableButton");
	}

	//Disable Left and Right buttons while the panels slide
	IEnumerator DisableButton()
	{
		Left.interactable = false;
		Right.interactable = false;
		// One second of scaled time; if the game is paused at this point, the arrows stay blocked
		// until it resumes.
		yield return new WaitForSeconds (1f);
		Left.interactable = true;
		Right.interactable = true;
		StopCoroutine ("DisableButton");
	}

}
