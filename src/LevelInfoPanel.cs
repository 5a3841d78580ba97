/*
 * Pre-level briefing that shows the enemy count, the one-based level number and the time limit. It
 * holds the game's pause flag on while it is visible. OnStart hides the panel, which releases the
 * pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoPanel : MonoBehaviour
{
    private InputControl InputComponent;

    public Text txtGUN;

    public Text txtHeadShot;

    public Text txtLevel;

    public Text txtTarget;

    public Text txtTime;

    private void Awake()
    {
        InputComponent = FindObjectOfType<InputControl>();
    }

    private void Update()
    {
    }

    public void OnEnable()
    {
        // Awake has already filled InputComponent by the time OnEnable first runs.
        InputComponent.pausePress = true;
    }

    public void Start()
    {
        // LevelManager fills TotalEnemyNum in its Awake, which runs before this Start.
        txtTarget.text = LevelManager.Instance.TotalEnemyNum.ToString();

        var dLevel = DataManager.Instance.LastSelectLevel;
        // Stored level is zero-based, e.g. 0 displays "Level 1".
        txtLevel.text = string.Format("Level {0}", dLevel + 1);

        txtTime.text = string.Format("{0} SECOND", DataManager.Instance.CurrSceneLevelTimeNum);
    }

    public void OnDisable()
    {
        InputComponent.pausePress = false;
    }

    public void OnStart()
    {
        gameObject.SetActive(false);
    }
}
