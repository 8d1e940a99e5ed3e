/*
 * Renders a 3D model off-screen into a RenderTexture shown through a RawImage on a UI element.
 * Create spaces each renderer 1000 units apart along x at height 2000, builds a disabled
 * orthographic camera that draws only layer 5, and binds its texture to the target. SetModel then
 * parents a model, moves it and all its children onto layer 5, and frames it. Update runs a random
 * idle-animation cycle once RandomIdel has filled the range list. It also switches the camera
 * object on or off depending on whether the target rect's corners fall inside the UI camera's
 * view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  创建一个Model 摄像机 挂载至目标UI上 可设置 动画播放 转动 缩放
/// </summary>
public class UIModelRenderer : MonoBehaviour
{
    /// <summary>
    /// 渲染贴图
    /// </summary>
    public RenderTexture Texture { get; private set; }

    private Camera m_camera;
    private GameObject m_goCamera;
    private GameObject m_goModel;
    private Animator m_animator;
    private string m_defaultClip;
    /// <summary>
    /// 展示Model 如果不同布局 过大 将会闪退 请注意 做缩放 或替换模板布局
    /// </summary>
    public GameObject Model => m_goModel;

    public Camera Camera => m_camera;

    /// <summary>
    /// Write-only. Turning culling off forces the camera object active; turning it on lets Update
    /// decide visibility from the next frame.
    /// </summary>
    public bool EnableCulling {
        set {
            cameraCulling = value;
            if (!value)
            {
                // m_goCamera is created by SetCameraTexture, so this setter needs that call to
                // have run first.
                m_goCamera.SetActive(true);
            }
        } }


    /// <summary>
    /// Shared x position for the next renderer. Each Create adds 1000, so the first three sit at x
    /// = 0, 1000 and 2000. It is never decreased when a renderer is destroyed.
    /// </summary>
    private static float offset = 0;
    /// <summary>
    /// Built once in the static initializer and shared by every post-process component this class
    /// adds.
    /// </summary>
    private static Material BloomMaterial = new Material(Shader.Find("SupGames/Mobile/PostProcess"));
    /// <summary>
    /// 创建 UImodel显示窗口
    /// </summary>
    public static UIModelRenderer Create(GameObject target, int width = 512, int height = 512, float imgScale = 1, bool raycast = false)
    {
        
        GameObject go = new GameObject("UIModelRenderer");
        // Rotated 180 degrees about Y. The camera later faces -transform.forward, so from its
        // local +Z offset it looks back toward the model at the local origin.
        go.transform.localEulerAngles = Vector3.up * 180 ;
        go.transform.position= new Vector3(offset, 2000, 0);
        offset += 1000;
        // A freshly made GameObject carries only a Transform, so this lookup always misses and
        // AddComponent runs.
        UIModelRenderer render = go.GetComponent<UIModelRenderer>();
        if (render == null)
        {
            render= go.AddComponent<UIModelRenderer>();
        }
        // Must run before the texture is bound below, because render.Texture is created here.
        render.SetCameraTexture(width, height);
        // Stored so Update can test the target's on-screen corners for culling.
        render.rectTexture = target.transform as RectTransform;
        RawImage image = target.GetComponent<RawImage>();
        if (image == null)
        {
            image = target.AddComponent<RawImage>();
        }
        image.raycastTarget = raycast;
        // The displayed size is the texture size times imgScale; for example, 512x512 at 0.5 gives
        // a 256x256 image.
        image.rectTransform.sizeDelta = new Vector2(width,height) * imgScale;
        image.transform.localScale = Vector3.one;
        image.texture = render.Texture;
        return render;
    }
    public void SetCameraTexture(int width, int height)
    {
        // 16-bit depth buffer with an 8-bit-per-channel RGBA colour buffer.
        Texture = new RenderTexture(width, height, 16, RenderTextureFormat.ARGB32);
        Texture.antiAliasing = 2;
        Texture.useMipMap = false;
        Texture.filterMode = FilterMode.Trilinear;
        m_goCamera = new GameObject("Camera");
        // Starts inactive; Update or EnableCulling turns it on.
        m_goCamera.SetActive(false);
        m_goCamera.transform.parent = transform;
        m_goCamera.transform.up = Vector3.up;
        m_goCamera.transform.forward = -transform.forward;
        m_camera = m_goCamera.AddComponent<Camera>();
        m_camera.clearFlags = CameraClearFlags.SolidColor;
        // A fully transparent clear lets only the model show over whatever lies behind the
        // RawImage.
        m_camera.backgroundColor = new Color(0, 0, 0, 0);
        // Draws only layer 5, which is why SetModel moves every model transform onto that layer.
        m_camera.cullingMask = 1 << 5;
        m_camera.farClipPlane = 1000;
        m_camera.nearClipPlane = 0.3f;
        m_camera.depth = -2;
        m_camera.orthographic = true;
        m_camera.targetTexture = Texture;
        // Stays disabled until SetModel supplies a model.
        m_camera.enabled = false;
    }
    /// <summary>
    ///  设置模型 根据模型高度 缩放显示 
    /// </summary>
    /// <param name="model"> 需要显示的模型</param>
    /// <param name="modelHeight"> 模型高度</param>
    /// <param name="scale"> 缩放倍数</param>
    /// <param name="offsetY"> Y 轴偏移</param>
    /// <param name="offsetZ"> Z 轴偏移</param>
    public void SetModel(GameObject model,float modelHeight=4, float scale = 0.9f,float offsetY=0,float offsetZ=5)
    {
        // Passing null removes the current model and stops the camera rendering.
        if (model == null)
        {
            m_camera.enabled = false;
            GameObject.Destroy(m_goModel);
            return;
        }
        // A previous model is destroyed, not handed back, so callers must not keep using it.
        if (m_goModel)
        {
            GameObject.Destroy(m_goModel);
        }
        model.transform.SetParent(transform);
        model.transform.localScale = Vector3.one * scale;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        m_goModel = model;
        m_animator = model.GetComponent<Animator>();
        // Includes inactive children, so children enabled later are already on layer 5 and render.
        Transform[] all = model.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < all.Length; i++)
        {
            all[i].gameObject.layer = 5;
        }
        // The camera is raised to half the model height plus offsetY and placed offsetZ away.
        // orthographicSize is half the visible height, so with modelHeight 4 the view spans 4
        // units centred at y = 2, framing a model of that height standing at the origin.
        m_goCamera.transform.localPosition = new Vector3(0, modelHeight / 2f + offsetY, offsetZ);
        m_camera.orthographicSize = modelHeight / 2f;
        m_camera.enabled = true;
    }
    /// <summary>
    /// 设置相机为正交模式
    /// </summary>
    /// <param name="value"></param>
    public void SetCameraOrthographic(bool value)
    {
        m_camera.orthographic = value;
    }
    /// <summary>
    /// 设置相机角度
    /// </summary>
    /// <param name="v3"></param>
    public void SetCameraRotation(Vector3 v3)
    {
        // m_camera lives on m_goCamera, so this rotates the camera object relative to the renderer
        // root.
        m_camera.transform.localEulerAngles = v3;
    }
    /// <summary>
    /// 设置相机视野
    /// </summary>
    /// <param name="value"></param>
    public void SetCameraFieldOfView(float value)
    {
        // Field of view only affects a perspective camera, so it takes effect after
        // SetCameraOrthographic(false).
        m_camera.fieldOfView = value;
    }
    /// <summary>
    /// 特效 不清楚是啥
    /// </summary>
    /// <param name="threshold"></param>
    /// <param name="intensity"></param>
    /// <param name="blurSize"></param>
    /// <param name="blurIterations"></param>
    public void SetBloom(float threshold, float intensity, float blurSize, int blurIterations)
    {
        // The post-process component is added to the camera once and reused on later calls.
        if (bloom == null)
        {
            bloom = m_goCamera.AddComponent<MobilePostProcessing>();
            bloom.material = BloomMaterial;
           
        }
        bloom.BlurAmount = 0.001f;
        bloom.ImageFiltering = true;
        bloom.Contrast = 0.33f;
        bloom.Brightness = -0.04f;
        bloom.Saturation = 0.09f;
        bloom.Exposure = -0.05f;
        bloom.Gamma = 0.04f;
    }
    /// <summary>
    /// 销毁Render
    /// </summary>
    public void Destroy()
    {
        // Releases the render texture and detaches it from the camera. It then destroys the model
        // and this GameObject, which also removes the camera child.
        if (Texture != null)
        {
            GameObject.Destroy(Texture);
        }
        if (m_camera != null)
        {
            m_camera.targetTexture = null;
        }
        Texture = null;
        m_animator = null;
        GameObject.Destroy(m_goModel);
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// 设置默认动画 只对Animator有效
    /// </summary>
    public void SetDefaultClip(string clip)
    {
        m_defaultClip = clip;
    }



    /// <summary>
    /// 播放动画 如果不传参 则播放默认动作 参数为 动画名称
    /// </summary>
    public void Play(string clip=null)
    {
        if (m_animator != null)
        {
            // A null or empty clip falls back to the clip given to SetDefaultClip.
            m_animator.Play(string.IsNullOrEmpty(clip) ? m_defaultClip : clip);
        }
    }

    /// <summary>
    /// While true, Update toggles the camera object by visibility every frame.
    /// </summary>
    private bool cameraCulling = true;
    /// <summary>
    /// Idle indices added by RandomIdel. A non-empty list switches on the idle cycle in Update.
    /// </summary>
    private List<int> range = new List<int>();
    private int curIdel;
    private float nextTime;

    /// <summary>
    /// 随机播放一些动作 
    /// </summary>
    public void RandomIdel(int min = 1, int max = 6)
    {
        // Inclusive at both ends, so the defaults add 1 to 6. Repeated calls append again, so
        // values can appear more than once.
        for (int i = min; i <= max; i++)
        {
            range.Add(i);
        }
        Play("Samba Dancing");
    }
    /// <summary>
    /// Chooses an idle index different from the current one, fires the animator's trigger and sets
    /// the countdown to the current state's length. GetNextClipLength then refines the countdown
    /// once the transition starts.
    /// </summary>
    private void PlayIdel()
    {
        List<int> ints = new List<int>();
        foreach (int item in range)
        {
            if (item != curIdel)
                ints.Add(item);
        }
        // Excluding the current index means the same idle never plays twice in a row when the
        // range holds at least two distinct values.
        curIdel = ints[RandomTool.Range(0, ints.Count)];
        // Countdown of 8 seconds used when there is no Animator.
        nextTime = 8;
        if (m_animator!=null)
        {
            m_animator.SetTrigger("RandomTrigger");
            m_animator.SetInteger("RandomIlde", curIdel);
            nextTime = m_animator.GetCurrentAnimatorStateInfo(0).length;
            StartCoroutine(GetNextClipLength());
        }


    }
    IEnumerator GetNextClipLength()
    {
        while (!m_animator.IsInTransition(0))
            yield return null;

        // Once a transition is under way, the countdown becomes the next state's length reduced by
        // the transition's normalized progress.
        nextTime = m_animator.GetNextAnimatorStateInfo(0).length - m_animator.GetAnimatorTransitionInfo(0).normalizedTime;


    }

    private void GetUICamera()
    {
        // Takes the first canvas that has a world camera. The result is static, so all renderers
        // share it.
        Canvas[] ss = GameObject.FindObjectsOfType<Canvas>();
        foreach (Canvas item in ss)
        {
            if (item.worldCamera!=null)
            {
                uiCamera = item.worldCamera;
                break;
            }
        }
    }
    private static Camera uiCamera;
    private void Update()
    {
        if (range.Count > 0)
        {
            // The next idle starts when the countdown reaches zero or below; frame time is
            // subtracted after the check.
            if (nextTime <= 0)
            {
                PlayIdel();
            }

            nextTime -= Time.deltaTime;
        }
            

        if (rectTexture != null && cameraCulling)
        {
            if (uiCamera == null)
            {
                GetUICamera();
                // Without a UI camera there is nothing to cull against, so the camera object stays on.
                if (uiCamera == null)
                {
                    m_goCamera.SetActive(true);
                }
                // Returns after searching, so culling starts on a later frame once a UI camera has
                // been found.
                return;
            }
            corners = new Vector3[4];
            rectTexture.GetWorldCorners(corners);
            // The camera object is active only while at least one corner of the target rect lies
            // inside the UI camera's view.
            m_goCamera.SetActive(IsVisible(uiCamera, corners));
        }

    }
    Vector3[] corners;
    /// <summary>
    /// Projects each point with the camera's culling matrix and counts it visible when clip-space
    /// x, y and z all lie strictly between -w and w. Only corners are tested, so a rect larger than
    /// the view with every corner outside counts as not visible.
    /// </summary>
    private bool IsVisible(Camera camera, Vector3[] worldPositions)
    {
        Matrix4x4 matrix = camera.cullingMatrix;
        foreach (var item in worldPositions)
        {
          
            Vector4 targetPosition = item;
            targetPosition.w = 1;
            Vector4 clipPosition = matrix * targetPosition;
            if (clipPosition.w > clipPosition.x && -clipPosition.w < clipPosition.x && clipPosition.w > clipPosition.y && -clipPosition.w < clipPosition.y && clipPosition.w > clipPosition.z && -clipPosition.w < clipPosition.z)
            {
                return true;
            }
        }
        return false;
    }
    private RectTransform rectTexture;
    private MobilePostProcessing bloom; 
}
