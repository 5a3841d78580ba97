// Stand-in for Unity's UI, SceneManagement and AI modules (not here): only what the game calls.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public float fillAmount = 1; }
    public class Slider : MonoBehaviour { public float value; }
    public class Scrollbar : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; private set; }
        public int buildIndex { get; private set; }
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    // The load happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
        public static Scene GetActiveScene() { return Host.activeScene; }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit { public Vector3 position; }

    // The walkable ground is the plane y = 0.
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return System.Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }
}
