// Stand-in for the FPS kit's player (not here): only the members the game calls.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;
    public float maximumHitPoints = 100;

    public void ApplyAddHP(float hpPoints)
    {
        hitPoints = Mathf.Min(hitPoints + hpPoints, maximumHitPoints);
        GamePanelManager.Instance.MissionStatePanel.UpdateHP(hitPoints, maximumHitPoints);
    }
}
