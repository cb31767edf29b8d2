/*
 * Runs a menu scene with a splash canvas, a vehicle chooser, an options panel for music and
 * control scheme, and an exit dialog. The chooser cycles through GOList and keeps one entry active
 * at a time. Choices are written to PlayerPrefs under "MyBus", "Controller", "sound1", "allSound",
 * "soundImage" and "PlayArea". Sound goes through the BGSound component on the "forSound" object.
 * Ad, rate and more-games actions go through the GoogleMobileAdsDemoScript component on "Add".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SelectCar : MonoBehaviour {

    public GameObject[] GOList;
	/// <summary>
	/// Index of the single active GOList entry, kept in 0..Length-1 by ShowID.
	/// </summary>
	private int _currentID;
	private int _currentID1;
	public RawImage[] MusicOnOff;
	/// <summary>
	/// One image is enabled per scheme: index 0 is tilt (Controller 1), index 1 is arrows
	/// (Controller 2), index 2 is wheel (Controller 0).
	/// </summary>
	public RawImage[] Controllers;
	public Canvas ChooseBus, Splash, Option;
	public Animation splashanim, optionanim;
	public Canvas exit;
	void  Awake ()
	{
        Time.timeScale = 1;
		_currentID = 0;
		PlayerPrefs.SetInt("MyBus",_currentID);
        // Deactivating every entry first leaves exactly one active after ShowID(0), because ShowID
        // only turns off the entry at _currentID.
        foreach(GameObject x in GOList)
		{
			x.SetActive (false);
		}
		ShowID (0);
		ChooseBus.enabled = false;
		Option.enabled = false;
		Controllers[0].enabled = false;
		Controllers[1].enabled = false;
		Controllers[2].enabled = true;
		PlayerPrefs.SetInt ("Controller",0);
		
		// An FCheck of 0 marks a first launch. musicOnOff then mutes and stores sound1 and
		// soundImage as 1, lines below reset both to 0, and allSound is now 1, so VolumeONOFF
		// turns music back on and shows MusicOnOff[0].
		int FCheck = PlayerPrefs.GetInt("FCheck");
		if(FCheck==0)
		{
			musicOnOff();
			PlayerPrefs.SetInt("FCheck",50);
			PlayerPrefs.SetInt ("sound1",0);
			PlayerPrefs.SetInt("soundImage",0);
		}
		// Every musicOnOff call stores allSound as 1, so later launches restore music and icon
		// from soundImage.
		int allSound = PlayerPrefs.GetInt("allSound");
		if(allSound == 1)
		{
			VolumeONOFF();
		}
		
		GetComponent<CamCam>().enabled = false;
		// A stored ChooseBus of 1 opens the chooser directly. Overwriting the flag makes the next
		// load start at the splash again.
		if(PlayerPrefs.GetInt("ChooseBus") == 1)
		{
			ChooseBus.enabled = true;
			Splash.enabled = false;
			GetComponent<CamCam>().enabled = true;
			PlayerPrefs.SetInt ("ChooseBus",12345);
		}
	}
	
	IEnumerator DisplayAdds()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject go1 = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();
	}
	void Update()
	{
		if(Input.GetKeyDown (KeyCode.RightArrow))
		{
            ShowNext ();
			PlayerPrefs.SetInt("MyBus",_currentID);
		}
		if(Input.GetKeyDown (KeyCode.LeftArrow))
		{
            ShowPrevious();
			PlayerPrefs.SetInt("MyBus",_currentID);
		}
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            exit.enabled = true;
        }
	}

	void ClickSound()
	{
		// A sound1 of 1 means muted, so the click effect plays only while music is on.
		int check = PlayerPrefs.GetInt("sound1");
		if(check != 1)
		{
			GameObject sound = GameObject.Find("forSound");
			BGSound bgSound = sound.GetComponent<BGSound>();
			bgSound.BTEffect();
		}
	}
	
	public void  getLeftHit ()
	{
		ClickSound();
		ShowPrevious ();
		PlayerPrefs.SetInt("MyBus",_currentID);
    }
	
	public void  getRightHit ()
	{
		ClickSound();
        ShowNext ();
		PlayerPrefs.SetInt("MyBus",_currentID);
    }
	

	void ShowNext ()
	{
       
        _currentID1++;
		ShowID (_currentID + 1);
	}
	
	void ShowPrevious ()
	{
         _currentID1--;
		ShowID (_currentID-1);
	}
	
	/// <summary>
	/// Out-of-range IDs wrap around. With 3 entries, -1 becomes 2 and 3 becomes 0. The old entry is
	/// hidden before the new one is shown.
	/// </summary>
	void ShowID (int ID)
	{
		if (ID < 0) {
            ID = GOList.Length - 1;
		}
        else if (ID > GOList.Length - 1) {
			ID = 0;
		}
		
		GOList [_currentID].SetActive (false);
		_currentID = ID;
		GOList [_currentID].SetActive (true);
	}
	
	public void back()
	{
		ClickSound();
		ChooseBus.enabled = false;
		Splash.enabled = true;
		GetComponent<CamCam>().enabled = false;
		splashanim.Play();
	}
	
	public void Next()
	{
		ClickSound();
		// PlayArea is stored before the "Loading" scene is loaded.
		PlayerPrefs.SetInt("PlayArea",1);
		Application.LoadLevel("Loading");
	}
	
	public void moregameclick()
	{
		ClickSound();
		GameObject go = GameObject.Find("Add");
		GoogleMobileAdsDemoScript ad = go.GetComponent<GoogleMobileAdsDemoScript>();
		ad.MoreGamesLink();
	}
	
	public void Play()
	{
		ClickSound();
		ChooseBus.enabled = true;
		Splash.enabled = false;
		GetComponent<CamCam>().enabled = true;
	}
	
	public void OptionClick()
	{
		ClickSound();
		Option.enabled = true;
		optionanim.Play("option");
	}
	
	public void OptionCloseClick()
	{
		ClickSound();
		optionanim.Play("optionclose");
		 // The close animation plays for 0.5 s before the options canvas is disabled.
		 StartCoroutine("disableoption");
	}
	
	IEnumerator disableoption()
	{
		yield return new WaitForSeconds(0.5f);
		Option.enabled = false;
		StopCoroutine("disableoption");
	}
	
	public void tiltclick()
	{
		ClickSound();
		Controllers[0].enabled = true;
		Controllers[1].enabled = false;
		Controllers[2].enabled = false;
		PlayerPrefs.SetInt ("Controller",1);
	}
	
	public void arrowclick()
	{
		ClickSound();
		Controllers[0].enabled = false;
		Controllers[1].enabled = true;
		Controllers[2].enabled = false;
		PlayerPrefs.SetInt ("Controller",2);
	}
	
	public void wheelclick()
	{
		ClickSound();
		Controllers[0].enabled = false;
		Controllers[1].enabled = false;
		Controllers[2].enabled = true;
		PlayerPrefs.SetInt ("Controller",0);
	}
	
	/// <summary>
	/// The ad is shown first, and Quit_Click is invoked by name 2.5 s later.
	/// </summary>
	public void Exit_Yes()
	{
		ClickSound();
		GameObject go = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = go.GetComponent<GoogleMobileAdsDemoScript>();
		add.showI();
		Invoke("Quit_Click",2.5f);
	}
	
	public void Exit_Click()
	{
		ClickSound();
        exit.enabled = true;
	}
	
	public void Exit_No()
	{
		ClickSound();
        exit.enabled = false;
	}

	public void Quit_Click()
	{

		Application.Quit();
	}
	
	public void rateusclick()
	{
		ClickSound();
		GameObject go = GameObject.Find("Add");
		GoogleMobileAdsDemoScript ad = go.GetComponent<GoogleMobileAdsDemoScript>();
		ad.RateUsLink();
	}
	
	/// <summary>
	/// Toggles on sound1: 0 mutes and stores 1, any other value plays and stores 0. ClickSound runs
	/// before the toggle, so it is heard when muting but not when unmuting.
	/// </summary>
	public void musicOnOff()
	{
		ClickSound();
		int check = PlayerPrefs.GetInt("sound1");
		if(check == 0)
		{
			GameObject sound = GameObject.Find("forSound");
			BGSound bgSound = sound.GetComponent<BGSound>();
			bgSound.bgStop();
			bgSound.playAreaStop();
			MusicOnOff[0].enabled = false;
			MusicOnOff[1].enabled = true;
			PlayerPrefs.SetInt("sound1",1);
			PlayerPrefs.SetInt("allSound",1);
			PlayerPrefs.SetInt("soundImage",1);
			
		}
		else{
			GameObject sound = GameObject.Find("forSound");
			BGSound bgSound = sound.GetComponent<BGSound>();
			bgSound.bgPlay();
			bgSound.playAreaStop();
			MusicOnOff[0].enabled = true;
			MusicOnOff[1].enabled = false;
			
			PlayerPrefs.SetInt("sound1",0);
			PlayerPrefs.SetInt("allSound",1);
			PlayerPrefs.SetInt("soundImage",0);
			
		}
		
	}
	
	/// <summary>
	/// Applies the stored soundImage to music and icons without writing prefs. 1 means muted.
	/// </summary>
	public void VolumeONOFF()
	{	
		int soundImage = PlayerPrefs.GetInt("soundImage");
		if(soundImage != 1)
		{
			GameObject sound = GameObject.Find("forSound");
			BGSound bgSound = sound.GetComponent<BGSound>();
			bgSound.bgPlay();
			bgSound.playAreaStop();
			MusicOnOff[0].enabled = true;
			MusicOnOff[1].enabled = false;
		}
		else{
			GameObject sound = GameObject.Find("forSound");
			BGSound bgSound = sound.GetComponent<BGSound>();
			bgSound.bgStop();
			bgSound.playAreaStop();
			MusicOnOff[0].enabled = false;
			MusicOnOff[1].enabled = true;
		}
	}

    public void PrivacyPolicyClick()
    {
        Application.OpenURL("http://gamestudio.example/Privacy_policy.php");
    }

}
