/*
 * Spins the object about world axes at mySpeeds degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour
{
    public Vector3 mySpeeds = new Vector3(0, 100, 0);

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(mySpeeds * Time.deltaTime, Space.World);
    }
}
