/*
 * Shows the end-of-round summary when the player loses a challenge, and lets them return to the
 * menu or replay the scene. The figures are read from LevelManager's counters in Start, so they
 * reflect the moment the panel first becomes active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChallengeLosePanel : MonoBehaviour
{
    private InputControl InputComponent;
    public Text txtGetCoin;
    public Text txtHeadShots;
    public Text txtKilled;

    private void Awake()
    {
        // Looked up once at wake-up, before any input.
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
        txtHeadShots.text = string.Format("{0}", LevelManager.Instance.currHeadNum);
        txtKilled.text = string.Format("{0}", LevelManager.Instance.DeadEnemyNum);
        // Coins are recomputed as 100 per kill plus 50 per headshot, e.g. 4 kills and 2 headshots
        // show 500.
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
        // Reloading by the active scene's name restarts the same level from scratch.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
