/*
 * Drives the maps screen through the host and checks the engine's record. The tests cover Start's
 * music setting and first-run level, the grid of open buttons and locked boxes, choosing a map
 * with its loading picture and activity indicator, and leaving by the back button or by Escape.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapsTests
{
    static Maps Open(params string[] preferences) => (Maps)ScreenHost.Open("Maps", 1280, 720, preferences);

    [Fact]
    public void StartFollowsMusicOnStoresTheFirstRunAndLoadsAssets()
    {
        // "True" is not a whole number, so the host stores MusicOn as a string.
        var maps = Open("MusicOn=True");
        Assert.Equal(new[] { "AudioListener.pause = False" }, Engine.Record);
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevelAchieved"));
        Assert.Equal("maps", maps.mLevelBgStyle.name);
        Assert.Equal("map6", maps.mLevel6Style.normal.background.name);
        Assert.Equal("click", maps.clicksound.name);

        Open("MusicOn=False");
        Assert.Equal(new[] { "AudioListener.pause = True" }, Engine.Record);
    }

    [Fact]
    public void MapsStayBoxedUnderALockUntilReached()
    {
        // With level 4 reached, maps 1 to 4 are buttons. Maps 5 and 6 are boxes, each followed by
        // a lock box on the same rect.
        var lines = Frames.Play(Open("HighestLevelAchieved=4"), "wait:0");
        Assert.Equal(new[] { "DrawTexture maps", "DrawTexture mapsTittle", "Button back", "Button map1", "Button map2",
                "Button map3", "Button map4", "Box map5", "Box lock", "Box map6", "Box lock" },
            lines.Select(l => l.Split(' ')[0] + " " + l.Split(' ').Last()));
        var lockedFive = Frames.RectOf(lines[7]);
        Assert.Equal(lockedFive, Frames.RectOf(lines[8]));

        lines = Frames.Play(Open("HighestLevelAchieved=5"), "wait:0");
        Assert.Equal("Button " + lockedFive + " map5", lines[7]);
    }

    [Fact]
    public void ChoosingAnOpenMapShowsLoadingForSevenSecondsAndLoadsIt()
    {
        var maps = Open("HighestLevelAchieved=3");
        Assert.DoesNotContain(Frames.Play(maps, "click:300,480"), l => l.StartsWith("LoadLevel"));

        var lines = Frames.Play(maps, "click:900,300");
        Assert.Equal(new[] { "AudioSource.PlayOneShot click", "Handheld.SetActivityIndicatorStyle Large",
                "Handheld.StartActivityIndicator", "LoadLevel 5" },
            lines.SkipWhile(l => !l.EndsWith("clicked")).Skip(1).Take(4));
        Assert.Equal("DrawTexture (448, 626.4, 384, 72) LOADING", lines.Last());
        // After 6.9 more seconds the indicator is still running; 0.2 seconds more pass the
        // seven-second wait and stop it.
        Assert.DoesNotContain("Handheld.StopActivityIndicator", Frames.Play(maps, "wait:6.9"));
        Assert.Contains("Handheld.StopActivityIndicator", Frames.Play(maps, "wait:0.2"));
    }

    [Fact]
    public void BackButtonAndEscapeLeaveTheMaps()
    {
        var maps = Open();
        // The back button loads scene 1 by index, while Escape loads "mainmenu" by name after the
        // click sound and indicator.
        Assert.Contains("LoadLevel 1", Frames.Play(maps, "click:100,600"));
        Assert.Equal(new[] { "AudioSource.PlayOneShot click", "Handheld.SetActivityIndicatorStyle Large",
                "Handheld.StartActivityIndicator", "LoadLevel \"mainmenu\"" },
            Frames.Play(maps, "key:Escape").Take(4));
    }
}
