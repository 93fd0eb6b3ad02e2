/*
 * Spins the object about its local Z axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

    public float rotationSpeed = 5f;

    void Update()
    {
        transform.Rotate(0f, 0f, rotationSpeed * Time.deltaTime);
    }
}
