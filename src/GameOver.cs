/*
 * Ends a level: it freezes the timer, turns the remaining time into a score and a one-to-three
 * star rating, saves both per parking place, then animates them on the level-completed canvas.
 * StartM must run first so startTime holds the timer value at the start of play. gameover launches
 * three coroutines that each set a flag when done. Update waits for all three flags, then shows
 * the video interstitial once and clears the flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    #region PublicVariables 
    public Text HighScore, YourScore;

    public Canvas levelcompleted;
    #endregion
    #region privatevariables 
    private int secondsUsed;
    #endregion
    #region publicvariables 
    public RawImage stars;
    public Texture[] starsT;
    /// <summary>
    /// Time budget for the star rating: finishing within half of it earns three stars, within three
    /// quarters two, otherwise one.
    /// </summary>
    public int starscore;
    #endregion
    #region privatevariables 
    private int tTime;
    /// <summary>
    /// Set by the three display coroutines; Update acts only once all are true.
    /// </summary>
    private bool starsShown, highScoreShown, yourScoreShown;

    private int score, startTime;
    #endregion


    #region publicFunctions 


    public void StartM()
    {

        levelcompleted.enabled = false;
        // Read from the PlayArea on this object, while gameover reads the one on MainCamera; both
        // must be the same timer for secondsUsed to be right.
        startTime = GetComponent<PlayArea>().TimeS;
    }
    void Update()
    {
        if (starsShown && highScoreShown && yourScoreShown)
        {
            // The ad controller is found by name each time, since it persists across scenes rather
            // than being linked in this scene.
            GameObject admo = GameObject.Find("Add");
            GoogleMobileAdsDemoScript Script = admo.GetComponent<GoogleMobileAdsDemoScript>();
            Script.showIV();
            starsShown = false;
            highScoreShown = false;
            yourScoreShown = false;

        }

    }
    #endregion

    #region gameover 
    public void gameover()
    {
        GameObject mainCame = GameObject.Find("MainCamera");
        PlayArea Script = mainCame.GetComponent<PlayArea>();
        // Stops the countdown so TimeS no longer changes while the score is computed.
        Script.StopCoroutine("GoTimer");

        // With startTime 120 and TimeS 40 this gives 80 seconds used.
        secondsUsed = startTime - Script.TimeS;

        int ParkingPlace = PlayerPrefs.GetInt("ParkingPlace");
        // Keys are suffixed with the parking place, so ParkingPlace 3 uses HighScore3 and
        // StarScore3.
        string MyCount = string.Empty + ParkingPlace;
        if (Script.ScoreL > 2)
        {
            // With ScoreL 4 and 40 seconds left this gives (int)(40 * 4 * 1.05) = 168.
            score = (int)(Script.TimeS * Script.ScoreL * 1.05f);
            if (score > PlayerPrefs.GetInt("HighScore" + MyCount))
            {
                PlayerPrefs.SetInt("HighScore" + MyCount, score);
            }


        }
        else
        {
            // Low ScoreL values are ignored here: TimeS 40 gives (int)(40 * 1.05) = 42.
            score = (int)(Script.TimeS * 1.05f);

            if (score > PlayerPrefs.GetInt("HighScore" + MyCount))
            {
                PlayerPrefs.SetInt("HighScore" + MyCount, score);
            }

        }
        // Integer halving: starscore 100 gives half 50 and quarter 25, so 50 seconds or less earns
        // three stars, 51 to 75 two, and more than that one.
        int half = starscore / 2;
        int quarter = half / 2;
        if (secondsUsed <= half)
        {
            // The stored best rating is only raised, never lowered; Stars holds this run's rating
            // for StarImages to read.
            if (PlayerPrefs.GetInt("StarScore" + MyCount) < 3)
            {
                PlayerPrefs.SetInt("StarScore" + MyCount, 3);
            }
            PlayerPrefs.SetInt("Stars", 3);
        }
        else if (secondsUsed <= half + quarter)
        {
            if (PlayerPrefs.GetInt("StarScore" + MyCount) < 2)
            {
                PlayerPrefs.SetInt("StarScore" + MyCount, 2);
            }
            PlayerPrefs.SetInt("Stars", 2);
        }
        else
        {
            if (PlayerPrefs.GetInt("StarScore" + MyCount) < 1)
            {
                PlayerPrefs.SetInt("StarScore" + MyCount, 1);
            }
            PlayerPrefs.SetInt("Stars", 1);
        }
        StartCoroutine("StarImages");
        StartCoroutine("HighscoreTimer");
        StartCoroutine("YourscoreTimer");
        levelcompleted.enabled = true;
    }

    IEnumerator StarImages()
    {

        int totalstar = PlayerPrefs.GetInt("Stars");
        for (int i = 0; i < totalstar; i++)
        {
            // starsT needs at least as many textures as the rating, which is at most three.
            stars.texture = starsT[i];
            int soundImage = PlayerPrefs.GetInt("soundImage");
            // The star sound plays unless soundImage is stored as 1.
            if (soundImage != 1)
            {
                GameObject fs = GameObject.Find("forSound");
                BGSound sound = fs.GetComponent<BGSound>();
                sound.StarSoundPlay();
            }
            yield return new WaitForSeconds(0.7f);
        }

        // The interstitial cannot open until this extra pause after the last star has ended.
        yield return new WaitForSeconds(2f);
        starsShown = true;
        StopCoroutine("StarImages");
    }
    IEnumerator HighscoreTimer()
    {
        int ParkingPlace = PlayerPrefs.GetInt("ParkingPlace");
        string MyCount = string.Empty + ParkingPlace;
        int maxcount = PlayerPrefs.GetInt("HighScore" + MyCount);

        // i grows by 112 per pass (111 plus the i++ below), once every 0.01 seconds; for a score
        // of 168 the text shows 0, then 112, then the exact value set after the loop.
        for (int i = 0; i <= maxcount; i += 111)
        {
            yield return new WaitForSeconds(0.01f);
            HighScore.text = i.ToString();
            i++;
        }
        HighScore.text = maxcount.ToString();
        highScoreShown = true;
        StopCoroutine("HighscoreTimer");
    }
    IEnumerator YourscoreTimer()
    {
        int maxcount = score;
        for (int i = 0; i <= maxcount; i += 111)
        {
            yield return new WaitForSeconds(0.01f);
            YourScore.text = i.ToString();
            i++;
        }
        YourScore.text = maxcount.ToString();
        yourScoreShown = true;
        StopCoroutine("YourscoreTimer");
    }
    #endregion
}
