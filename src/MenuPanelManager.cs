/*
 * Drives the menu scene. Start closes the panels, then opens the main panel on the first entry or
 * the scene panel on later entries, starts the menu music and hooks gold refreshes to the video
 * reward callback. Update maps the C, Escape and Home keys to a data reset and panel switches.
 */
using UnityEngine;

public class MenuPanelManager : MonoBehaviour
{
    public static MenuPanelManager Instance;
    /// <summary>
    /// Static, so it keeps its value when the menu scene loads again, and only the first entry runs
    /// the weapon default setup.
    /// </summary>
    private static bool IsFirstEnterMenu = true;
    public LevelPanel LevelPanel;

    public LoadingPanel LoadingPanel;
    public MainPanel MainPanel;
    public AudioSource MenuBG;

    public ScenePanel ScenePanel;
    public SetPanel SetPanel;
    public SharePanel SharePanel;
    public ShopPanel ShopPanel;
    public WeaponPanel WeaponPanel;

    public void Awake()
    {
        Instance = this;
    }

    private void CloseAllPanel()
    {
        MainPanel.gameObject.SetActive(false);
        LevelPanel.gameObject.SetActive(false);
        WeaponPanel.gameObject.SetActive(false);
        LoadingPanel.gameObject.SetActive(false);
        ScenePanel.gameObject.SetActive(false);
        SharePanel.gameObject.SetActive(false);
    }

    private void Start()
    {
        CloseAllPanel();
        // Resets the time scale to 1 so the menu runs at normal speed whatever scale was set
        // before it loaded.
        Time.timeScale = 1;
        if (IsFirstEnterMenu)
        {
            IsFirstEnterMenu = false;
            MainPanel.gameObject.SetActive(true);
            WeaponPanel.InitFirstGameWeaponDefState();
        }
        else
        {


            ScenePanel.gameObject.SetActive(true);
        }
        SetMenuMusicState();
        GameInterface.gameInterface.OnSeeVideoSuccess = OnSeeVideoSuccess;
        GameManager.GameStart();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }
    void OnSeeVideoSuccess()
    {
        // After a video reward, the gold text on these three panels is rewritten from
        // DataManager.Instance.Gold.
        LevelPanel.txtGold.text = DataManager.Instance.Gold.ToString();
        WeaponPanel.txtGold.text = DataManager.Instance.Gold.ToString();
        ScenePanel.txtGold.text = DataManager.Instance.Gold.ToString();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            Debug.LogError("PlayerPrefs.DeleteAll");
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape returns to the main panel with the share panel shown over it.
            CloseAllPanel();
            MainPanel.gameObject.SetActive(true);
            SharePanel.gameObject.SetActive(true);
        }
        if (Input.GetKeyDown(KeyCode.Home))
        {
            CloseAllPanel();
            MainPanel.gameObject.SetActive(true);
        }
    }

    public void SetMenuMusicState()
    {
        MenuBG.mute = DataManager.Instance.MusicMute;
        // The track is started only when it is stopped, so refreshing the mute state does not
        // restart the music.
        if (!MenuBG.isPlaying)
        {
            MenuBG.Play();
        }
    }
}
