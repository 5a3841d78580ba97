/*
 * Shows in-game feedback: hit-direction flashes, a headshot cue, a health bar, coin gains and text
 * tips. Each Show method turns its object off and then on again, so components that react to
 * activation start over even while a previous effect is still showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : MonoBehaviour
{
    public Slider HpTip;
    public BloodSticksFollow HpFollow;
    public Text GetCoinText;
    public Text TipInfoText;
    public GameObject GetCoinAnim;
    public GameObject TipInfoAnim;
    public GameObject HitPoint;
    public GameObject[] HitAnim;
    public GameObject HeadKillAnim;

    public AudioSource audioSource;
    public AudioClip headKillSound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Replays every assigned hit effect, skipping empty array slots. It then turns HitPoint to
    /// angleZ degrees around Z; for example, 90 gives a quarter turn.
    /// </summary>
    public void DamageHand(float angleZ)
    {
        foreach(var item in HitAnim)
        {
            if (item)
            {
                item.SetActive(false);
                item.SetActive(true);
            }
        }
        HitPoint.transform.localEulerAngles = new Vector3(0, 0, angleZ);
    }

    public void ShowHeadAnim()
    {
        // The sound is optional; with no clip assigned, only the animation replays.
        if(headKillSound)
        {
            audioSource.PlayOneShot(headKillSound);
        }
        HeadKillAnim.SetActive(false);
        HeadKillAnim.SetActive(true);
    }

    public void ShowHpTip(float v)
    {
        HpTip.gameObject.SetActive(false);
        // The value is set while the bar is hidden, so the bar reappears already showing the new
        // health.
        HpTip.value = v;
        HpTip.gameObject.SetActive(true);
    }

    public void ShowGetCoin(int coin)
    {
        GetCoinAnim.SetActive(false);
        GetCoinText.text = $"+ {coin}";
        GetCoinAnim.SetActive(true);
    }

    public void ShowTipInfo(string tip)
    {
        TipInfoAnim.SetActive(false);
        TipInfoText.text = $"{tip}";
        TipInfoAnim.SetActive(true);
    }
}
