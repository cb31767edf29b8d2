/*
 * Shows a timed loading bar while the next scene loads in the background: PlayArea when the stored
 * PlayArea flag is 1, otherwise ChooseBus.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Image LevelSCR;
    private AsyncOperation ASY;
    private AsyncOperation ASY1;
    private float COUNTER = 0;
    // Use this for initialization
    void Start()
    {
        // WaitForSeconds uses scaled time, so a timeScale left at 0 would stall the counter.
        Time.timeScale = 1;
        GameObject admo = GameObject.Find("Add");
        GoogleMobileAdsDemoScript Script = admo.GetComponent<GoogleMobileAdsDemoScript>();
        if (PlayerPrefs.GetInt("PlayArea") == 1)
        {
            ASY = Application.LoadLevelAsync("PlayArea");
        }
        else
        {
            ASY = Application.LoadLevelAsync("ChooseBus");
        }
        // The scene loads but stays inactive until the counter releases it.
        ASY.allowSceneActivation = false;
        StartCoroutine("StartCounter");
    }

    IEnumerator StartCounter()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            COUNTER++;
            // Fills by 0.01 every 0.1 seconds, so the bar is full and the scene is allowed to
            // activate after about 10 seconds, however fast the load finished.
            LevelSCR.fillAmount = COUNTER / 100f;
            if (COUNTER >= 100)
            {
                StopCoroutine("StartCounter");
                ASY.allowSceneActivation = true;
            }

        }
    }
}
