/*
 * Handles the main menu buttons: settings and play hide this panel and open the matching panel,
 * while exit calls GameManager.ExitGame with a callback that opens the share panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnSetClick()
    {
        MenuPanelManager.Instance.SetPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnExitClick()
    {
        GameManager.ExitGame(() =>
        {
            MenuPanelManager.Instance.SharePanel.gameObject.SetActive(true);
        });
    }

    public void OnPlayClick()
    {
        MenuPanelManager.Instance.ScenePanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }


}
