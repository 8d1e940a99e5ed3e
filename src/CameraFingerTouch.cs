using UnityEngine;

public class CameraFingerTouch : FingerTouchBase
{
    float rotateSpeed = 0.5f;
    public override void OnFingerMove(Vector2 deltaPos)
    {
        
    }
    public override void OnFingerScale(float offset)
    {
        // Moves along the camera's view direction, so a positive offset moves it closer.
        Vector3 tempPos = base.transform.position + base.transform.forward * offset;
        // The move is applied only if the new point stays between 18 and 100 units from the world
        // origin. Otherwise the step is dropped.
        if(tempPos.magnitude>18 && tempPos.magnitude <100)
        {
            base.transform.position = tempPos;
        }
    }

    public override void OnFingerRotate(float offset)
    {
        DebugGame.Log("offset="+offset);
        // Caps each rotation step at 2.5 degrees, which is 5 times the 0.5 speed.
        offset = Mathf.Clamp( offset , -5f , 5f);
        base.transform.RotateAround(Vector3.zero, Vector3.up, offset * rotateSpeed);
    }
}
