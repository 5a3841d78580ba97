// Stand-in for the TacticalAI kit's enemy brain (not here): only the members the game sets.
using UnityEngine;

namespace TacticalAI
{
    public class BaseScript : MonoBehaviour
    {
        public enum AIType { Tactical }
        public enum IdleBehaviour { Patrol, Wander }
        public AIType myAIType;
        public IdleBehaviour myIdleBehaviour;
        public Transform[] patrolNodes;
        public Transform keyTransform;
    }
}
