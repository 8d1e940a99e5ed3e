using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DiamondCostMono : MonoBehaviour
{
    public Image ImgSrc;
    public Image ImgCost;
    public TextMeshProUGUI TxtCost;
    public int Id;

    DiamondCostConfigData data;

    void OnEnable()
    {
        // A missing config id leaves the display untouched and GetCost returns 0.
        data = RefDiamondCostConfigList.Instance.Get(Id);
        if (data == null)
        {
            return;
        }
        ImgCost.SetSprite("Main_Atlas", "Icon_Diamond");

        if (ImgSrc != null)
        {
            ImgSrc.gameObject.SetActive(false);
        }

        if (TxtCost != null)
        {
            TxtCost.text = data.Cost.ToString();
            // Red marks an unaffordable cost, judged against the balance at enable time only.
            if (BasePrefData<PlayerData>.Instance.Diamond < data.Cost)
            {
                TxtCost.color = Color.red;
            }
            else
            {
                TxtCost.color = Color.white;
            }
        }
    }

    public int GetCost()
    {
        if (data != null)
        {
            return data.Cost;
        }
        return 0;
    }

    /// <summary>
    /// Returns false, plays a fail sound and shows a hint quoting the current balance when the
    /// charge is refused; the complete callback runs only on success.
    /// </summary>
    public bool Procressing(System.Action completeCallback, string mark)
    {
        if (!CommonFunction.ProcessingPlayerCT(GetCost(), false, Vector3.zero, () =>
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Ok);
            if (completeCallback != null)
            {
                completeCallback();
            }
        }, false, mark))
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Fail);
            WndHint.Instance.Show(string.Format(RefLanguageList.Instance.Get(40037), BasePrefData<PlayerData>.Instance.Diamond));
            return false;
        }
        return true;
    }
}
