/// <summary>
/// Draws a level-select screen with Unity's immediate-mode GUI. Start reads the screen size, the
/// audio setting and the unlocked progress from PlayerPrefs, and loads every texture from
/// Resources. OnGUI then redraws the background, the header, the back button and a three-by-two
/// grid of level tiles on each GUI event. Tiles above the stored highest level are drawn as
/// non-clickable boxes with a lock on top. Unlocked tiles are buttons that play the click sound,
/// start the loading-indicator coroutine and load a scene by build index. Escape and the back
/// button leave the screen in the same way, but without setting the loading flag.
/// </summary>
[System.Serializable]
public class Maps : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Screen width and height in pixels, read once in Start. Every Rect in OnGUI is scaled from
    /// these, so a later change of resolution does not move the layout.
    /// </summary>
    private int w;
    private int h;
    public UnityEngine.Texture2D mLevelBgStyle;
    public UnityEngine.Texture2D mLevelsHeaderStyle;
    public UnityEngine.GUIStyle mLevel1Style;
    public UnityEngine.GUIStyle mLevel2Style;
    public UnityEngine.GUIStyle mLevel3Style;
    public UnityEngine.GUIStyle mLevel4Style;
    public UnityEngine.GUIStyle mLevel5Style;
    public UnityEngine.GUIStyle mLevel6Style;
    public UnityEngine.GUIStyle mBackButtonStyle;
    public UnityEngine.GUIStyle mLockStyle;
    public UnityEngine.GUIStyle mLockLevelStyle;
    private UnityEngine.AudioSource audioSource;
    private UnityEngine.Texture2D mLoading;
    /// <summary>
    /// Set only when a level tile is clicked. From then on, OnGUI draws the loading texture near
    /// the bottom of the screen.
    /// </summary>
    private bool isLoading;
    /// <summary>
    /// Highest unlocked level, from PlayerPrefs. Tile N is clickable only when this is at least N,
    /// so 1 unlocks just the first tile and 6 unlocks all of them.
    /// </summary>
    public int highest_level_achieved;
    /// <summary>
    /// Tile size as fractions of screen width and height. With w = 1280 a tile is 230.4 px wide,
    /// leaving 0.06 of the width (76.8 px) between the columns at 0.17, 0.41 and 0.65.
    /// </summary>
    private float mLevelWidth = 0.18f;
    private float mLevelHeight = 0.17f;
    /// <summary>
    /// Lock overlay size, equal to the tile size so the lock covers the whole locked tile.
    /// </summary>
    private float mLockWidth = 0.18f;
    private float mLockHeight = 0.17f;
    public UnityEngine.AudioClip clicksound;

    public virtual void Start()
    {
        w = UnityEngine.Screen.width;
        h = UnityEngine.Screen.height;
        // Only the exact string True unpauses the AudioListener. Any other stored value, or an
        // unset key, pauses all audio.
        if (UnityEngine.PlayerPrefs.GetString("MusicOn") == "True")
        {
            UnityEngine.AudioListener.pause = false;
        }
        else
        {
            UnityEngine.AudioListener.pause = true;
        }

        // These loads replace whatever textures were assigned in the Inspector. Each name must
        // match an asset under a Resources folder, or the field becomes null.
        mLevelBgStyle = UnityEngine.Resources.Load<UnityEngine.Texture2D>("maps");
        mLevelsHeaderStyle = UnityEngine.Resources.Load<UnityEngine.Texture2D>("mapsTittle");
        mLockStyle.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("lock");
        mLoading = UnityEngine.Resources.Load<UnityEngine.Texture2D>("LOADING");
        mBackButtonStyle.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("back");
        mBackButtonStyle.hover.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("back_h");
        mLockLevelStyle.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("map2");
        mLevel1Style.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("map1");
        mLevel2Style.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("map2");
        mLevel3Style.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("map3");
        mLevel4Style.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("map4");
        mLevel5Style.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("map5");
        mLevel6Style.normal.background = UnityEngine.Resources.Load<UnityEngine.Texture2D>("map6");
        highest_level_achieved = UnityEngine.PlayerPrefs.GetInt("HighestLevelAchieved");
        // A stored 0 means no progress has been saved yet, so 1 is written for later visits. The
        // field keeps 0 for this visit, which shows the same grid because tile 1 is never locked.
        if (highest_level_achieved == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("HighestLevelAchieved", 1);
        }
        else
        {
            highest_level_achieved = UnityEngine.PlayerPrefs.GetInt("HighestLevelAchieved");
        }

        clicksound = UnityEngine.Resources.Load("click") as UnityEngine.AudioClip;
    }

    public virtual void Update()
    {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            // GetComponent needs an AudioSource on this same GameObject.
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(clicksound);
            StartCoroutine(showLoading());
            // Escape loads the menu scene by name, while the back button in OnGUI loads build
            // index 1.
            UnityEngine.Application.LoadLevel("mainmenu");
        }
    }

    public virtual void OnGUI()
    {
        // OnGUI can run several times per frame, once per GUI event, so all drawing and button
        // checks repeat each time, and a Button returns true only on the event that carries the
        // click.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, w, h), mLevelBgStyle);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(w * 0.30f, h * 0.13f, w * 0.40f, h * 0.15f), mLevelsHeaderStyle);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(w * 0.05f, h * 0.82f, w * 0.12f, h * 0.10f), string.Empty, mBackButtonStyle))
        {
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(clicksound);
            StartCoroutine(showLoading());
            UnityEngine.Application.LoadLevel(1);
        }

        // The grid is drawn after the back button, and the loading texture is drawn last so it
        // sits on top.
        LevelsWithLocks();
        if (isLoading)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(w * 0.35f, h * 0.87f, w * 0.30f, h * 0.10f), mLoading);
        }
    }

    /// <summary>
    /// Lays out six tiles in three columns and two rows, with rows at 0.36 and 0.60 of the height.
    /// Tile N loads build index N + 2, so level 1 opens scene 3 and level 6 opens scene 8.
    /// </summary>
    public virtual void LevelsWithLocks()
    {
        // The first tile has no lock check and is always clickable.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(w * 0.17f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel1Style))
        {
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(clicksound);
            isLoading = true;
            StartCoroutine(showLoading());
            UnityEngine.Application.LoadLevel(3);
        }

        // GUI.Box only draws and ignores clicks, so a locked tile shows its artwork with the lock
        // texture drawn over the same rectangle.
        if (highest_level_achieved < 2)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.41f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel2Style);
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.41f, h * 0.36f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(w * 0.41f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel2Style))
        {
            if (highest_level_achieved >= 2)
            {
                GetComponent<UnityEngine.AudioSource>().PlayOneShot(clicksound);
                isLoading = true;
                StartCoroutine(showLoading());
                UnityEngine.Application.LoadLevel(4);
            }
        }

        // Same pattern as tile 2, with the threshold raised by one for each tile.
        if (highest_level_achieved < 3)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.65f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel3Style);
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.65f, h * 0.36f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(w * 0.65f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel3Style))
        {
            if (highest_level_achieved >= 3)
            {
                GetComponent<UnityEngine.AudioSource>().PlayOneShot(clicksound);
                isLoading = true;
                StartCoroutine(showLoading());
                UnityEngine.Application.LoadLevel(5);
            }
        }

        if (highest_level_achieved < 4)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.17f, h * 0.60f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel4Style);
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.17f, h * 0.60f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(w * 0.17f, h * 0.60f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel4Style))
        {
            if (highest_level_achieved >= 4)
            {
                GetComponent<UnityEngine.AudioSource>().PlayOneShot(clicksound);
                isLoading = true;
                StartCoroutine(showLoading());
                UnityEngine.Application.LoadLevel(6);
            }
        }

        if (highest_level_achieved < 5)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.41f, h * 0.60f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel5Style);
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.41f, h * 0.60f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(w * 0.41f, h * 0.60f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel5Style))
        {
            if (highest_level_achieved >= 5)
            {
                GetComponent<UnityEngine.AudioSource>().PlayOneShot(clicksound);
                isLoading = true;
                StartCoroutine(showLoading());
                UnityEngine.Application.LoadLevel(7);
            }
        }

        if (highest_level_achieved < 6)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.65f, h * 0.60f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel6Style);
            UnityEngine.GUI.Box(new UnityEngine.Rect(w * 0.65f, h * 0.60f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(w * 0.65f, h * 0.60f, w * mLevelWidth, h * mLevelHeight), string.Empty, mLevel6Style))
        {
            if (highest_level_achieved >= 6)
            {
                GetComponent<UnityEngine.AudioSource>().PlayOneShot(clicksound);
                isLoading = true;
                StartCoroutine(showLoading());
                UnityEngine.Application.LoadLevel(8);
            }
        }
    }

    /// <summary>
    /// Divides the smaller screen side by Ratio using integer division. For example, 1920x1080 with
    /// Ratio 20 gives 54, and a Ratio of 0 throws DivideByZeroException.
    /// </summary>
    public virtual int GetFontSize(int Ratio)
    {
        return UnityEngine.Mathf.Min(UnityEngine.Screen.width, UnityEngine.Screen.height) / Ratio;
    }

    /// <summary>
    /// Shows the handheld activity indicator, waits seven seconds of scaled game time, then stops
    /// it.
    /// </summary>
    public virtual System.Collections.IEnumerator showLoading()
    {
        // The style is set before the indicator starts, so it appears in its large Android form.
        UnityEngine.Handheld.SetActivityIndicatorStyle(UnityEngine.AndroidActivityIndicatorStyle.Large);
        UnityEngine.Handheld.StartActivityIndicator();
        yield return new UnityEngine.WaitForSeconds(7);
        UnityEngine.Handheld.StopActivityIndicator();
    }

    public virtual void Main()
    {
    }
}
