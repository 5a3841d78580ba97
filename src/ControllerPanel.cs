/*
 * Holds the on-screen touch controls and the buttons the player scripts read, and is reached
 * through the static Instance. Start finds the player, sets the joystick style from a saved
 * preference and shows the first-time control tips once. It also refreshes the grenade and health
 * counters. OnAddHPClick either buys a pack of medkits with gold or uses one to heal the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class ControllerPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; with several panels, the last to wake wins.
    /// </summary>
    public static ControllerPanel Instance;

    public ETCButton BulletTime;

    public ETCButton Crouch;
    public ETCButton DeadzoneAiming;

    public ETCButton DropWeapon;
    public ETCButton Esc;
    public ETCButton Fire;
    public ETCButton FireMode;
    public ETCButton Flashlight;
    public ETCButton Help;
    public ETCButton HolsterWeapon;

    public GameObject HPAnim;

    public UnityEngine.UI.Text HpNumText;
    public ETCJoystick Joystick;
    public ETCButton Jump;
    public ETCButton LeanLeft;
    public ETCButton LeanRight;
    public ETCButton MeleeAttack;
    public ETCButton NextGrenade;
    public ETCButton NextWeapon;

    public GameObject[] OperaTip;

    public ETCButton Pause;

    public FPSPlayer play;
    public ETCButton PreviousWeapon;
    public ETCButton Prone;

    public ETCButton Reload;

    public ETCButton Sprint;
    public ETCButton SwitchPerspective;
    public ETCButton ThrowGrenade;
    /// <summary>
    /// Last zoom state applied to ZoomObjs, so repeated calls with the same flag do nothing.
    /// </summary>
    private bool TmpZoomed;

    public ETCTouchPad TouchPad;
    public ETCButton Use;

    public UnityEngine.UI.Text ZhaDanNumText;

    public ETCButton Zoom;
    public List<GameObject> ZoomObjs;
    public UnityEngine.UI.Scrollbar ZoomScale;

    public void Awake()
    {
        Instance = this;
    }

    public void OnAddHPClick()
    {
        // Purchases come in packs of three; the shown price is the unit price times this count.
        var addNum = 3;
        // With no kits in stock, the click buys a pack but does not heal. Only a click while kits
        // are in stock heals.
        if (DataManager.Instance.YiLiaoXiangNum <= 0)
        {
            if (GeneralLogic.Instance.BuyHP(addNum))
            {
                GeneralLogic.Instance.UpdateTipInfo(string.Format("Get : {0}  UseGold :{1}", addNum, DataManager.Instance.YiLiaoXiangPrice * addNum));
                GeneralLogic.Instance.UpdateGoldNum();
                GeneralLogic.Instance.UpdateHPUINum();
            }
            else
            {
                GeneralLogic.Instance.UpdateTipInfo(string.Format("Gold Inadequate :{0}", DataManager.Instance.YiLiaoXiangPrice * addNum));
            }
        }
        else
        {
            if (GeneralLogic.Instance.UseHP())
            {
                GeneralLogic.Instance.UpdateHPUINum();
                // Each used kit restores 50 health.
                play.ApplyAddHP(50);
            }
        }
    }

    public void UpdateHPAnim()
    {
        // The animation shows only while the player has no kits.
        if (DataManager.Instance.YiLiaoXiangNum > 0) HPAnim.gameObject.SetActive(false);
        else HPAnim.gameObject.SetActive(true);
    }

    private void Start()
    {
        play = FindObjectOfType<FPSPlayer>();

        // With the follow option the joystick appears wherever the thumb lands and stays hidden.
        // Otherwise it sits fixed and visible.
        if (DataManager.Instance.FollowControl)
        {
            Joystick.joystickType = ETCJoystick.JoystickType.Dynamic;
            Joystick.visible = false;
        }
        else
        {
            Joystick.joystickType = ETCJoystick.JoystickType.Static;
            Joystick.visible = true;
        }

        SetOperaTipState();

        GeneralLogic.Instance.UpdateZhaDanUINum();
        GeneralLogic.Instance.UpdateHPUINum();
    }

    public void SetOperaTipState()
    {
        foreach (var op in OperaTip)
        {
            if (op) op.SetActive(DataManager.Instance.FirstOperaTip);
        }

        // Tips show only on the first run; clearing the flag means later calls hide them.
        if (DataManager.Instance.FirstOperaTip) DataManager.Instance.FirstOperaTip = false;
    }

    public void SetUIZoomState(bool flag)
    {
        // TmpZoomed starts false, so an initial call with false leaves ZoomObjs untouched.
        if (flag != TmpZoomed)
        {
            TmpZoomed = flag;
            for (var i = 0; i < ZoomObjs.Count; i++)
                if (ZoomObjs[i]) ZoomObjs[i].gameObject.SetActive(TmpZoomed);
        }
    }

    private void Update()
    {
    }
}
