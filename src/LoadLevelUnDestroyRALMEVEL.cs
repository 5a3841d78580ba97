/*
 * Keeps one scene-persistent object: each new instance's Awake destroys the previous holder's
 * object and takes its place, surviving later scene loads.
 */
using UnityEngine;

public class LoadLevelUnDestroyRALMEVEL : MonoBehaviour
{
    public static GameObject Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = gameObject; 
            GameObject.DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            GameObject.Destroy(Instance.gameObject);
            Instance = gameObject;
            GameObject.DontDestroyOnLoad(transform.gameObject);
        }
    }
}
