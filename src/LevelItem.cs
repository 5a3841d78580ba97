/*
 * Backs one level button. It shows the zero-based LevelIndex as a one-based number and shows the
 * lock and selection overlays by activating their objects. On click it passes itself to the
 * callback from InitEvent, and does nothing if none was set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    public GameObject LockObj;
    public GameObject SelectObj;
    public Text txtLevel;
    private Action<LevelItem> onClick;

    public int LevelIndex { get; private set; }
    public bool Lock { get; private set; }

    public void SetLevelIndex(int i)
    {
        LevelIndex = i;
        // Zero-based index, shown one-based.
        txtLevel.text = (i + 1).ToString();
    }

    public void SetLock(bool l)
    {
        Lock = l;
        LockObj.SetActive(l);
    }

    public void SetSelect(bool s)
    {
        SelectObj.SetActive(s);
    }

    public void InitEvent(Action<LevelItem> click)
    {
        onClick = click;
    }

    public void OnClick()
    {
        if (onClick != null) onClick(this);
    }
}
