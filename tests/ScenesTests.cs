/*
 * Checks the scene flow that starts at ChooseBus. Next goes through the Loading scene, whose bar
 * fills over ten seconds before PlayArea loads. The sound and ad objects survive scene changes
 * without being duplicated, and each ad command prints its result.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScenesTests
{
    readonly Player player = new Player();

    [Fact]
    public void NextOpensLoadingForThePlayArea()
    {
        player.Do("Play", "Next", "wait 0.02");
        Assert.Equal("Loading", Engine.scene);
        // Next stores PlayArea = 1 as the scene that Loading will open.
        Assert.Equal(1, Player.Pref("PlayArea"));
    }

    [Fact]
    public void LoadingBarFillsForTenSecondsBeforeTheSceneSwitches()
    {
        player.Do("Next", "wait 5.05");
        // Halfway through the ten seconds the bar is half full.
        Assert.Equal(0.5f, Player.Get<Image>("LevelSCR").fillAmount, 2);
        player.Do("wait 4.8");
        Assert.Equal("Loading", Engine.scene);
        player.Do("wait 0.2");
        // The scene is still Loading at 9.85 s and has switched to PlayArea by 10.05 s.
        Assert.Equal("PlayArea", Engine.scene);
    }

    [Fact]
    public void SoundAndAdObjectsOutliveEverySceneChange()
    {
        GameObject sound = GameObject.Find("forSound"), ads = GameObject.Find("Add");
        player.Do("Next", "wait 10.1", "HomeClick", "wait 10.1");
        Assert.Equal("ChooseBus", Engine.scene);
        Assert.Single(Engine.Objects, o => o.name == "forSound");
        Assert.Single(Engine.Objects, o => o.name == "Add");
        Assert.Same(sound, GameObject.Find("forSound"));
        // Each object exists exactly once and is the same instance found before the scene changes.
        Assert.Same(ads, GameObject.Find("Add"));
    }

    [Fact]
    public void InterstitialsShowOnlyWhenLoadedAndBannersShowAndHide()
    {
        // Two interstitials load during startup, so both show commands find one ready.
        Assert.Equal(2, player.Started.Split('\n').Count(l => l.Trim() == "HandleInterstitialLoaded event received."));
        string shown = player.Do("showI");
        Assert.Contains("Interstitial shown", shown);
        Assert.Contains("HandleInterstitialClosed", shown);
        Assert.Contains("Interstitial shown", player.Do("showIV"));
        // Hiding banners that are not shown must not throw.
        Assert.DoesNotContain("Exception", player.Do("HideBannerAds", "HideBT"));
        Assert.Contains("Banner shown at Bottom", player.Do("showB"));
        Assert.Contains("Banner hidden at Bottom", player.Do("HideBannerAds"));
        Assert.Contains("Banner shown at Top", player.Do("showBT"));
        Assert.Contains("Banner hidden at Top", player.Do("HideBT"));
    }
}
