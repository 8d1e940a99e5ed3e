using UnityEngine;

/// <summary>
/// Follows the units' centre point, keeping the camera's starting offset from a pivot object plus a
/// forward offset for zooming out.
/// </summary>
public class FightCameraCtrl : MonoBehaviour
{
    public static FightCameraCtrl Ins;
    GameObject lookAtGo;
    Vector3 startV3;

    private Vector3 offsetV3 = Vector3.zero;

    private int frameCount;
    private int ignoreFrameCount = 20;

    private bool startFollow;

    private void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
    }
    void Start()
    {
        if (lookAtGo == null)
        {
            lookAtGo = new GameObject("LookAtGo");
            lookAtGo.transform.position = Vector3.zero;
        }

        // The initial camera-to-pivot offset is kept so following preserves the starting view.
        startV3 = transform.position - lookAtGo.transform.position;

    }
    void Update()
    {
        if (startFollow)
        {
            frameCount++;
            // The centre and far state are resampled only every 20 frames to keep the pivot from
            // jittering.
            if (frameCount >= ignoreFrameCount)
            {
                frameCount = 0;
                var v3 = RoomDataManager.Ins.GetUnitsCenterPoint();
                // The pivot moves only when the centre has shifted more than 5 units away.
                if (Vector3.Distance(lookAtGo.transform.position, v3) > 5f)
                {
                    lookAtGo.transform.position = v3;
                }

                var state = RoomDataManager.Ins.GetCameraFarState();
                // The far state accumulates along the camera's forward vector at every resample,
                // so the offset keeps growing while the state is nonzero.
                offsetV3 += transform.forward * state * 1f;
            }

            var needPosition = lookAtGo.transform.position + startV3 + offsetV3;

            float dis = Vector3.Distance(transform.position, needPosition);
            float speed = 0.04f;

            // Moves 0.04 units per frame toward the target; Lerp by speed / dis covers exactly
            // that distance.
            if (dis > speed)
            {
                transform.position = Vector3.Lerp(transform.position, needPosition, speed / dis);
            }
        }
    }

    public void SetFollowState(bool isF)
    {
        startFollow = isF;
    }

}
