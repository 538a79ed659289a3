/*
 * Runs the title screen. On first launch (no save file), Start picks a location from the system
 * language and saves an account holding the device identifier. It then applies graphics settings,
 * starts the audio and sends a login request. Each frame, Update gates input, blinks the prompt,
 * fades out and reads server replies. Replies can redirect to another scene. Touch is ignored for
 * the first 3 seconds, after which the "Touch to Start" label starts blinking. OnStartButton
 * starts a one-second fade to black, and the Lobby scene loads when the fade ends.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TitleScene : MonoBehaviour
{
    public UITexture m_texFade;			// Image Texture
    public UILabel m_lbTouchtoStart;	// Touch to Start Text Label

    /// <summary>
    /// m_fBlink moves between 0 and 1. m_bBlink flips, and the label is shown or hidden, each time
    /// m_fBlink reaches either end.
    /// </summary>
    private bool m_bBlink;				// Blink On
    private float m_fBlink;				// Blink Value

    private float m_fFadeCount;			// Fade Out Alpha
    private bool m_bFadeOut;			// Fade ONOFF

    private AudioClip m_acBGM;			// BGM
    private AudioClip m_acAmbiance;		// Ambiance

    /// <summary>
    /// m_fTouchTime counts up to 3 seconds. m_bTouch becomes true at that point, and both blinking
    /// and the start button depend on it.
    /// </summary>
    private float m_fTouchTime;
    private bool m_bTouch;

    // Use this for initialization
    void Start()
    {
        string str_device = "android";
        string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

        // Account creation and the first save happen only when no save file exists. Later launches
        // keep the stored location and identifier.
        if (DataManager.Instance.GetSaveData().IsHaveFile(SAVE.FILE) == false)
        {
            // Each listed language maps to one location string. A language not listed here never
            // calls SetLocation, so the account keeps whatever location it already has.
            SystemLanguage lan = Application.systemLanguage;
            if (lan == SystemLanguage.Afrikaans)
                DataManager.Instance.GetAccount().SetLocation("africa");
            else if (lan == SystemLanguage.Arabic)
                DataManager.Instance.GetAccount().SetLocation("Arab");
            else if (lan == SystemLanguage.Basque)
                DataManager.Instance.GetAccount().SetLocation("Basque");
            else if (lan == SystemLanguage.Belarusian)
                DataManager.Instance.GetAccount().SetLocation("by");
            else if (lan == SystemLanguage.Bulgarian)
                DataManager.Instance.GetAccount().SetLocation("bg");
            else if (lan == SystemLanguage.Catalan)
                DataManager.Instance.GetAccount().SetLocation("Catalan");
            else if (lan == SystemLanguage.Chinese)
                DataManager.Instance.GetAccount().SetLocation("cn");
            else if (lan == SystemLanguage.Czech)
                DataManager.Instance.GetAccount().SetLocation("cz");
            else if (lan == SystemLanguage.Danish)
                DataManager.Instance.GetAccount().SetLocation("da");
            else if (lan == SystemLanguage.Dutch)
                DataManager.Instance.GetAccount().SetLocation("nl");
            else if (lan == SystemLanguage.English)
                DataManager.Instance.GetAccount().SetLocation("us");
            else if (lan == SystemLanguage.Estonian)
                DataManager.Instance.GetAccount().SetLocation("et");
            else if (lan == SystemLanguage.Faroese)
                DataManager.Instance.GetAccount().SetLocation("fo");
            else if (lan == SystemLanguage.Finnish)
                DataManager.Instance.GetAccount().SetLocation("fi");
            else if (lan == SystemLanguage.French)
                DataManager.Instance.GetAccount().SetLocation("fr");
            else if (lan == SystemLanguage.German)
                DataManager.Instance.GetAccount().SetLocation("de");
            else if (lan == SystemLanguage.Greek)
                DataManager.Instance.GetAccount().SetLocation("el");
            else if (lan == SystemLanguage.Hebrew)
                DataManager.Instance.GetAccount().SetLocation("he");
            else if (lan == SystemLanguage.Hungarian)
                DataManager.Instance.GetAccount().SetLocation("hu");
            else if (lan == SystemLanguage.Icelandic)
                DataManager.Instance.GetAccount().SetLocation("is");
            else if (lan == SystemLanguage.Indonesian)
                DataManager.Instance.GetAccount().SetLocation("id");
            else if (lan == SystemLanguage.Italian)
                DataManager.Instance.GetAccount().SetLocation("it");
            else if (lan == SystemLanguage.Japanese)
                DataManager.Instance.GetAccount().SetLocation("jp");
            else if (lan == SystemLanguage.Korean)
                DataManager.Instance.GetAccount().SetLocation("kr");
            else if (lan == SystemLanguage.Latvian)
                DataManager.Instance.GetAccount().SetLocation("lv");
            else if (lan == SystemLanguage.Lithuanian)
                DataManager.Instance.GetAccount().SetLocation("lt");
            else if (lan == SystemLanguage.Norwegian)
                DataManager.Instance.GetAccount().SetLocation("no");
            else if (lan == SystemLanguage.Polish)
                DataManager.Instance.GetAccount().SetLocation("pl");
            else if (lan == SystemLanguage.Portuguese)
                DataManager.Instance.GetAccount().SetLocation("pt");
            else if (lan == SystemLanguage.Romanian)
                DataManager.Instance.GetAccount().SetLocation("ro");
            else if (lan == SystemLanguage.Russian)
                DataManager.Instance.GetAccount().SetLocation("ru");
            else if (lan == SystemLanguage.SerboCroatian)
                DataManager.Instance.GetAccount().SetLocation("sh");
            else if (lan == SystemLanguage.Slovak)
                DataManager.Instance.GetAccount().SetLocation("sk");
            else if (lan == SystemLanguage.Slovenian)
                DataManager.Instance.GetAccount().SetLocation("si");
            else if (lan == SystemLanguage.Spanish)
                DataManager.Instance.GetAccount().SetLocation("es");
            else if (lan == SystemLanguage.Swedish)
                DataManager.Instance.GetAccount().SetLocation("sv");
            else if (lan == SystemLanguage.Thai)
                DataManager.Instance.GetAccount().SetLocation("th");
            else if (lan == SystemLanguage.Turkish)
                DataManager.Instance.GetAccount().SetLocation("tr");
            else if (lan == SystemLanguage.Ukrainian)
                DataManager.Instance.GetAccount().SetLocation("uk");
            else if (lan == SystemLanguage.Vietnamese)
                DataManager.Instance.GetAccount().SetLocation("vi");
            else if (lan == SystemLanguage.Unknown)
                DataManager.Instance.GetAccount().SetLocation("Unknown");

            // The identifier and location are written into the account before SetAccount copies it
            // into the save data, and only then is the file written.
            DataManager.Instance.GetAccount().m_strdeviceUniqueIdentifier = deviceUniqueIdentifier;
            DataManager.Instance.GetSaveData().SetAccount(DataManager.Instance.GetAccount());
            DataManager.Instance.GetSaveData().SaveGameData<SaveData>(DataManager.Instance.GetSaveData(), SAVE.FILE);
        }

        // InitGraphicsOption may change the screen resolution, so it runs before the title's own
        // UI and audio are set up.
        InitGraphicsOption();

        DataManager.Instance.m_nGameState = GameState.TITLE;

        // m_bBlink starts false, so the prompt is hidden until the touch delay ends and the first
        // blink cycle completes.
        m_lbTouchtoStart.enabled = m_bBlink;
        m_texFade.enabled = false;
        m_texFade.alpha = 0f;

        // Both clips are loaded through SoundManager and passed straight to PlayAudioClip with the
        // same flag.
        m_acBGM = SoundManager.Instance.LoadAudioClip("Music/bgm_title");
        m_acAmbiance = SoundManager.Instance.LoadAudioClip("Ambiance/MythicHowl");

        SoundManager.Instance.PlayAudioClip(m_acBGM, true);
        SoundManager.Instance.PlayAudioClip(m_acAmbiance, true);

        print("http://game-server.example/l4dfps/loginAccount.php?id=" + deviceUniqueIdentifier + "&ver=1.0.0&count=" + DataManager.Instance.GetAccount().m_nCount + "&device=" + str_device);
        // The login request carries the device identifier, the account's count and the device
        // string. Its reply is handled later by UpdateNetwork.
        PHP.Instance.SendPacket("http://game-server.example/l4dfps/loginAccount.php?id=" + deviceUniqueIdentifier + "&ver=1.0.0&count=" + DataManager.Instance.GetAccount().m_nCount + "&device=" + str_device, true);
    }

    /// <summary>
    /// Maps the account's graphics level to a set of image effects to switch off and a maximum
    /// resolution. Level 0 or below turns off vignette, bloom and ambient occlusion. Levels 1 and 2
    /// turn off bloom and ambient occlusion. Level 3 turns off only ambient occlusion. Higher
    /// levels turn off nothing. Effects left out of a tier keep their current enabled state; this
    /// method never turns an effect on.
    /// </summary>
    void InitGraphicsOption()
    {
        int nScreenWidth = DataManager.Instance.m_Resolution.nWidth;
        int nScreenHeight = DataManager.Instance.m_Resolution.nHeight;
        VignetteAndChromaticAberration component_VAC = GetComponent<VignetteAndChromaticAberration>();
        BloomAndFlares component_BF = GetComponent<BloomAndFlares>();
        ScreenSpaceAmbientOcclusion component_SSAO = GetComponent<ScreenSpaceAmbientOcclusion>();
        Light light = GameObject.Find("Directional light").GetComponent<Light>();

        if (DataManager.Instance.GetAccount().m_nGraphics <= 0)
        {
            // off
            if (component_VAC != null)
                component_VAC.enabled = false;
            if (component_BF != null)
                component_BF.enabled = false;
            if (component_SSAO != null)
                component_SSAO.enabled = false;

            // The screen is shrunk only when both width and height are above the cap. For example,
            // 1920x1080 at level 0 becomes 640x360, while 1280x300 is left alone.
            // bChangeResolution records that a change was made.
            if (nScreenWidth > 640 && nScreenHeight > 360)
            {
                Screen.SetResolution(640, 360, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= 1)
        {
            // low
            if (component_BF != null)
                component_BF.enabled = false;
            if (component_SSAO != null)
                component_SSAO.enabled = false;

            if (nScreenWidth > 800 && nScreenHeight > 480)
            {
                Screen.SetResolution(800, 480, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= 2)
        {
            // mid
            if (component_BF != null)
                component_BF.enabled = false;
            if (component_SSAO != null)
                component_SSAO.enabled = false;

            // Levels 2 and 3 share the 1024x600 cap. They differ only in whether bloom stays on.
            if (nScreenWidth > 1024 && nScreenHeight > 600)
            {
                Screen.SetResolution(1024, 600, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else if (DataManager.Instance.GetAccount().m_nGraphics <= 3)
        {
            // high
            if (component_SSAO != null)
                component_SSAO.enabled = false;

            if (nScreenWidth > 1024 && nScreenHeight > 600)
            {
                Screen.SetResolution(1024, 600, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
        else
        {
            // ultra
            if (nScreenWidth > 1280 && nScreenHeight > 720)
            {
                // Above level 3 the cap is 1280x720, and every effect is left as it is.
                Screen.SetResolution(1280, 720, true);
                DataManager.Instance.m_Resolution.bChangeResolution = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Touch timing is updated after the blink, so the frame that ends the 3-second delay
        // starts blinking on the next frame.
        UpdateBlinkText();
        UpdateFadeOut();
        UpdateNetwork();
        UpdateEnableTouch();
    }

    private void UpdateNetwork()
    {
        // Each reply is handled once: the received flag is cleared at the end, and a frame with no
        // new reply returns here.
        if (PHP.Instance.m_bRecvMsg == false)
            return;

        // Reply "999" loads the VersionUpdate scene and "1000" loads the blocked scene. Any other
        // reply is consumed without effect.
        if (PHP.Instance.GetReqMsg() == "999")
        {
            Application.LoadLevel("VersionUpdate");
        }
        else if (PHP.Instance.GetReqMsg() == "1000")
        {
            Application.LoadLevel("blocked");
        }

        PHP.Instance.m_bRecvMsg = false;
    }

    private void UpdateEnableTouch()
    {
        if (m_bTouch == true)
            return;

        m_fTouchTime += Time.deltaTime;

        // The timer is clamped to 3 so it stops growing once touch is enabled.
        if (m_fTouchTime > 3.0f)
        {
            m_fTouchTime = 3.0f;
            m_bTouch = true;
        }
    }

    private void UpdateBlinkText()
    {
        // Blinking waits for the same 3-second gate as the start button.
        if (m_bTouch == false)
            return;

        if (m_bBlink == false)
        {
            // At a rate of 2 per second, each ramp from 0 to 1 or back takes half a second. The
            // label therefore toggles about every 0.5 seconds.
            m_fBlink += Time.deltaTime * 2.0f;

            if (m_fBlink >= 1.0f)
            {
                m_fBlink = 1.0f;
                m_bBlink = true;
                m_lbTouchtoStart.enabled = m_bBlink;
            }
        }
        else if (m_bBlink == true)
        {
            m_fBlink -= Time.deltaTime * 2.0f;

            if (m_fBlink <= 0.0f)
            {
                m_fBlink = 0.0f;
                m_bBlink = false;
                m_lbTouchtoStart.enabled = m_bBlink;
            }
        }
    }

    private void UpdateFadeOut()
    {
        if (m_bFadeOut == false)
            return;

        // The fade alpha follows elapsed time directly, so the fade lasts one second.
        m_fFadeCount += Time.deltaTime;

        // Once past 1 second, the alpha is clamped to 1 and the fade stops, so LoadLevel is called
        // only once.
        if (m_fFadeCount > 1.0f)
        {
            m_fFadeCount = 1.0f;
            m_bFadeOut = false;
            Application.LoadLevel("Lobby");
        }

        // This runs after the clamp, so the last frame before the scene change draws the texture
        // fully opaque.
        m_texFade.alpha = m_fFadeCount;
    }

    public void OnStartButton()
    {
        // Presses during the first 3 seconds are ignored.
        if (m_bTouch == false)
            return;

        // The fade texture is hidden in Start and enabled only here, and the count restarts at 0
        // each time the fade begins.
        m_texFade.enabled = true;
        m_bFadeOut = true;
        m_fFadeCount = 0.0f;
    }
}
