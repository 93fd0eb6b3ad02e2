/*
 * Rotates this object every frame from the gyroscope's unbiased rotation rate, turning x into
 * pitch at 75 and y into yaw at 50 times deltaTime. value 0 inverts the rate, 1 follows it, and
 * any other value leaves the object still.
 */
using UnityEngine;

public class CustomController : MonoBehaviour
{
    public Vector3 rotation;
    public GameObject ARCam;
    public int value;

    void Start()
    {
        Input.gyro.enabled = true;
    }

    void LateUpdate()
    {
        Vector3 rate = Input.gyro.rotationRateUnbiased;

        if (value == 0)
        {
            transform.Rotate(-rate.x * Time.deltaTime * 75f, -rate.y * Time.deltaTime * 50f, 0f);
        }
        else if (value == 1)
        {
            transform.Rotate(rate.x * Time.deltaTime * 75f, rate.y * Time.deltaTime * 50f, 0f);
        }

        print("Local Eulers: " + transform.localEulerAngles + " | Euler: " + transform.eulerAngles + " | Rotation: " + transform.rotation);
    }

    /// <summary>
    /// Unity also calls Reset in the editor when this component is added or reset.
    /// </summary>
    public void Reset()
    {
        transform.localEulerAngles = rotation;
    }
}
