/*
 * Drives the levels menu through the host and checks the engine's record. The tests cover Start's
 * unlocking, sound and textures; the star and lock grid drawn each frame; choosing a level by
 * click; the back button and Escape; the asynchronous load feeding the progress bar; and size
 * scaling. Each test opens a fresh screen at 1280x720.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelsMenuTests
{
    static LevelsMenuScript Open(params string[] preferences) =>
        (LevelsMenuScript)ScreenHost.Open("LevelsMenuScript", 1280, 720, preferences);

    [Fact]
    public void StartUnlocksLevelOneFollowsTheSoundFlagAndLoadsTextures()
    {
        // IsSound is static and outlives a test, so it is set explicitly here and restored below
        // before asserting.
        MainMenuNew.IsSound = true;
        var menu = Open();
        Assert.Equal(1, PlayerPrefs.GetInt("LockedLevel1"));
        Assert.Equal(new[] { "PlayerPrefs.Save", "AudioSource.Play" }, Engine.Record);
        Assert.Equal("LevelsMenu/level1-ON", menu.level1Texture.hover.background.name);
        Assert.Equal("on-stars", menu.StarActiveTexture.name);

        MainMenuNew.IsSound = false;
        Open();
        MainMenuNew.IsSound = true;
        Assert.Equal(new[] { "PlayerPrefs.Save", "AudioSource.Stop" }, Engine.Record);
    }

    [Fact]
    public void GridShowsStarsByScoreAndLocksLevelsWithoutAKey()
    {
        var menu = Open("level1=50", "level2=49", "level3=30", "level4=29", "level5=10", "level6=9",
            "LockedLevel2=1", "LockedLevel3=1", "LockedLevel4=1", "LockedLevel5=1", "LockedLevel6=1", "LockedLevel7=1");
        // wait:0 plays a single frame with no time or physics steps, which is enough to record one
        // OnGUI pass.
        var lines = Frames.Play(menu, "wait:0");
        Assert.Equal("DrawTexture (0, 0, 1280, 720) bg-frame", lines[0]);
        Assert.Equal("DrawTexture (0, 0, 1280, 720) LevelsMenu/LevelScreen", lines[1]);
        // Each level's tile is followed by three star lines, and this counts the lit ones. The
        // scores sit in pairs either side of 50, 30 and 10, so they must give 3, 2, 2, 1, 1, 0.
        int Stars(int level)
        {
            int i = Array.FindIndex(lines, l => l.EndsWith($" LevelsMenu/level{level}"));
            Assert.All(lines.Skip(i + 1).Take(3), l => Assert.Matches("stars$", l));
            return lines.Skip(i + 1).Take(3).Count(l => l.EndsWith(" on-stars"));
        }
        Assert.Equal(new[] { 3, 2, 2, 1, 1, 0 }, Enumerable.Range(1, 6).Select(Stars));
        Assert.DoesNotContain(lines, l => l.EndsWith("locked"));

        // Page 2 must show levels 5 to 8. Level 8 has no LockedLevel8 key, so it alone gets the
        // lock drawn after it.
        menu.Page = 2;
        lines = Frames.Play(menu, "wait:0");
        var levels = lines.Where(l => l.Contains("LevelsMenu/level")).Select(l => l.Split('/')[1]).ToArray();
        Assert.Equal(new[] { "level5", "level6", "level7", "level8" }, levels);
        int eight = Array.FindIndex(lines, l => l.EndsWith(" LevelsMenu/level8"));
        Assert.EndsWith(" 144, 158) LevelsMenu/locked", lines[eight + 1]);
        Assert.Single(lines, l => l.EndsWith("locked"));
    }

    [Fact]
    public void ChoosingAnOpenLevelLoadsItAndALockedOneDoesNothing()
    {
        var menu = Open();
        // A fresh menu has only level 1 unlocked, so the click at 600,230 loads nothing, even a
        // frame later. The click at 310,230 hits level 1.
        var lines = Frames.Play(menu, "click:600,230", "wait:0");
        Assert.DoesNotContain(lines, l => l.StartsWith("LoadLevel") || l.StartsWith("Handheld") || l.EndsWith(" loading"));
        Assert.Equal(0, PlayerPrefs.GetInt("level"));

        lines = Frames.Play(menu, "click:310,230");
        Assert.Equal(new[] { "Handheld.SetActivityIndicatorStyle Large", "Handheld.StartActivityIndicator", "LoadLevel 1" },
            lines.SkipWhile(l => !l.EndsWith("clicked")).Skip(1).Take(3));
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        // The loading picture appears in the frame after the choice.
        Assert.Contains("DrawTexture (960, 612, 240, 43) loading", Frames.Play(menu, "wait:0"));
    }

    [Fact]
    public void BackButtonAndEscapeLeaveTheMenu()
    {
        var menu = Open();
        Assert.Contains("LoadLevel \"MainMenu\"", Frames.Play(menu, "click:100,550"));
        Assert.Contains("LoadLevel \"MainMenu\"", Frames.Play(menu, "key:Escape"));
    }

    [Fact]
    public void StartLevelLoadsAsynchronouslyAndFeedsTheProgressBar()
    {
        var menu = Open();
        new GameObject("ProgressBar").AddComponent<Renderer>();
        menu.StartCoroutine(menu.startLevel(2));
        // The stub's AsyncOperation gains 0.25 per frame, so five frames give the progress values
        // 0.25, 0.5, 0.75 and 1.
        Frames.Play(menu, "wait:0", "wait:0", "wait:0", "wait:0", "wait:0");
        Assert.Equal(new[] { "LoadLevelAsync 2", "Material.SetFloat _Progress 0.25", "Material.SetFloat _Progress 0.5",
                "Material.SetFloat _Progress 0.75", "Material.SetFloat _Progress 1" },
            Engine.Record.Where(l => l.StartsWith("LoadLevelAsync") || l.StartsWith("Material")));
    }

    [Fact]
    public void SizesScaleFromTheReferenceCanvas()
    {
        var menu = Open();
        // At 1280x720 the expected values fix the factors: 1.6 for width (190 to 304), about 1.49
        // for height (150 to 223) and 3.2 for font size (15 to 48).
        Assert.Equal(304, menu.GetWidth(190));
        Assert.Equal(223, menu.GetHeight(150));
        Assert.Equal(48, menu.GetFontSize(15));
    }
}
