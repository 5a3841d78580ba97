/*
 * Sets up the in-game panel layer. Awake publishes the singleton and fixes which panels start
 * visible, Start shows the level info panel after two seconds, and the click handlers pass menu
 * buttons on to AdsStart.Instance.
 */
using System.Collections;
using UnityEngine;

public class GamePanelManager : MonoBehaviour
{
    public static GamePanelManager Instance;
    public ControllerPanel ControllerPanel;
    public LevelInfoPanel LevelInfoPanel;
    public MiniMapPanel MiniMapPanel;
    public MissionLosePanel MissionLosePanel;
    public ChallengeStatePanel MissionStatePanel;
    public ChallengeWinPanel MissionWinPanel;
    public PausePanel PausePanel;
    public TipPanel TipPanel;

    public void Awake()
    {
        // Other scripts reach the panels through this static field, so it is only valid once this
        // Awake has run.
        Instance = this;
        MissionStatePanel.gameObject.SetActive(false);
        LevelInfoPanel.gameObject.SetActive(false);

        MissionStatePanel.gameObject.SetActive(true);
        MiniMapPanel.gameObject.SetActive(true);
    }

    void Start()
    {
        StartCoroutine(ShowLevelInfo());
    }
    
    IEnumerator ShowLevelInfo()
    {
        // WaitForSeconds counts scaled time, so a time scale of zero would keep holding the panel
        // back.
        yield return new WaitForSeconds(2);
        LevelInfoPanel.gameObject.SetActive(true);
    }

    void Update()
    {


    }

    public void OnClickRate()
    {
        AdsStart.Instance.OnClickRate();
    }

    public void OnGameClick(string packageName)
    {
        AdsStart.Instance.OnGameClick(packageName);
    }

    public void OnClickShare()
    {
        AdsStart.Instance.OnClickShare();
    }

    public void OnClickFreeGold()
    {
        AdsStart.Instance.OnFreeGold();
    }

    public void OnClickRank()
    {
        AdsStart.Instance.OnClickRank();
    }
}
