using UnityEngine;
using DG.Tweening;
/// <summary>
/// Pins the camera to its start position and adds the shake child's local offset every LateUpdate.
/// </summary>
public class GameCamera : MonoBehaviour
{
    public static GameCamera Instance;

    public Transform shake_T;

    private Transform _trans;
    private Tweener shakeTweener;

    Vector3 _camPos;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        _trans = transform;
        _camPos = _trans.position;
    }
    void LateUpdate()
    {
        _trans.position = _camPos;
        _trans.position += shake_T.localPosition;
    }

    public void ShakeCamera(float power, float time = 0.3f)
    {

        // A running shake is killed before a new one starts so two tweens never drive shake_T
        // together.
        if (shakeTweener != null && shakeTweener.IsActive() && shakeTweener.IsPlaying())
        {
            shakeTweener.Kill(false);
        }

        shake_T.localPosition = Vector3.zero;

        // 30 vibrato, 45 randomness, no snapping.
        shakeTweener = shake_T.DOShakePosition(time, power, 30, 45, false);
    }
}
