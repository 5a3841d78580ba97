/*
 * Shows one page of level buttons at a time. Each enable or page change destroys the current
 * buttons and builds SplitLevel new ones from the prefab, reading selection and lock state from
 * DataManager. A click on an unlocked button moves the selection and saves it as LastSelectLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : MonoBehaviour
{
    public Transform Container;

    public int CurrPage;
    public List<LevelItem> Items;
    public GameObject LevelItemPrefab;
    public GameObject NextPage;
    public GameObject PrePage;
    public int SplitLevel = 10;
    public Text txtGold;

    public void Awake()
    {
        txtGold.text = DataManager.Instance.Gold.ToString();
        // Created here because Unity runs Awake before the first OnEnable, which goes through this
        // list.
        Items = new List<LevelItem>();
    }

    public void OnEnable()
    {
        InitLevelItem();
    }

    private void Update()
    {

    }

    private void InitLevelItem()
    {
        Items.ForEach(m =>
        {
            // Old buttons are destroyed rather than reused, so each rebuild starts from fresh
            // prefab instances.
            Destroy(m.gameObject);
        });
        Items.Clear();
        var currLevelIndex = DataManager.Instance.LastSelectLevel;
        // The page covers indices from SplitLevel*CurrPage up to but not including
        // SplitLevel*(CurrPage+1); with SplitLevel 10 and CurrPage 2 the buttons cover levels 20
        // to 29.
        int endIdx = SplitLevel * (CurrPage + 1);

        int startIdx = SplitLevel * CurrPage;
        for (int i = startIdx; i < endIdx; i++)
        {
            var levelItemObj = Instantiate(LevelItemPrefab);
            levelItemObj.transform.SetParent(Container, false);

            var levelItem = levelItemObj.GetComponent<LevelItem>();
            levelItem.SetSelect(currLevelIndex == i);
            levelItem.SetLevelIndex(i);
            levelItem.InitEvent(OnLevelClick);
            if (i == 0)
            {
                // Level 0 is written as unlocked before its lock state is read, so the first level
                // always shows as playable.
                DataManager.Instance.SetLastSceneLevelLockState(i, false);
            }
            var lockState = DataManager.Instance.GetLastSceneLevelLockState(i);
            levelItem.SetLock(lockState);
            Items.Add(levelItem);
        }
        // The previous-page button is hidden only on the first page, where startIdx is 0.
        if (startIdx <= 0)
        {
            PrePage.SetActive(false);
        }
        else
        {
            PrePage.SetActive(true);
        }
    }

    public void OnSetClick()
    {
        MenuPanelManager.Instance.SetPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnWeaponsClick()
    {
        MenuPanelManager.Instance.WeaponPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnModeClick()
    {
        MenuPanelManager.Instance.ScenePanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnShopClick()
    {
        MenuPanelManager.Instance.ShopPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnPlayClick()
    {
        MenuPanelManager.Instance.LoadingPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnNextPageClick()
    {
        CurrPage++;
        InitLevelItem();
    }

    public void OnPrePageClick()
    {
        CurrPage--;
        InitLevelItem();
    }

    public void OnBackClick()
    {
        MenuPanelManager.Instance.ScenePanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnLevelClick(LevelItem item)
    {
        // Clicks on locked buttons are ignored; otherwise every button on the page is cleared
        // first, so only the clicked one stays selected.
        if (!item.Lock)
        {
            Items.ForEach(m =>
            {
                m.SetSelect(false);
            });
            item.SetSelect(true);
            DataManager.Instance.LastSelectLevel = item.LevelIndex;
        }
    }
}
