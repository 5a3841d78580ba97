/*
 * Shows the saved gold on Awake; a scene click opens the level panel and hides this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenePanel : MonoBehaviour
{
    public Text txtGold;

    void Awake()
    {
        txtGold.text = DataManager.Instance.Gold.ToString();
    }

    public void OnSceneClick()
    {
        MenuPanelManager.Instance.LevelPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
