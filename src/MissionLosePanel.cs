/*
 * Shows the result screen for a failed mission: level number, headshots, kills and coins earned.
 * It offers a return to the menu or a restart of the current scene. Values are read from
 * DataManager and LevelManager when the panel first starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionLosePanel : MonoBehaviour
{
    private InputControl InputComponent;
    public Text txtGetCoin;
    public Text txtHeadShots;
    public Text txtKilled;
    public Text txtLevel;

    private void Awake()
    {
        InputComponent = FindObjectOfType<InputControl>();
    }

    private void Start()
    {
        InitView();
    }

    private void Update()
    {
    }

    public void OnEnable()
    {
    }

    public void InitView()
    {
        var dLevel = DataManager.Instance.LastSelectLevel;
        // The zero-based selection is shown one-based, e.g. 0 displays "1".
        txtLevel.text = string.Format("{0}", dLevel + 1);

        txtHeadShots.text = string.Format("{0}", LevelManager.Instance.currHeadNum);
        txtKilled.text = string.Format("{0}", LevelManager.Instance.DeadEnemyNum);
        // Coins: 100 per kill plus 50 per headshot, e.g. 3 kills and 1 headshot give 350.
        txtGetCoin.text = (LevelManager.Instance.DeadEnemyNum * 100f + LevelManager.Instance.currHeadNum * 50f).ToString();
    }

    public void OnDisable()
    {
    }

    public void OnMenuClick()
    {
        SceneManager.LoadScene("Menu");
    }

    public void OnRestartClick()
    {
        // Restarts by reloading the active scene by name.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
