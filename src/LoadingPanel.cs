/*
 * On each enable, runs GameManager.LoadGame, whose callback loads the Level scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingPanel : MonoBehaviour
{
    void OnEnable()
    {
        GameManager.LoadGame(() => { SceneManager.LoadScene("Level"); });
    }
}
