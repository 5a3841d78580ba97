/*
 * Shows the win summary for a challenge round and offers the menu, a replay of the scene or the
 * next level. Kill, headshot and coin figures come from LevelManager when the panel starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChallengeWinPanel : MonoBehaviour
{
    private InputControl InputComponent;
    public Text txtGetCoin;
    public Text txtHeadShots;
    public Text txtKilled;

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    public void OnRestartClick()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void InitView()
    {
        txtHeadShots.text = string.Format("{0}", LevelManager.Instance.currHeadNum);
        txtKilled.text = string.Format("{0}", LevelManager.Instance.DeadEnemyNum);
        // Same coin formula as the lose panels: 100 per kill plus 50 per headshot.
        txtGetCoin.text = (LevelManager.Instance.DeadEnemyNum * 100f + LevelManager.Instance.currHeadNum * 50f).ToString();
    }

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

    public void OnMenuClick()
    {
        SceneManager.LoadScene("Menu");
    }

    public void OnNextLevelClick()
    {
        // LastSelectLevel is zero-based, so the next level is simply one higher.
        var nextLevel = DataManager.Instance.LastSelectLevel + 1;

        // A true value means the next level is still locked; nothing loads and LastSelectLevel
        // stays as it is.
        var isLocked = DataManager.Instance.GetLastSceneLevelLockState(nextLevel);
        if (isLocked) Debug.LogError("Fail Level Next!");
        else
        {
            DataManager.Instance.LastSelectLevel = nextLevel;
            // The same scene is reloaded; the new selection in DataManager is what makes it the
            // next level.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
