// Stand-in for the TacticalAI kit's enemy health (not here): only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TacticalAI
{
    public class HealthScript : MonoBehaviour
    {
        public static List<Transform> Living = new List<Transform>();
        public float health = 100;
        public Action OnDieEvent;

        void Start()
        {
            Living.Add(transform);
        }

        void OnDisable()
        {
            Living.Remove(transform);
        }

        public void Damage(float amount, bool headShot)
        {
            if (health <= 0) return;
            health -= amount;
            if (health > 0) return;
            if (OnDieEvent != null) OnDieEvent();
            Living.Remove(transform);
            if (headShot)
            {
                LevelManager.Instance.HeadshotKillDownCount();
                GamePanelManager.Instance.TipPanel.ShowHeadAnim();
            }
            LevelManager.Instance.CheckLevelComplete(Living, transform);
        }
    }
}
