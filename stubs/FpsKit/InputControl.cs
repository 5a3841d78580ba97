// Stand-in for the FPS kit's input reader (not here): only the member the game sets.
using UnityEngine;

public class InputControl : MonoBehaviour
{
    public bool pausePress;
}
