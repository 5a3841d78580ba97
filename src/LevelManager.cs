/*
 * Builds each level at scene load and keeps its score. Awake first places the player on a random
 * spawn point and resets the counters. It then collects patrol and stand nodes and spawns enemies
 * from templates, in that order, because spawning draws on the node lists. Enemies are parented
 * under this object, which is where the mini-map looks for them. Kills and headshots raise
 * counters and coins and update the status panel. The level is won when the caller's list of
 * remaining enemies is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TacticalAI;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

    public int currHeadNum;
    public int DeadEnemyNum;

    public List<Transform> EnemySpawnerList = new List<Transform>();
    public List<GameObject> EnemyList;
    public List<Transform> NPCPointList;
    public List<Transform> PatrolNodeList;

    public Transform PatrolNodeParent;
    public List<Transform> PlayerPointList;

    public Transform PlayerPointParent;
    public List<Transform> StandNodeList;

    public Transform StandNodeParent;
    public int TotalEnemyNum;

    public void Awake()
    {
        Instance = this;

        SetPlayerPosition();

        InitLevel();

        SetCurrLevel();
    }

    private void SetPlayerPosition()
    {
        for (var i = 0; i < PlayerPointParent.childCount; i++) PlayerPointList.Add(PlayerPointParent.GetChild(i));

        // The player object is found by name, so the scene must contain one called "FPS Main".
        var player = GameObject.Find("FPS Main");
        var idx = UnityEngine.Random.Range(0, PlayerPointList.Count);
        var pos = PlayerPointList[idx].position;
        var rot = PlayerPointList[idx].rotation;


        UnityEngine.AI.NavMeshHit hit;
        // The point is snapped to the nearest NavMesh position within 500 units and used as-is if
        // none is found.
        if ( UnityEngine.AI.NavMesh.SamplePosition(pos, out hit, 500f, UnityEngine.AI.NavMesh.AllAreas))
            player.transform.position = hit.position;
        else
            player.transform.position = pos;

        player.transform.rotation = rot;
        // Only the yaw of the spawn point is kept, so the player always starts upright.
        player.transform.eulerAngles = new Vector3(0, player.transform.eulerAngles.y, 0);
    }

    private void InitLevel()
    {
        DeadEnemyNum = 0;
        currHeadNum = 0;
        TotalEnemyNum = 0;

        // Children are appended to whatever the serialized lists already hold.
        for (var i = 0; i < PatrolNodeParent.childCount; i++) PatrolNodeList.Add(PatrolNodeParent.GetChild(i));
        for (var i = 0; i < StandNodeParent.childCount; i++) StandNodeList.Add(StandNodeParent.GetChild(i));

        // Deactivating the templates makes every clone start inactive, so its components only wake
        // at the final SetActive(true), after its AI settings and position are set.
        EnemyList.ForEach(m => { m.gameObject.SetActive(false); });
    }

    private void SetCurrLevel()
    {
        // The enemy count comes from DataManager; each enemy picks a random template.
        for (var i = 0; i < DataManager.Instance.CurrSceneLevelEnemyNum; i++)
        {
            var enemyIdx = UnityEngine.Random.Range(0, EnemyList.Count);
            var obj = Instantiate(EnemyList[enemyIdx]);
            obj.gameObject.SetActive(false);
            obj.transform.SetParent(transform, false);


            var ai = obj.GetComponent<BaseScript>();

            EnemySpawnerList.Add(obj.transform);
            ai.myAIType = BaseScript.AIType.Tactical;

            Vector3 spawnPos;
            Quaternion spawnRot;

            // Each enemy has an even chance of being a patrolling or wandering one.
            if (UnityEngine.Random.value > 0.5f)
            {
                //Patrol npc
                var patrolNodeIdx = UnityEngine.Random.Range(0, PatrolNodeList.Count);
                spawnPos = PatrolNodeList[patrolNodeIdx].GetChild(0).position;
                spawnRot = PatrolNodeList[patrolNodeIdx].GetChild(0).rotation;
                // GetComponentsInChildren returns the node itself first; Skip(1) leaves just its
                // descendants as the patrol route.
                var patrolGroup = PatrolNodeList[patrolNodeIdx].GetComponentsInChildren<Transform>().Skip(1).ToArray();
                ai.patrolNodes = patrolGroup;
                ai.myIdleBehaviour = BaseScript.IdleBehaviour.Patrol;
            }
            else
            {
                //Wander npc
                var standIdx = UnityEngine.Random.Range(0, StandNodeList.Count);
                spawnPos = StandNodeList[standIdx].position;
                spawnRot = StandNodeList[standIdx].rotation;
                ai.keyTransform = StandNodeList[standIdx];
                ai.myIdleBehaviour = BaseScript.IdleBehaviour.Wander;
            }

            // Enemies get a random sideways offset of up to 2.5 units, so two of them sharing a
            // node don't stand on top of each other.
            var posValidate = spawnPos + new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), 0, 0);


            UnityEngine.AI.NavMeshHit hit;
            if (UnityEngine.AI.NavMesh.SamplePosition(posValidate, out hit, 500f, UnityEngine.AI.NavMesh.AllAreas))
                obj.transform.position = hit.position;
            else
                obj.transform.position = spawnPos;


            obj.transform.rotation = spawnRot;
            obj.gameObject.SetActive(true);
        }

        // Total is the number actually spawned, used as the denominator in the kill counter.
        TotalEnemyNum = EnemySpawnerList.Count;
    }

    /// <summary>
    /// Every call is a kill worth 100 coins. Completion depends only on the caller's list being
    /// empty.
    /// </summary>
    public void CheckLevelComplete(List<Transform> npcs, Transform npcAi)
    {
        AddCoin(100);

        DeadEnemyNum++;
        UpdateDeadNumUI();

        if (npcs.Count == 0) LevelComplete();
    }

    public void UpdateDeadNumUI()
    {
        GamePanelManager.Instance.MissionStatePanel.KillText.text = String.Format("{0} / {1}", DeadEnemyNum, TotalEnemyNum);
    }

    private void LevelComplete()
    {
        // Stops the status panel's coroutines, including its clock, so a timeout can't also end
        // the game.
        GamePanelManager.Instance.MissionStatePanel.StopAllCoroutines();

        var currLevel = DataManager.Instance.LastSelectLevel + 1;
        // Unlocks the level after the one just played, e.g. finishing LastSelectLevel 2 unlocks 3
        // and raises the recorded maximum to 3 if it was lower.
        DataManager.Instance.SetLastSceneLevelLockState(currLevel, false);

        if (currLevel > DataManager.Instance.LastSelectScenePlayMaxLevel) DataManager.Instance.LastSelectScenePlayMaxLevel = currLevel;

        GameManager.GameOver(() => { GamePanelManager.Instance.MissionWinPanel.gameObject.SetActive(true); });
    }

    // Use this for initialization
    private void Start()
    {
        // Both calls write KillText; UpdateDeadNumUI runs last, so its format is the one shown.
        UpdateKilledNum();
        UpdateDeadNumUI();
    }

    private void UpdateKilledNum()
    {
        GamePanelManager.Instance.MissionStatePanel.KillText.text = String.Format("{0} /  {1}", DeadEnemyNum, TotalEnemyNum);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void HeadshotKillDownCount()
    {
        // Headshots are counted and paid separately, so a headshot kill also earns the 100 from
        // CheckLevelComplete.
        currHeadNum++;
        GamePanelManager.Instance.MissionStatePanel.HeadShotsText.text = String.Format("{0}", currHeadNum);
        AddCoin(50);
    }

    /// <summary>
    /// Adds gold, refreshes the gold display and pops up the amount gained.
    /// </summary>
    public void AddCoin(int addNum)
    {
        GeneralLogic.Instance.AddGoldNum(addNum);
        GeneralLogic.Instance.UpdateGoldNum();
        GamePanelManager.Instance.TipPanel.ShowGetCoin(addNum);
    }
}
