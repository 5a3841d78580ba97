/*
 * Drives the in-game status bar: health text and fill, the bullet warning object and a
 * once-a-second clock. When DataManager gives a positive time limit, the clock counts down and
 * ends the game with the mission lose panel at zero. Otherwise it shows the elapsed time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeStatePanel : MonoBehaviour
{
    public Text CoinsText;
    public Text HeadShotsText;
    public Image HpImage;

    public Text HpText;
    public Text KillText;

    public GameObject objBullNum;
    public Text Remaining;
    public float StartSecond;
    public Text TimeText;

    public Text txtBullNum;

    public Text txtWave;

    private void Start()
    {
        GeneralLogic.Instance.UpdateGoldNum();
        // The clock's reference point; TimeCount measures from here.
        StartSecond = Time.time;
        StartCoroutine(TimeCount(DataManager.Instance.CurrSceneLevelTimeNum));
    }

    public void UpdateBullAnim(bool empty)
    {
        // A true flag shows the object and false hides it.
        objBullNum.SetActive(empty);
    }

    public void UpdateHP(float curr, float max)
    {
        // Clamped so the text never shows a negative or over-full value, e.g. -10 of 100 shows "0
        // / 100" with an empty bar.
        curr = Mathf.Clamp(curr, 0, max);

        HpText.text = string.Format("{0} / {1}", (int) curr, (int) max);
        HpImage.fillAmount = curr / max;
    }

    private IEnumerator TimeCount(int t)
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            var curr = (int) (Time.time - StartSecond);
            // With a limit, the displayed value becomes time remaining, e.g. t = 90 after 30
            // seconds gives 60, shown as "01:00".
            if (t > 0) curr = t - curr;

            var hour = curr / 3600;
            var minute = (curr - hour * 3600) / 60;
            var second = curr - hour * 3600 - minute * 60;
            // Hours are computed but only minutes and seconds are shown.
            TimeText.text = string.Format("{0:D2}:{1:D2}", minute, second);

            if (t > 0 && curr <= 0) {
                // Stops this loop so GameOver is requested once.
                StopAllCoroutines();
                GameManager.GameOver(() => { GamePanelManager.Instance.MissionLosePanel.gameObject.SetActive(true); });
            }
        }
    }
}
