using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RecruitItem : MonoBehaviour
{
    public GameObject click;
    public Image imgQuality;
    public Image imgIcon;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtCost;
    public Transform gridStar;
    public GameObject goUpgrade;
    public Transform goModelRoot;
    public GameObject model;

    public MonsterData Data { get; private set; }
    public FightUnit Unit { get; private set; }
    public int CastCoin { get; private set; }

    public virtual void SetData(FightUnit unit)
    {
        this.Unit = unit;
        Data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(unit.Id);
        CastCoin = Data.CastCoin;

        // Items with a model root show a pooled 3D model; the others show a head icon sprite.
        if (goModelRoot)
        {
            // The previous model goes back to the pool before a new one is fetched, so rebinding
            // does not leak pooled objects.
            RecycleGo();
            model = GamePool.Ins.GetGO(Data.ResName, true, GamePool.PoolType.UIModel);
            if (model)
            {
                model.transform.SetParent(goModelRoot);
                model.transform.localScale = Vector3.one;
                model.transform.localPosition = Vector3.zero;
                model.transform.localRotation = Quaternion.identity;
                foreach (var item in model.GetComponentsInChildren<Transform>(true))
                {
                    // Layer 5 is Unity's built-in UI layer, so the model renders with the UI
                    // camera.
                    item.gameObject.layer = 5;
                }
            }
        }
        else
        {
            imgIcon.SetSprite("Card_Atlas", Data.HeadIconName);
        }
        imgQuality.SetColor(GetQualityColor(Data.Quality));
        CommonFunction.SetTxt(txtName, Data.LocalName);
        CommonFunction.SetTxt(txtCost, CastCoin.ToString());
        txtCost.SetColor(Color.white);

        if (gridStar)
        {
            for (int i = 0; i < gridStar.childCount; i++)
            {
                gridStar.GetChild(i).SetVisible(i < unit.Star);
            }
        }
        // The upgrade marker shows when the unit can combine with units on the field or in the
        // bag.
        goUpgrade.SetVisible(BasePrefData<FightData>.Instance.Units.CanCombine(unit)||BasePrefData<FightData>.Instance.UnitBag.CanCombine(unit));
    }

    /// <summary>
    /// Quality 2 to 5 map to fixed colors. Any other value, including 1, falls back to white.
    /// </summary>
    public static Color GetQualityColor(int quality)
    {
        switch (quality)
        {
            case 2: return new Color(67.0f / 255, 1, 0);
            case 3: return new Color(52.0f / 255, 186.0f / 255, 1);
            case 4: return new Color(253.0f / 255, 0, 1);
            case 5: return new Color(1, 168.0f / 255, 16.0f / 255);
            default: return new Color(1, 1, 1);
        }
    }

    public void SetCoin(int coin)
    {
        CastCoin = coin;
        CommonFunction.SetTxt(txtCost, CastCoin.ToString());
        // Green marks a cost that has been overridden from the data value.
        txtCost.SetColor(Color.green);
    }

    public void RecycleGo()
    {
        if (model != null)
        {
            GamePool.Ins.RecycleGO(model.name, model.transform, false);
            model = null;
        }
    }
}
