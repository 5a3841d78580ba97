/*
 * Spins this object about its local z axis every frame, at RotationSpeed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Propeller : MonoBehaviour {
    public float RotationSpeed;

    public Propeller() {
        RotationSpeed = 100;
    }

    public virtual void Awake() {
        // The integer Range excludes its maximum, so a positive speed gains 1 to 9: for example,
        // 100 becomes 101 to 109.
        if (RotationSpeed > 0) RotationSpeed += UnityEngine.Random.Range(1, 10);
    }

    public virtual void Update() {
        transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * RotationSpeed);
    }

    public virtual void Main() {
    }
}
