using UnityEngine;
using System;

public class GameInterface
{
    /// <summary>
    /// Set by game code; RALMEVELCheck logs an error while this is null.
    /// </summary>
    public static GameInterface gameInterface;

    public Action OnSeeVideoSuccess;
    /// <summary>
    /// 增加金币接口
    /// </summary>
    /// <param name="coins">coins：金币数量</param>
    public virtual void AddCoins(int coins)
    {
        // Gold is added before the callback, so the callback sees the new balance; it is added
        // even when no callback is set.
        DataManager.Instance.Gold += coins;
        if (OnSeeVideoSuccess != null)
        {
            OnSeeVideoSuccess();
        }
        else {
            Debug.LogError("OnSeeVideoSuccess Event Not Set!");
        }
        
    }
}
