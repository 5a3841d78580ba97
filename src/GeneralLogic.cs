/*
 * Single shared instance that applies shop and item rules to the counters in DataManager and
 * copies their values into GamePanelManager's panels. Buy methods multiply unit price by quantity
 * and deduct gold only when the balance stays at or above zero, then add the items; e.g. price 100
 * and buyNum 3 cost 300, so with 250 gold nothing changes and false is returned. Clips are counted
 * per weapon name through GetDanJiaNum and SetDanJiaNum. Use methods subtract one only when the
 * count is positive. Methods that change counts do not refresh the UI, so callers pair them with
 * the matching Update method.
 */
using UnityEngine;

/// <summary>
/// 游戏逻辑层
/// 负责游戏的所有管理
/// </summary>
public class GeneralLogic
{
    /// <summary>
    /// Created on first access to Instance and kept for the rest of the run.
    /// </summary>
    private static GeneralLogic instance;

    /// <summary>
    /// 私有化构造函数
    /// </summary>
    private GeneralLogic() { }

    /// <summary>
    /// 对外公共属性
    /// </summary>
    public static GeneralLogic Instance
    {
        get
        {
            // Lazy creation; the private constructor leaves this getter as the only way to obtain
            // an instance.
            if (instance == null)
            {
                instance = new GeneralLogic();
            }
            return instance;
        }
    }


    #region -------------------------------------炸弹相关的逻辑管理--------------------------------

    /// <summary>
    /// 购买炸弹
    /// </summary>
    /// <param name="buyNum">购买数量</param>
    /// <returns></returns>
    public bool BuyZhaDan(int buyNum)
    {
        //购买炸弹要花的钱
        int allGold = DataManager.Instance.ZhaDanPrice * buyNum;
        //如果拥有的金币足够购买
        if (DataManager.Instance.Gold - allGold >= 0)
        {
            //扣除相应的金币
            DataManager.Instance.Gold -= allGold;

            //增加相应的炸弹数量
            DataManager.Instance.ZhaDanNum += buyNum;

            //购买成功    
            return true;
        }

        //无法购买
        return false;
    }

    /// <summary>
    /// 使用炸弹
    /// </summary>
    /// <returns>是否使用成功</returns>
    public bool UseZhaDan()
    {
        //如果拥有炸弹数量大于0
        if (DataManager.Instance.ZhaDanNum > 0)
        {
            // Guarded by the check above, so the bomb count is not pushed below zero here.
            DataManager.Instance.ZhaDanNum -= 1;
            return true;
        }
        //否则
        return false;
    }
    #endregion


    #region -------------------------------------炸弹UI界面--------------------------------
    /// <summary>
    /// 更新炸弹界面上的炸弹数量
    /// </summary>
    public void UpdateZhaDanUINum()
    {
        // Only writes the current count into the text; call it after BuyZhaDan or UseZhaDan.
        GamePanelManager.Instance.ControllerPanel.ZhaDanNumText.text = DataManager.Instance.ZhaDanNum.ToString();
    }
    #endregion


    #region -------------------------------------回血相关的逻辑管理--------------------------------
    /// <summary>
    /// 更新界面显示的血量
    /// </summary>
    public void UpdateHPUINum()
    {
        // The health display shows the medical-kit count (YiLiaoXiangNum) and also triggers the
        // panel's HP animation.
        GamePanelManager.Instance.ControllerPanel.HpNumText.text = DataManager.Instance.YiLiaoXiangNum.ToString();
        GamePanelManager.Instance.ControllerPanel.UpdateHPAnim();
    }


    /// <summary>
    /// 更新界面显示的金币数量
    /// </summary>
    public void UpdateGoldNum()
    {
        // Shows gold in the mission panel; AddGoldNum and the buy methods do not call this
        // themselves.
        GamePanelManager.Instance.MissionStatePanel.CoinsText.text = DataManager.Instance.Gold.ToString();
    }

    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="addNum">要增加的金币数量</param>
    public void AddGoldNum(int addNum)
    {
        // Unlike the buy methods this does no balance check, so the amount, negative or not, is
        // added as given.
        DataManager.Instance.Gold += addNum;
    }

    /// <summary>
    /// 使用医疗箱
    /// </summary>
    /// <returns>是否使用成功</returns>
    public bool UseHP()
    {
        //如果拥有医疗箱数量大于0
        if (DataManager.Instance.YiLiaoXiangNum > 0)
        {
            //医疗箱数量自减
            DataManager.Instance.YiLiaoXiangNum -= 1;
            // A false result below means no kit was available and nothing changed.
            return true;
        }
        //否则
        return false;
    }


    /// <summary>
    /// 购买医疗箱
    /// </summary>
    /// <param name="buyNum">购买数量</param>
    /// <returns></returns>
    public bool BuyHP(int buyNum)
    {
        //购买医疗箱要花的钱
        int allGold = DataManager.Instance.YiLiaoXiangPrice * buyNum;
        //如果拥有的金币足够购买
        if (DataManager.Instance.Gold - allGold >= 0)
        {
            //扣除相应的金币
            DataManager.Instance.Gold -= allGold;

            //增加相应的医疗箱数量
            DataManager.Instance.YiLiaoXiangNum += buyNum;

            //购买成功    
            return true;
        }

        //无法购买
        return false;
    }
    #endregion


    #region -------------------------------------提示相关的管理--------------------------------

    /// <summary>
    /// 更新提示信息
    /// </summary>
    /// <param name="info">提示信息</param>
    public void UpdateTipInfo(string info) { GamePanelManager.Instance.TipPanel.ShowTipInfo(info); }

    #endregion


    #region -------------------------------------弹夹相关的逻辑管理--------------------------------
    /// <summary>
    /// 购买弹夹
    /// </summary>
    /// <param name="buyNum">购买数量</param>
    /// <returns></returns>
    public bool BuyDanJia(string weaName, int buyNum)
    {
        //购买弹夹要花的钱
        int allGold = DataManager.Instance.DanJiaPrice * buyNum;
        //如果拥有的金币足够购买
        if (DataManager.Instance.Gold - allGold >= 0)
        {
            //扣除相应的金币
            DataManager.Instance.Gold -= allGold;

            //得到购买前的弹夹数量
            int _oldNum = DataManager.Instance.GetDanJiaNum(weaName);
            //设置弹夹数量
            DataManager.Instance.SetDanJiaNum(weaName, _oldNum + buyNum);

            //购买成功    
            return true;
        }

        //无法购买
        return false;
    }

    /// <summary>
    /// 更新子弹和弹夹的UI界面显示
    /// </summary>
    /// <param name="bulletsLeft">子弹剩余数量</param>
    /// <param name="gunClipNum">弹夹总数量</param>
    public void UpdateBullAndClip(int bulletsLeft, int gunClipNum)
    {
        // With 12 bullets left and 3 clips the text reads "12 / 3".
        GamePanelManager.Instance.MissionStatePanel.txtBullNum.text = string.Format("{0} / {1}", bulletsLeft, gunClipNum);
        //如果弹夹数量大于0
        if (gunClipNum > 0)
        {
            //没起报警效果
            GamePanelManager.Instance.MissionStatePanel.UpdateBullAnim(false);
        }
        else
        {  //空弹夹 发出报警声音
            // Zero clips, or a negative value, turns the warning animation on; any positive count
            // turns it off.
            GamePanelManager.Instance.MissionStatePanel.UpdateBullAnim(true);
        }
    }
    #endregion
}
