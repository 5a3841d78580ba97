using UnityEngine;

public class BloodSticksFollow : MonoBehaviour
{
    private Transform followTarget;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Unity's bool check also fails for a destroyed target, leaving the element where it is.
        if (!followTarget)
            return;

        Vector3 screenPos = Camera.main.WorldToScreenPoint(followTarget.position);
        // Z is dropped because WorldToScreenPoint stores camera distance there.
        gameObject.transform.position = new Vector3(screenPos.x, screenPos.y);
    }

    public void FollowTarget(Transform target)
    {
        followTarget = target;
    }
}
