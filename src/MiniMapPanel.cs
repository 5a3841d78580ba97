/*
 * Draws enemy dots on a circular mini-map around the player's view. Two seconds after start it
 * gathers every AI under LevelManager and creates one dot per enemy. EnemyList and EnemyMiniList
 * are kept index for index. Each physics step places each live enemy's dot by direction and scaled
 * distance, removes dots for dead or destroyed enemies and turns the map with the view's yaw.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TacticalAI;
using UnityEngine;

public class MiniMapPanel : MonoBehaviour
{
    public List<Transform> EnemyList;
    public List<Transform> EnemyMiniList = new List<Transform>();
    private float MaxDistance;

    private float MinDistance;

    public Transform MiniMapFrame;

    public Transform PrefabPoint;

    public float ScaleVal = 0.1f;

    private bool ReadySuccess;

    private Transform ViewCamera;

    private void Start()
    {
        var rt = MiniMapFrame.GetComponent<RectTransform>().rect;

        MinDistance = 0;
        // The dots stay within 80% of half the frame's smaller side, e.g. a 200 by 150 frame gives
        // a radius of 60.
        MaxDistance = Mathf.Min(rt.width, rt.height) / 2f;
        MaxDistance = MaxDistance * 0.8f;

        StartCoroutine(GetCurrLevelAllEnemy());
    }

    private IEnumerator GetCurrLevelAllEnemy()
    {
        // The delay gives LevelManager time to spawn enemies before they are collected.
        yield return new WaitForSeconds(2);

        // Inactive enemies are included, so every spawned AI gets a dot.
        EnemyList = LevelManager.Instance.GetComponentsInChildren<BaseScript>(true).Select(m => m.transform).ToList();

        for (var i = 0; i < EnemyList.Count; i++)
        {
            var obj = Instantiate(PrefabPoint.gameObject);
            obj.SetActive(true);
            obj.transform.SetParent(MiniMapFrame, false);
            EnemyMiniList.Add(obj.transform);
        }

        // The parent of the main camera supplies the position and yaw used as the map centre.
        ViewCamera = GameObject.FindGameObjectWithTag("MainCamera").transform.parent;
        ReadySuccess = true;
    }

    public void FixedUpdate()
    {
        if (!ReadySuccess) return;
        // Iterating backwards keeps indices valid while both parallel lists shrink.
        for (var i = EnemyList.Count - 1; i >= 0; i--)
            if (EnemyList[i] == null || EnemyList[i].GetComponent<HealthScript>().health <= 0)
            {
                EnemyList.RemoveAt(i);
                Destroy(EnemyMiniList[i].gameObject);
                EnemyMiniList.RemoveAt(i);
            }
            else
            {
                var from = new Vector2(EnemyList[i].position.x, EnemyList[i].position.z);
                var to = new Vector2(ViewCamera.position.x, ViewCamera.position.z);
                // Direction is taken in the ground plane, from the viewer towards the enemy.
                var angle = (from - to).normalized;

                var dis = Vector2.Distance(to, from);
                // Distances are scaled to the map by ScaleVal, then far enemies stick to the rim
                // instead of leaving the map, e.g. 500 at 0.1 places a dot 50 units from centre.
                dis = Mathf.Clamp(dis * ScaleVal, MinDistance, MaxDistance);

                EnemyMiniList[i].localPosition = angle * dis;

                // Rotating the frame by the view's yaw keeps the map aligned with where the player
                // faces.
                MiniMapFrame.transform.localEulerAngles = new Vector3(0f, 0f, ViewCamera.eulerAngles.y);
            }
    }
}
