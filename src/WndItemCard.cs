using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Card tile showing icon, level, cost and upgrade progress; a click opens the detail window for
/// the stored data.
/// </summary>
public class WndItemCard : MonoBehaviour
{
    public Image imgQuality;
    public Image imgIcon;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtLv;
    public TextMeshProUGUI txtCost;

    [Space]
    public Transform goModelRoot;
    [Space]
    public Image imgArrow;
    public Slider sliderFragment;
    public TextMeshProUGUI txtFragment;
    public UIShiny fxShiny;

    public MonsterData Data { get; private set; }
    protected GameObject model;

    /// <summary>
    /// Shared by every tile and looked up once, by the "UI" tag, on first Update.
    /// </summary>
    private static Camera uiCamera;//UI相机
    private Vector3[] corners = new Vector3[4];
    private RectTransform rect;
    private bool cameraCulling = true;

    void Awake()
    {
        gameObject.SetClickEvent(ItemOnClick);
    }

    public void SetData(MonsterData data)
    {
        Data = data;
        // Without a model root the tile shows the head icon from the card atlas instead of a
        // model.
        if (goModelRoot == null)
        {
            imgIcon.SetSprite("Card_Atlas", data.HeadIconName);
        }
        else
        {
            LoadModel();
        }
        imgQuality.SetColor(RecruitItem.GetQualityColor(Data.Quality));

        txtName.SetTxt(data.LocalName);
        txtCost.SetTxt(data.CastCoin.ToString());

        Info info = CardData.Instance.Get(data.ID);
        // A level of 0 is treated as not owned: the tile shows level 9 with one fragment. This
        // writes into the Info returned by CardData.
        if(info.Lv == 0)
        {
            info.Lv = 9;
            info.Num = 1;
        }
        // The shown level is never below InitialLevel - 1, e.g. InitialLevel 11 and stored level 9
        // give 10.
        int lv = Mathf.Max(data.InitialLevel - 1, info.Lv);
        txtLv.SetTxt(lv.ToString());
        int all = RefUpgradeConfigList.Instance.GetCost(lv, data.Quality, UpgradeParms.Card);
        // A cost of 0 shows an empty counter and a full bar, so the tile reads as upgradeable.
        if(all==0)
        {
            txtFragment.SetTxt(string.Empty);
            sliderFragment.value = 1f;
        }
        else
        {
            txtFragment.SetTxt(info.Num + "/" + all);
            // Example: 15 of 20 fragments gives 0.75; values of 1 or more switch to the green
            // sprites.
            sliderFragment.value = (float)info.Num / all;
        }
        SetSliderImage(sliderFragment.value >= 1);
    }

    private void SetSliderImage(bool canUpgrade)
    {
        sliderFragment.image.SetSprite("Main_Atlas", canUpgrade ? "Progress_FillGreen" : "Progress_FillBlue");
        imgArrow.SetSprite("Main_Atlas", canUpgrade ? "ArrowUp_Green" : "ArrowUp_Blue");
        if(canUpgrade)
        {
            // fxShiny is optional on a tile; the null check skips the effect when it is not
            // assigned.
            fxShiny?.Play(true);
        }
        else
        {
            fxShiny?.Stop(true);
        }
    }

    void ItemOnClick(object obj)
    {
        if (Data == null)
            return;
        WndUtil.OpenWnd("WndCardDetail", MgrMainUI.Ins.TopPanel);
        WndCardDetail.Instance.SetData(Data);
    }

    public void RefreshLocalText()
    {
        if (Data == null)
            return;
        if (!gameObject.activeSelf)
            return;
        txtName.SetTxt(Data.LocalName);
    }
    public void LoadModel()
    {
        return;
    }

    void Update()
    {
        if (cameraCulling)
        {
            if (uiCamera == null)
            {
                uiCamera = GameObject.FindGameObjectWithTag("UI").GetComponent<Camera>();
            }

            if (rect == null)
            {
                rect = this.transform as RectTransform;
            }

            // Culling is tested on the four world corners of this tile's rect, and only the model
            // root is shown or hidden.
            rect.GetWorldCorners(corners);
            goModelRoot.SetVisible(IsVisible(uiCamera, corners));
        }
    }

    /// <summary>
    /// True when any corner lies strictly inside the clip volume, -w &lt; x, y, z &lt; w after the
    /// culling matrix; a tile fully off screen returns false.
    /// </summary>
    private bool IsVisible(Camera camera, Vector3[] worldPositions)
    {
        Matrix4x4 projectionView = camera.cullingMatrix;

        foreach (var worldPos in worldPositions)
        {
            var pos = new Vector4(worldPos.x, worldPos.y, worldPos.z, 1);
            pos = projectionView * pos;
            if (pos.w > pos.x && -pos.w < pos.x && pos.w > pos.y && -pos.w < pos.y && pos.w > pos.z && -pos.w < pos.z)
            {
                return true;
            }
        }

        return false;
    }
}
