/*
 * Drives the play-area scene through typed player commands and checks level selection, the bus
 * spawn, each control scheme, parking, the ways a level fails, the menus and the saved progress.
 * xUnit builds a new instance for every test, so each test gets a fresh Player with its own
 * PlayerPrefs file and starts at ChooseBus. Open passes menu commands, then Next, waits out the
 * loading screen and presses a level button. The static helpers look objects up by name on every
 * call, so they always read whichever scene is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayAreaTests
{
    /// <summary>
    /// Created once per test through the field initializer, so no prefs or scene state carries over
    /// between tests.
    /// </summary>
    readonly Player player = new Player();

    static PlayArea Play { get { return Player.Get<PlayArea>("MainCamera"); } }
    /// <summary>
    /// Bus_1 is the bus spawned when no bus-choice command is given; tests that pick another bus
    /// (getRightHit, getLeftHit) look that bus up themselves.
    /// </summary>
    static CarDriver Bus { get { return Player.Get<CarDriver>("Bus_1"); } }
    /// <summary>
    /// A screen counts as shown when its Canvas component is enabled, not when its GameObject is
    /// active.
    /// </summary>
    static bool Shown(string canvas) { return Player.Get<Canvas>(canvas).enabled; }

    /// <summary>The menu commands, then Next, the loading screen and a level button.</summary>
    void Open(string level, params string[] menu)
    {
        player.Do(menu);
        // Ten seconds covers the loading bar that ScenesTests times, and the extra 0.1 s lets the
        // scene switch happen.
        player.Do("Next", "wait 10.1", level);
    }

    /// <summary>
    /// Projects the velocity on the bus's right axis, which serves as its forward axis (the follow
    /// camera sits along -right); positive means driving forward, negative means reversing.
    /// </summary>
    static float Along(CarDriver bus) { return Vector3.Dot(bus.rb.velocity, bus.transform.right); }

    [Fact]
    public void LevelSelectShowsProgressAndALockedLevelOnlyClicks()
    {
        // "wait 0.02" takes the level slot, so no level is picked and the select-level screen
        // stays up.
        Open("wait 0.02");
        Assert.Equal(1, Player.Pref("unlockLevel"));
        Assert.False(Player.Get<RawImage>("Lock1").enabled);
        Assert.True(Player.Get<RawImage>("Lock2").enabled);
        Assert.Equal("Stars0", Player.Get<RawImage>("Stars1").texture.name);
        Assert.Equal("0", Player.Get<Text>("HighScore1").text);
        // With fresh prefs only level 1 is unlocked; an unlocked level with no score shows "0", a
        // locked one shows "0000".
        Assert.Equal("0000", Player.Get<Text>("HighScore2").text);
        AudioSource click = Player.Get<AudioSource>("BTSound");
        click.Stop();
        // A locked level plays the click sound but sets no ParkingPlace and leaves the select
        // screen up.
        player.Do("level2");
        Assert.True(click.isPlaying);
        Assert.True(Shown("SelectLevel"));
        Assert.Equal(0, Player.Pref("ParkingPlace"));
        player.Do("LeftClick");
        Assert.Equal("Panel2Left", Player.Get<Animation>("Panel2").clip);
        // Both arrows stay disabled while the panel animation runs, and are enabled again after
        // about one second.
        Assert.False(Player.Get<Button>("Left").interactable || Player.Get<Button>("Right").interactable);
        player.Do("wait 1.02");
        Assert.True(Player.Get<Button>("Left").interactable && Player.Get<Button>("Right").interactable);
        player.Do("RightClick");
        Assert.Equal("Panel1Right", Player.Get<Animation>("Panel1").clip);
    }

    [Fact]
    public void ALevelStartsWithTheChosenBusAtItsSpawnAndTheFollowCamera()
    {
        Open("level1", "getRightHit");
        player.Do("wait 0.02");
        CarDriver bus = Player.Get<CarDriver>("Bus_2");
        // Level 1 starts with 40 seconds, a level score of 80 and a star threshold of 40.
        Assert.Equal(new[] { 40, 80, 40 }, new[] { Play.TimeS, Play.ScoreL, Player.Get<GameOver>("MainCamera").starscore });
        Assert.Equal(0, (bus.transform.position - new Vector3(-17.111f, -3.025f, 1.751f)).magnitude, 3);
        Assert.True(Play.LevelRB[0].gameObject.activeSelf && Play.LevelPP[0].gameObject.activeSelf);
        Assert.False(Play.LevelRB[1].gameObject.activeSelf || Play.LevelPP[1].gameObject.activeSelf);
        Assert.True(Shown("PlayAreaMenu") && !Shown("SelectLevel"));
        Assert.True(Player.Get<AudioSource>("EngineSound").isPlaying);
        Assert.Equal(1f, Play.life.size);
        CarCamera follow = Player.Get<CarCamera>("MainCamera");
        Assert.Equal(new[] { 0.4f, 1f }, new[] { follow.height, follow.distance });
        // One distance unit behind along -right plus 0.4 up, matching the near follow values
        // height 0.4 and distance 1.
        Vector3 expected = bus.transform.position - bus.transform.right + Vector3.up * 0.4f;
        Assert.Equal(0, (follow.transform.position - expected).magnitude, 3);
    }

    [Fact]
    public void ArrowKeysDriveBrakeFirstReverseAndSteer()
    {
        Open("level1", "arrowclick");
        player.Do("key up down", "wait 1");
        Assert.True(Along(Bus) > 2);
        Assert.Equal(300, Bus.FrontLeftWheel.motorTorque);
        // Pitch uses the truncated speed; for example, a speed of 12.7 gives 12 / 300 = 0.04, and
        // it is 0 when not moving forward.
        Assert.Equal(Bus.speed > 0 ? (int)Bus.speed / 300f : 0, Player.Get<AudioSource>("EngineSound").pitch, 2);
        player.Do("key left down", "wait 0.02");
        Assert.True(Bus.FrontLeftWheel.steerAngle < -20);
        player.Do("key left up", "key right down", "wait 0.02");
        Assert.True(Bus.FrontRightWheel.steerAngle > 20);
        player.Do("key right up", "key up up", "key down down", "wait 0.02");
        // Pressing down while still rolling forward brakes first, with 3000 brake torque and the
        // motor cut to 0.
        Assert.Equal(new[] { 3000f, 0 }, new[] { Bus.RearLeftWheel.brakeTorque, Bus.RearLeftWheel.motorTorque });
        player.Do("wait 1");
        Assert.True(Along(Bus) < 0);
        // Only once the bus moves backward does reverse drive start, at -150, half the forward
        // 300.
        Assert.Equal(-150, Bus.RearLeftWheel.motorTorque);
        player.Do("key down up", "key up down", "wait 0.02");
        // The same brake-first step applies when switching from reverse back to forward.
        Assert.Equal(new[] { 3000f, 0 }, new[] { Bus.RearLeftWheel.brakeTorque, Bus.RearLeftWheel.motorTorque });
        player.Do("wait 0.5");
        Assert.True(Along(Bus) > 0);
    }

    [Fact]
    public void TopSpeedCutsTheMotor()
    {
        Open("level1");
        // Lowered so the cap is reached within the first second of throttle.
        Bus.topSpeed = 5;
        player.Do("key up down", "wait 1");
        for (int frame = 0; frame < 10; frame++)
        {
            player.Do("wait 0.02");
            Assert.InRange(Bus.speed, 3, 6.5f);
            // Each frame the motor is cut to 0 above 5 and restored to 300 at or below it, so the
            // speed hovers inside 3 to 6.5.
            Assert.Equal(Bus.speed > 5 ? 0 : 300, Bus.FrontLeftWheel.motorTorque);
        }
    }

    [Fact]
    public void PedalsRampTheirTorqueAndSteeringButtonsSteer()
    {
        Open("level1", "arrowclick");
        player.Do("touch Accelerator down", "wait 0.1");
        // The pedal ramps its torque up over time, reaching 70 after 0.1 s instead of jumping to
        // 300.
        Assert.Equal(70, Bus.FrontLeftWheel.motorTorque);
        Assert.True(Along(Bus) > 0);
        player.Do("touch LeftB down", "wait 0.02");
        Assert.True(Bus.FrontLeftWheel.steerAngle < 0);
        player.Do("touch LeftB up", "touch RightB down", "wait 0.02");
        Assert.True(Bus.FrontLeftWheel.steerAngle > 0);
        player.Do("touch RightB up", "touch Accelerator up");
        // Releasing the pedal leaves the maximum torque untouched.
        Assert.Equal(300, Bus.maxTroque);
        player.Do("touch Brake down", "wait 1");
        // The brake pedal ramps a negative torque in the same way and drives the bus backward.
        Assert.Equal(-70, Bus.FrontLeftWheel.motorTorque);
        Assert.True(Along(Bus) < 0);
        player.Do("touch Brake up");
        Assert.Equal(150, Bus.revMaxTroque);
    }

    [Fact]
    public void TiltSteersWithTheLastFramesAngle()
    {
        Open("level1", "tiltclick");
        player.Do("tilt 0.5", "wait 0.02");
        // The tilt is applied one frame late, so the first frame still steers 0.
        Assert.Equal(0, Bus.FrontLeftWheel.steerAngle);
        player.Do("wait 0.02");
        // A tilt of 0.5 gives 25 degrees on the next frame.
        Assert.Equal(25, Bus.FrontLeftWheel.steerAngle, 3);
        // In tilt mode the steering-wheel image is hidden, so dragging it only prints a notice.
        Assert.Contains("SteeringB is not shown", player.Do("drag SteeringB 90"));
    }

    [Fact]
    public void TheWheelSteersWhileHeldAndOtherControllerValuesLeaveTheAngle()
    {
        Open("level1");
        player.Do("drag SteeringB -90", "wait 0.02");
        // A drag of -90 steers -15, one sixth of the drag, and turns the wheel image +90 about z.
        Assert.Equal(-15, Bus.FrontRightWheel.steerAngle, 3);
        Assert.Equal(Quaternion.Euler(0, 0, 90), Player.Get<RawImage>("SteeringB").transform.rotation);
        player.Do("touch SteeringB up", "wait 0.02");
        Assert.Equal(0, Bus.FrontRightWheel.steerAngle);
        player.Do("drag SteeringB 400", "wait 0.02");
        // A drag of 400 would give about 66.7 and is clamped to 30.
        Assert.Equal(30, Bus.FrontRightWheel.steerAngle, 3);
        PlayerPrefs.SetInt("Controller", 3);
        player.Do("touch SteeringB up", "wait 0.1");
        // With the Controller pref changed while the wheel is held, releasing no longer returns
        // the angle to 0.
        Assert.Equal(30, Bus.FrontRightWheel.steerAngle, 3);
    }

    [Fact]
    public void ParkingCompletesTheLevelAndMovingEmptiesTheBar()
    {
        Open("level1");
        // Two seconds of throttle and one second of coasting stop the bus in the parking place,
        // where the bar starts to fill.
        player.Do("key up down", "wait 2", "key up up", "wait 1");
        Assert.True(Play.parkingbarshow.activeSelf);
        Assert.InRange(Play.parkingbar.size, 0.2f, 0.6f);
        player.Do("key up down", "wait 0.2");
        // Moving again hides the bar and resets it to 0.
        Assert.False(Play.parkingbarshow.activeSelf);
        Assert.Equal(0, Play.parkingbar.size);
        player.Do("key up up", "wait 2");
        Assert.False(Shown("LevelCompleted"));
        player.Do("wait 0.3");
        // The bar needs more than 2 s of standing still, and the level is completed by 2.3 s.
        Assert.True(Shown("LevelCompleted"));
        // Score is time left times level score times 1.05, truncated to int.
        int score = (int)(Play.TimeS * Play.ScoreL * 1.05f);
        // A completed level 1 saves its score and 3 stars, unlocks level 2 and moves ParkingPlace
        // to 2.
        Assert.Equal(new[] { score, 3, 2, 2 }, new[] { Player.Pref("HighScore1"), Player.Pref("StarScore1"), Player.Pref("unlockLevel"), Player.Pref("ParkingPlace") });
        Assert.True(Player.Get<AudioSource>("StarSound").isPlaying);
        Assert.Contains("Interstitial shown", player.Do("wait 5"));
        Assert.Equal(score.ToString(), Player.Get<Text>("YourScore").text);
        Assert.Equal("Star3", Player.Get<RawImage>("Stars").texture.name);
        player.Do("SelectLevelClick");
        Assert.Equal(score.ToString(), Player.Get<Text>("HighScore1").text);
        Assert.Equal("Stars3", Player.Get<RawImage>("Stars1").texture.name);
        Assert.False(Player.Get<RawImage>("Lock2").enabled);
    }

    [Fact]
    public void TimeRunningOutFailsTheLevel()
    {
        Open("level1");
        player.Do("wait 39.5");
        // After 39.5 of 40 seconds the timer still reads 00:01.
        Assert.Equal("00:01", Play.timer.text);
        Assert.False(Shown("TimesUp"));
        player.Do("wait 0.52");
        Assert.True(Shown("TimesUp") && !Shown("PlayAreaMenu"));
        player.Do("wait 1");
        // The times-up screen shows first and gives way to the failed screen after one second.
        Assert.True(Shown("LevelFailed") && !Shown("TimesUp"));
        Assert.Equal("FAILED", Player.Get<Animation>("FailedAnimation").clip);
        Assert.False(Player.Get<AudioSource>("EngineSound").isPlaying);
        Assert.Contains("Interstitial shown", player.Do("wait 0.5"));
    }

    [Fact]
    public void BuildingsCostAFifthOfLifeOncePerTwoSecondsAndTheFifthHitFails()
    {
        Open("level1");
        // Reversing for two seconds hits a building once, taking life from 1 to 0.8.
        player.Do("key down down", "wait 2", "key down up");
        Assert.Equal(0.8f, Play.life.size, 3);
        for (int hit = 2; hit <= 4; hit++)
        {
            // Setting il directly counts as one building contact.
            Play.il = true;
            player.Do("wait 0.02");
            // For hit 2 this expects 0.8, unchanged, because the previous hit was too recent; a
            // contact is ignored inside the two-second cooldown.
            Assert.Equal(1.2f - 0.2f * hit, Play.life.size, 3);
            player.Do("wait 2");
            Play.il = true;
            player.Do("wait 0.02");
            // After two seconds the next contact takes another 0.2; for hit 2, life goes to 0.6.
            Assert.Equal(1 - 0.2f * hit, Play.life.size, 3);
        }
        player.Do("wait 2");
        Assert.False(Shown("LevelFailed"));
        Play.il = true;
        // The fifth counted contact fails the level and shows an interstitial.
        Assert.Contains("Interstitial shown", player.Do("wait 0.02"));
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void WaterFailsTheLevelOneAndAHalfSecondsLater()
    {
        Open("level1");
        player.Do("key up down");
        while (Shown("PlayAreaMenu")) player.Do("wait 0.02");
        // The menu disappears only after the bus has driven past the parking place, more than
        // Scenes.ParkAhead along its forward axis.
        Assert.True(Vector3.Dot(Bus.transform.position - new Vector3(-17.111f, -3.025f, 1.751f), Bus.transform.right) > Scenes.ParkAhead);
        player.Do("key up up", "wait 1.48");
        Assert.False(Shown("LevelFailed"));
        player.Do("wait 0.04");
        // The failed screen appears between 1.48 and 1.52 seconds after the bus reaches the water.
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void CameraButtonCyclesTheViews()
    {
        Open("level1", "getLeftHit");
        CarCamera follow = Player.Get<CarCamera>("MainCamera");
        // With Bus_3 chosen, the first click switches to its front camera.
        Assert.Contains("cameras: Bus_3/CameraFront\n", player.Do("CamClick", "show"));
        player.Do("level1");
        // Reopening the level restarts the cycle at the front camera.
        Assert.Contains("cameras: Bus_3/CameraFront\n", player.Do("CamClick", "show"));
        Assert.Contains("cameras: MainCamera\n", player.Do("CamClick", "show"));
        // The cycle then returns to the MainCamera follow view with far values, height 0.8 and
        // distance 2.
        Assert.Equal(new[] { 0.8f, 2f }, new[] { follow.height, follow.distance });
        player.Do("CamClick");
        // The next click keeps the follow camera and switches back to the near values.
        Assert.Equal(new[] { 0.4f, 1f }, new[] { follow.height, follow.distance });
        PlayerPrefs.SetInt("MyBus", 0);
        // The bus-specific cameras follow the MyBus pref; with 0 the next view is Bus_1's in-glass
        // camera.
        Assert.Contains("cameras: Bus_1/CameraInGlass\n", player.Do("CamClick", "show"));
    }

    [Fact]
    public void PauseStopsTimeAndTheEngineUntilResumed()
    {
        Open("level1");
        player.Do("wait 1.02", "PauseClick", "wait 3");
        Assert.Equal(39, Play.TimeS);
        Assert.True(Shown("Pause"));
        Assert.False(Player.Get<AudioSource>("EngineSound").isPlaying);
        player.Do("ResumeClick", "wait 1.02");
        // Time stops while paused: 39 before the three-second pause and 38 one second after
        // resuming.
        Assert.Equal(38, Play.TimeS);
        Assert.True(Player.Get<AudioSource>("EngineSound").isPlaying && !Shown("Pause"));
    }

    [Fact]
    public void MenuButtonsRestartRetryOrLeaveTheLevel()
    {
        Open("level1");
        player.Do("wait 3", "RestartClick");
        Assert.Equal(40, Play.TimeS);
        player.Do("wait 3", "RetryClick");
        // Retry reloads the same level with the timer reset to 40.
        Assert.Equal(new[] { 1, 40 }, new[] { Player.Pref("ParkingPlace"), Play.TimeS });
        PlayerPrefs.SetInt("unlockLevel", 3);
        player.Do("level2");
        Play.levelUpValueSet();
        player.Do("RetryClick");
        Assert.Equal(2, Player.Pref("ParkingPlace"));
        // levelUpValueSet advances ParkingPlace, but Retry goes back to level 2, whose timer
        // starts at 50.
        Assert.Equal(50, Play.TimeS);
        player.Do("NextLevelClick");
        Assert.Equal(2, Player.Pref("ParkingPlace"));
        player.Do("SelectLevelClick");
        Assert.True(Shown("SelectLevel") && !Shown("PlayAreaMenu"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", player.Do("moregameclick"));
        player.Do("VolumeONOFF");
        Assert.True(Player.Get<AudioSource>("playarea1").isPlaying);
        // Home shows an interstitial and returns to the ChooseBus splash after loading.
        Assert.Contains("Interstitial shown", player.Do("HomeClick", "wait 10.1"));
        Assert.True(Engine.scene == "ChooseBus" && Shown("Splash"));
        player.Do("Next", "wait 10.1", "SelectLevelBackClick", "wait 10.1");
        Assert.True(Engine.scene == "ChooseBus" && Shown("ChooseBus") && !Shown("Splash"));
    }

    [Fact]
    public void ScoreAndStarsOnlyRise()
    {
        Open("level1");
        GameOver over = Player.Get<GameOver>("MainCamera");
        Play.TimeS = 30;
        Play.ScoreL = 70;
        over.gameover();
        // 30 × 70 × 1.05 = 2205, which earns 3 stars.
        Assert.Equal(new[] { 2205, 3, 3 }, new[] { Player.Pref("HighScore1"), Player.Pref("StarScore1"), Player.Pref("Stars") });
        Play.TimeS = 20;
        Play.ScoreL = 60;
        over.gameover();
        // 20 × 60 × 1.05 = 1260 is lower, so the high score stays 2205.
        Assert.Equal(2205, Player.Pref("HighScore1"));
        Play.TimeS = 10;
        Play.ScoreL = 2;
        over.gameover();
        // 10 × 2 × 1.05 = 21 lowers only the per-round Stars pref to 2; the best StarScore1 stays
        // 3.
        Assert.Equal(new[] { 2205, 3, 2 }, new[] { Player.Pref("HighScore1"), Player.Pref("StarScore1"), Player.Pref("Stars") });
        PlayerPrefs.SetInt("ParkingPlace", 2);
        Play.TimeS = 9;
        over.gameover();
        // Level 2 keeps its own high score and stars, separate from level 1.
        Assert.Equal(new[] { 9, 1, 1 }, new[] { Player.Pref("HighScore2"), Player.Pref("StarScore2"), Player.Pref("Stars") });
    }

    [Fact]
    public void CompletingALevelUnlocksTheNextOnlyOnceAndNotPastTwenty()
    {
        Open("wait 0.02");
        PlayerPrefs.SetInt("unlockLevel", 5);
        PlayerPrefs.SetInt("ParkingPlace", 3);
        Play.levelUpValueSet();
        // Replaying an earlier level advances ParkingPlace without lowering unlockLevel.
        Assert.Equal(new[] { 4, 5 }, new[] { Player.Pref("ParkingPlace"), Player.Pref("unlockLevel") });
        PlayerPrefs.SetInt("ParkingPlace", 5);
        Play.levelUpValueSet();
        // Completing the highest unlocked level raises unlockLevel along with ParkingPlace.
        Assert.Equal(new[] { 6, 6 }, new[] { Player.Pref("ParkingPlace"), Player.Pref("unlockLevel") });
        PlayerPrefs.SetInt("ParkingPlace", 20);
        PlayerPrefs.SetInt("unlockLevel", 20);
        Play.levelUpValueSet();
        // At level 20 neither value goes past 20.
        Assert.Equal(new[] { 20, 20 }, new[] { Player.Pref("ParkingPlace"), Player.Pref("unlockLevel") });
    }
}
