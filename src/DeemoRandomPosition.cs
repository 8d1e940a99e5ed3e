/*
 * Makes the object drift back and forth along each axis on a sine wave. Each axis gets a random
 * phase at Start, and its swing scales with x, y and z.
 */
using UnityEngine;

public class DeemoRandomPosition : MonoBehaviour
{
    public float x = 5f, y = 5f, z = 5f;
    float rangeX, rangeY, rangeZ;

    // Use this for initialization
    void Start()
    {
        rangeX = Random.Range(0f, x);
        rangeY = Random.Range(0f, y);
        rangeZ = Random.Range(0f, z);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 addPos = new Vector3(
            Time.deltaTime * Mathf.Sin(Time.time + rangeX) * x,
            Time.deltaTime * Mathf.Sin(Time.time + rangeY) * y,
            Time.deltaTime * Mathf.Sin(Time.time + rangeZ) * z);
        transform.position += addPos;
    }
}
