/*
 * Shows a level-select screen with Unity's immediate-mode GUI, placing everything in an 800x480
 * reference layout that GetWidth and GetHeight scale to the real screen. Start loads the textures,
 * styles and font from Resources and marks level 1 as unlocked in PlayerPrefs. OnGUI then draws
 * the backdrop on every GUI event and calls MapMenu, which lays out one button per level for the
 * current Page through createLevelItem. Each item reads its lock flag and score from PlayerPrefs
 * and draws either stars or a locked overlay. Clicking an unlocked level loads scene index 1 and
 * stores the chosen level, while Escape or the back button returns to the MainMenu scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class LevelsMenuScript : MonoBehaviour
{
    public GUISkin newSkin;

    //Menu Background 
    public Texture2D MenuBackgroundTexture;

    public Rect levelFramePos;
    public Rect menuPos;
    public Texture2D levelFrame;
    public GUITexture gui_Texture;

    public GUIStyle level1Texture;
    public GUIStyle level2Texture;
    public GUIStyle level3Texture;
    public GUIStyle level4Texture;
    public GUIStyle level5Texture;
    public GUIStyle level6Texture;
    public GUIStyle level7Texture;
    public GUIStyle level8Texture;
    public GUIStyle level9Texture;
    public GUIStyle level10Texture;
    public GUIStyle level11Texture;
    public GUIStyle level12Texture;
    public GUIStyle level13Texture;
    public GUIStyle level14Texture;
    public GUIStyle level15Texture;
    public GUIStyle level16Texture;
    public GUIStyle level17Texture;
    public GUIStyle level18Texture;
    public GUIStyle level19Texture;
    public GUIStyle level20Texture;
    /// <summary>
    /// These take the screen size when the component is created and are read again in Start after
    /// the orientation is set, because the size can change when the orientation does.
    /// </summary>
    private float w = Screen.width;
    private float h = Screen.height;
    public Rect backgroundScreenPos1;
    public GUIStyle buttonStyle;
    public GUIStyle backButtonStyle;
    public GUIStyle backgroundTexture;

    public Texture StarTexture;
    public Texture StarActiveTexture;
    public Texture LevelLockedTexture;
    public Texture LoadingLevelTexture;
    public Texture2D backgroundScreen1;
    private AsyncOperation asyncOperation;
    private bool isLoadingLevel = false;
    /// <summary>
    /// MapMenu only lays out pages 1 and 2, so any other value shows just the back button.
    /// </summary>
    public int Page = 1;
    public GUIStyle NextStyle;
    public GUIStyle BackStyle;
    public GUIStyle labels;

    // Use this for initialization
    public virtual void Start()
    {
        // Resources.Load with an "as" cast gives null when the asset is missing or is not the
        // requested type, so a wrong path leaves that style or texture empty without any error.
        backgroundScreen1 = Resources.Load("LevelsMenu/LevelScreen") as Texture2D;

        NextStyle.normal.background = Resources.Load("LevelsMenu/back arrow") as Texture2D;
        NextStyle.hover.background = Resources.Load("LevelsMenu/back arrow") as Texture2D;
        NextStyle.active.background = Resources.Load("LevelsMenu/fback arrow") as Texture2D;

        BackStyle.normal.background = Resources.Load("LevelsMenu/forword arrow") as Texture2D;
        BackStyle.hover.background = Resources.Load("LevelsMenu/forword arrow") as Texture2D;
        BackStyle.active.background = Resources.Load("LevelsMenu/forword arrow") as Texture2D;

        backButtonStyle.normal.background = Resources.Load("LevelsMenu/back") as Texture2D;
        backButtonStyle.hover.background = Resources.Load("LevelsMenu/Back_h") as Texture2D;
        backButtonStyle.active.background = Resources.Load("LevelsMenu/Back_h") as Texture2D;

        level1Texture.normal.background = Resources.Load("LevelsMenu/level1") as Texture2D;
        level1Texture.hover.background = Resources.Load("LevelsMenu/level1-ON") as Texture2D;
        level1Texture.active.background = Resources.Load("LevelsMenu/level1-ON") as Texture2D;

        level2Texture.normal.background = Resources.Load("LevelsMenu/level2") as Texture2D;
        level2Texture.hover.background = Resources.Load("LevelsMenu/level2-ON") as Texture2D;
        level2Texture.active.background = Resources.Load("LevelsMenu/level2-ON") as Texture2D;

        level3Texture.normal.background = Resources.Load("LevelsMenu/level3") as Texture2D;
        level3Texture.hover.background = Resources.Load("LevelsMenu/level3-ON") as Texture2D;
        level3Texture.active.background = Resources.Load("LevelsMenu/level3-ON") as Texture2D;

        level4Texture.normal.background = Resources.Load("LevelsMenu/level4") as Texture2D;
        level4Texture.hover.background = Resources.Load("LevelsMenu/level4-ON") as Texture2D;
        level4Texture.active.background = Resources.Load("LevelsMenu/level4-ON") as Texture2D;

        level5Texture.normal.background = Resources.Load("LevelsMenu/level5") as Texture2D;
        level5Texture.hover.background = Resources.Load("LevelsMenu/level5-ON") as Texture2D;
        level5Texture.active.background = Resources.Load("LevelsMenu/level5-ON") as Texture2D;

        level6Texture.normal.background = Resources.Load("LevelsMenu/level6") as Texture2D;
        level6Texture.hover.background = Resources.Load("LevelsMenu/level6-ON") as Texture2D;
        level6Texture.active.background = Resources.Load("LevelsMenu/level6-ON") as Texture2D;

        level7Texture.normal.background = Resources.Load("LevelsMenu/level7") as Texture2D;
        level7Texture.hover.background = Resources.Load("LevelsMenu/level7-ON") as Texture2D;
        level7Texture.active.background = Resources.Load("LevelsMenu/level7-ON") as Texture2D;

        level8Texture.normal.background = Resources.Load("LevelsMenu/level8") as Texture2D;
        level8Texture.hover.background = Resources.Load("LevelsMenu/level8-ON") as Texture2D;
        level8Texture.active.background = Resources.Load("LevelsMenu/level8-ON") as Texture2D;

        level9Texture.normal.background = Resources.Load("LevelsMenu/level9") as Texture2D;
        level9Texture.hover.background = Resources.Load("LevelsMenu/level9") as Texture2D;
        level9Texture.active.background = Resources.Load("LevelsMenu/level9") as Texture2D;

        level10Texture.normal.background = Resources.Load("LevelsMenu/level10") as Texture2D;
        level10Texture.hover.background = Resources.Load("LevelsMenu/level10") as Texture2D;
        level10Texture.active.background = Resources.Load("LevelsMenu/level10") as Texture2D;

        LoadingLevelTexture = Resources.Load("loading") as Texture;
        LevelLockedTexture = Resources.Load("LevelsMenu/locked") as Texture;
        levelFrame = Resources.Load("bg-frame") as Texture2D;
        StarTexture = Resources.Load("off-stars") as Texture;
        StarActiveTexture = Resources.Load("on-stars") as Texture;

        // The font size comes from the smaller screen side, so on a 1280x720 screen
        // GetFontSize(15) gives 720 / 15 = 48.
        labels.normal.textColor = Color.yellow;
        labels.fontSize = GetFontSize(15);
        labels.alignment = TextAnchor.MiddleCenter;
        labels.font = Resources.Load("28 Days Later_0") as Font;

        // An 800x480 rect at the origin scales to the full screen, so the frame, the menu and the
        // background all cover the whole display.
        menuPos = new Rect(0, 0, GetWidth(800), GetHeight(480));
        levelFramePos = new Rect(0, 0, GetWidth(800), GetHeight(480));
        backgroundScreenPos1 = new Rect(0, 0, GetWidth(800), GetHeight(480));

        Screen.orientation = ScreenOrientation.LandscapeLeft;
        w = Screen.width;
        h = Screen.height;
        // Level 1 is unlocked on every visit, so there is always at least one playable level; the
        // other levels stay locked until their own LockedLevel key is set to a non-zero value.
        PlayerPrefs.SetInt("LockedLevel1", 1);
        PlayerPrefs.Save();
        // The static MainMenuNew.IsSound flag decides whether the AudioSource on this object
        // plays.
        if (MainMenuNew.IsSound)
            GetComponent<AudioSource>().Play();
        else
            GetComponent<AudioSource>().Stop();

    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Escape is checked once per frame and returns to the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Called from OnGUI, so the buttons are rebuilt and tested for clicks on every GUI event. All
    /// sizes are given in 800x480 reference units.
    /// </summary>
    public virtual void MapMenu()
    {
        if (Page == 1)
        {
            createLevelItem(1, GetWidth(190), GetHeight(150), GetWidth(90), GetHeight(110), level1Texture);
            createLevelItem(2, GetWidth(350), GetHeight(150), GetWidth(90), GetHeight(110), level2Texture);
            createLevelItem(3, GetWidth(520), GetHeight(150), GetWidth(90), GetHeight(110), level3Texture);
            createLevelItem(4, GetWidth(190), GetHeight(290), GetWidth(90), GetHeight(110), level4Texture);
            createLevelItem(5, GetWidth(350), GetHeight(290), GetWidth(90), GetHeight(110), level5Texture);
            createLevelItem(6, GetWidth(520), GetHeight(290), GetWidth(90), GetHeight(110), level6Texture);
        }
        if (Page == 2)
        {
            // Page 2 uses larger 220x120 cells, but createLevelItem still sizes its locked overlay
            // at 90x110.
            createLevelItem(5, GetWidth(130), GetHeight(130), GetWidth(220), GetHeight(120), level5Texture);
            createLevelItem(6, GetWidth(430), GetHeight(130), GetWidth(220), GetHeight(120), level6Texture);
            createLevelItem(7, GetWidth(130), GetHeight(300), GetWidth(220), GetHeight(120), level7Texture);
            createLevelItem(8, GetWidth(430), GetHeight(300), GetWidth(220), GetHeight(120), level8Texture);
        }
        // The back button is drawn on every page.
        if (GUI.Button(new Rect(GetWidth(40), GetHeight(350), GetWidth(60), GetHeight(70)), string.Empty, backButtonStyle))
            Application.LoadLevel("MainMenu");

    }

    /// <summary>
    /// The w and h parameters hide the class fields of the same name, so inside this method they
    /// mean the button size. The stars are drawn 150 reference units below y, whatever button
    /// height is passed in.
    /// </summary>
    public virtual void createLevelItem(int level, float x, float y, float w, float h, GUIStyle levelTexture)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a level that has never been scored
        // shows no active stars.
        int level_score = PlayerPrefs.GetInt("level" + level);
        bool isLocked;
        // A missing or zero LockedLevel key counts as locked, so only levels whose flag was set
        // non-zero can be clicked.
        if (PlayerPrefs.GetInt("LockedLevel" + level) == 0)
            isLocked = true;
        else
            isLocked = false;
        Rect buttonRect = new Rect(x, y, w, h);

        // GUI.Button is called before the lock is checked, so the button is drawn even when the
        // level is locked; only a click on an unlocked level gets past this test.
        if (GUI.Button(buttonRect, string.Empty, levelTexture) && !isLocked)
        {
            // Raising this flag makes OnGUI show the loading image while the next scene loads.
            isLoadingLevel = true;
            StartCoroutine(Load());
            // The scene at build index 1 is loaded for every level, and the level number is stored
            // under the "level" key.
            Application.LoadLevel(1);
            PlayerPrefs.SetInt("level", level);
        }

        if (!isLocked)
        {
            // The score ranges do not overlap, so exactly one branch runs: 50 or more gives three
            // stars, 30 to 49 gives two, 10 to 29 gives one and below 10 gives none. For example,
            // a score of 35 draws two active stars and one inactive star.
            if (level_score >= 50)
            {
                GUI.DrawTexture(new Rect(x + GetWidth(3), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarActiveTexture);
                GUI.DrawTexture(new Rect(x + GetWidth(33), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarActiveTexture);
                GUI.DrawTexture(new Rect(x + GetWidth(63), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarActiveTexture);
            }
            if (level_score >= 30 && level_score < 50)
            {
                GUI.DrawTexture(new Rect(x + GetWidth(3), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarActiveTexture);
                GUI.DrawTexture(new Rect(x + GetWidth(33), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarActiveTexture);
                GUI.DrawTexture(new Rect(x + GetWidth(63), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarTexture);
            }
            if (level_score >= 10 && level_score < 30)
            {
                GUI.DrawTexture(new Rect(x + GetWidth(3), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarActiveTexture);
                GUI.DrawTexture(new Rect(x + GetWidth(33), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarTexture);
                GUI.DrawTexture(new Rect(x + GetWidth(63), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarTexture);
            }
            if (level_score < 10)
            {
                GUI.DrawTexture(new Rect(x + GetWidth(3), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarTexture);
                GUI.DrawTexture(new Rect(x + GetWidth(33), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarTexture);
                GUI.DrawTexture(new Rect(x + GetWidth(63), y + GetHeight(150), GetWidth(30), GetHeight(30)), StarTexture);
            }
        }
        if (isLocked)
        {
            // This changes the shared buttonStyle itself. The overlay is always 90x110 reference
            // units at the item's origin, and clicking it does nothing.
            buttonStyle.normal.background = LevelLockedTexture as Texture2D;
            if (GUI.Button(new Rect(x + GetWidth(0), y + GetHeight(0), GetWidth(90), GetHeight(110)), string.Empty, buttonStyle))
            {

            }

        }
    }
    /// <summary>
    /// Loads a scene asynchronously and, after each frame, passes the load progress from 0 to 1
    /// into the "_Progress" shader property of the object named ProgressBar. The object is looked
    /// up again on every frame.
    /// </summary>
    public virtual IEnumerator startLevel(int level)
    {
        asyncOperation = Application.LoadLevelAsync(level);
        while (!asyncOperation.isDone)
        {
            yield return null;
            GameObject progressBar = GameObject.Find("ProgressBar");
            progressBar.GetComponent<Renderer>().material.SetFloat("_Progress", asyncOperation.progress);
        }

    }
    public virtual void OnGUI()
    {

        // Later draws appear on top of earlier ones, so the background covers the frame and the
        // loading image and the buttons appear over both.
        GUI.DrawTexture(levelFramePos, levelFrame);
        GUI.DrawTexture(backgroundScreenPos1, backgroundScreen1);
        GUI.skin = newSkin;
        if (isLoadingLevel == true)
            GUI.DrawTexture(new Rect(GetWidth(600), GetHeight(410), GetWidth(150), GetHeight(33)), LoadingLevelTexture);
        MapMenu();

    }
    /// <summary>
    /// The ratio divides the smaller screen side, so a larger ratio gives a smaller font.
    /// </summary>
    public virtual int GetFontSize(float Ratio)
    {

        return (int)(Mathf.Min(Screen.width, Screen.height) / Ratio);
    }
    public virtual int GetHeight(int value)
    {

        // This uses integer arithmetic, so the percentage is truncated. With value 150 and a
        // 720-pixel-high screen: 150*100/480 = 31, then 720*31/100 = 223.
        int h = (value * 100) / 480;
        return Screen.height * h / 100;
    }
    public virtual int GetWidth(float value)
    {
        // Unlike GetHeight, this keeps the fraction until the final cast. With value 190 and a
        // 1280-pixel-wide screen: 190*100/800 = 23.75, then 1280*23.75/100 = 304.
        float w = (value * 100) / 800;
        return (int)(Screen.width * w / 100);
    }
    public virtual IEnumerator Load()
    {
        // These Handheld calls show the platform's spinning activity indicator on mobile devices.
        // WaitForSeconds(0) makes the coroutine give up control for one step and then end.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }
    public virtual void Main()
    {

    }

}
