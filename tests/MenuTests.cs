/*
 * Drives the main menu through Player: Do runs named clicks, key presses and waits and returns
 * text, Pref reads a saved integer, and Get finds a component by object name. xUnit makes a new
 * MenuTests for each test, so every test has its own Player, and Restart starts over while saved
 * prefs carry across.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    readonly Player player = new Player();

    /// <summary>
    /// Reads the stub flag that Play sets and Stop clears.
    /// </summary>
    static bool Playing(string sound) { return Player.Get<AudioSource>(sound).isPlaying; }

    [Fact]
    public void FirstLaunchTurnsMusicOnAndSavesIt()
    {
        // The four values are read as one array so that a failure shows all of them at once.
        Assert.Equal(new[] { 50, 0, 0, 1 }, new[] { Player.Pref("FCheck"), Player.Pref("sound1"), Player.Pref("soundImage"), Player.Pref("allSound") });
        Assert.True(Playing("BackGroundSound"));
        Assert.True(Player.Get<RawImage>("MusicOn").enabled);
        Assert.False(Player.Get<RawImage>("MusicOff").enabled);
    }

    [Fact]
    public void MusicOffIsSavedAndHoldsAtTheNextStart()
    {
        player.Do("musicOnOff");
        Assert.False(Playing("BackGroundSound"));
        Assert.True(Player.Get<RawImage>("MusicOff").enabled);
        Assert.Equal(1, Player.Pref("soundImage"));
        // After Restart the saved soundImage must still leave the music off, and the next toggle
        // must turn it back on.
        player.Restart();
        Assert.False(Playing("BackGroundSound"));
        Assert.True(Player.Get<RawImage>("MusicOff").enabled);
        player.Do("musicOnOff");
        Assert.True(Playing("BackGroundSound"));
        Assert.True(Player.Get<RawImage>("MusicOn").enabled);
    }

    [Fact]
    public void PlayOpensTheChooserWithTheOrbitCameraAndBackCloses()
    {
        Transform camera = GameObject.Find("MenuCamera").transform;
        Vector3 before = camera.position;
        // Waiting alone must leave the camera still, so any later movement comes from Play.
        player.Do("wait 1");
        Assert.Equal(before, camera.position);
        player.Do("Play", "wait 1");
        Assert.True(Player.Get<Canvas>("ChooseBus").enabled);
        Assert.False(Player.Get<Canvas>("Splash").enabled);
        Assert.NotEqual(before, camera.position);
        // An equal magnitude to three decimals means the camera kept its distance from the world
        // origin, as it does when turning about an axis through the origin.
        Assert.Equal(before.magnitude, camera.position.magnitude, 3);
        player.Do("back");
        Assert.True(Player.Get<Canvas>("Splash").enabled);
        Assert.False(Player.Get<CamCam>("MenuCamera").enabled);
    }

    [Fact]
    public void ChooserButtonsAndArrowKeysWrapAndSaveTheBus()
    {
        // From index 0, two right clicks reach index 2, which is shown as Bus_3. A third right
        // click wraps back to 0.
        player.Do("Play", "getRightHit", "getRightHit");
        Assert.Contains("shown: Bus_3\n", player.Do("show"));
        Assert.Equal(2, Player.Pref("MyBus"));
        player.Do("getRightHit");
        Assert.Contains("shown: Bus_1\n", player.Do("show"));
        Assert.Equal(0, Player.Pref("MyBus"));
        player.Do("getLeftHit");
        Assert.Equal(2, Player.Pref("MyBus"));
        // A short press and release steps once, so index 2 wraps to 0.
        player.Do("key right down", "wait 0.02", "key right up");
        Assert.Contains("shown: Bus_1\n", player.Do("show"));
        Assert.Equal(0, Player.Pref("MyBus"));
        // Left is held without release, and from index 0 it must end on Bus_3.
        player.Do("key left down", "wait 0.1");
        Assert.Contains("shown: Bus_3\n", player.Do("show"));
    }

    [Fact]
    public void OptionsSetTheControllerAndCloseAfterHalfASecond()
    {
        RawImage[] images = { Player.Get<RawImage>("TiltOn"), Player.Get<RawImage>("ArrowsOn"), Player.Get<RawImage>("WheelOn") };
        player.Do("OptionClick");
        Assert.True(Player.Get<Canvas>("Option").enabled);
        string[] clicks = { "tiltclick", "arrowclick", "wheelclick" };
        int[] controller = { 1, 2, 0 };
        for (int i = 0; i < 3; i++)
        {
            player.Do(clicks[i]);
            Assert.Equal(controller[i], Player.Pref("Controller"));
            for (int j = 0; j < 3; j++) Assert.Equal(i == j, images[j].enabled);
        }
        // The canvas is still open at 0.46 s and closed by 0.52 s, so it turns off between those
        // times.
        player.Do("OptionCloseClick", "wait 0.46");
        Assert.Equal("optionclose", Player.Get<Animation>("OptionAnimation").clip);
        Assert.True(Player.Get<Canvas>("Option").enabled);
        player.Do("wait 0.06");
        Assert.False(Player.Get<Canvas>("Option").enabled);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        // The output of all three clicks is searched as one string, and only the start of each
        // address is matched.
        string opened = player.Do("rateusclick", "moregameclick", "PrivacyPolicyClick");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", opened);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", opened);
        Assert.Contains("OpenURL http://gamestudio.example/Privacy_policy.php", opened);
    }

    [Fact]
    public void ExitDialogOpensByButtonOrBackKeyAndYesQuitsAfterAnAd()
    {
        Canvas exit = Player.Get<Canvas>("Exit");
        player.Do("Exit_Click");
        Assert.True(exit.enabled);
        // At 2.4 s after Yes the ad has been shown but the game still runs; by 2.6 s it has quit.
        Assert.Contains("Interstitial shown", player.Do("Exit_Yes", "wait 2.4"));
        Assert.False(Engine.quit);
        player.Do("wait 0.2");
        Assert.True(Engine.quit);

        player.Restart();
        // The canvas is fetched again so that the checks use the one found after Restart.
        exit = Player.Get<Canvas>("Exit");
        player.Do("key escape down", "wait 0.02");
        Assert.True(exit.enabled);
        player.Do("Exit_No");
        Assert.False(exit.enabled);
    }

    [Fact]
    public void ClickSoundPlaysUnlessMusicIsMuted()
    {
        AudioSource click = Player.Get<AudioSource>("BTSound");
        // The sound is stopped first, so isPlaying proves that the next click started it.
        click.Stop();
        player.Do("Play");
        Assert.True(click.isPlaying);
        player.Do("musicOnOff");
        click.Stop();
        // With music muted by musicOnOff, back must not start the click sound.
        player.Do("back");
        Assert.False(click.isPlaying);
    }

    [Fact]
    public void ScalingFollowsTheScreen()
    {
        RectTransform screen = GameObject.Find("Screen").GetComponent<RectTransform>();
        screen.sizeDelta = new Vector2(2064, 900);
        // The wait lets the scripts pick up the new screen size before the sizes are read.
        player.Do("wait 0.02");
        Assert.Equal(new Vector2(2064, 900), Player.Get<RectTransform>("Background").sizeDelta);
        Assert.Equal(new Vector2(450, 150), Player.Get<RectTransform>("ButtonPanel").sizeDelta);
        Assert.Equal(new Vector2(2064, 120), Player.Get<RectTransform>("Header").sizeDelta);
        screen.sizeDelta = new Vector2(1032, 1200);
        player.Do("wait 0.02");
        Assert.Equal(new Vector2(300, 100), Player.Get<RectTransform>("ButtonPanel").sizeDelta);
        Assert.Equal(new Vector2(1032, 80), Player.Get<RectTransform>("Header").sizeDelta);
    }
}
