using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndItemSlot : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Image imgSlot;
    public WndItemSkill ItemSkill;
    Graphic graphic;
    Tweener _tweener;
    Tweener _tweenerShake;
    private void Awake()
    {
        ItemSkill.SetClickEvent(ItemOnClick);
        graphic = ItemSkill.GetComponent<Graphic>();
    }

    public void SetData(int id)
    {
        ItemSkill?.SetData(id);
        // The empty-slot image shows only when no skill data is loaded.
        imgSlot.SetEnable(ItemSkill?.Data == null);
    }
    void ItemOnClick()
    {
        WndUtil.OpenWnd("WndSkillDetail", MgrMainUI.Ins.TopPanel);
        BaseWndSingleton<WndSkillDetail, WndSkillDetailMono>.Instance.SetData(ItemSkill?.Data, true);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // While a skill is waiting for placement, a click places it into this slot and does not
        // open the details.
        if (BaseWndSingleton<WndSkill, WndSkillMono>.Instance.CanFillSlot(this))
        {
            WndItemDrag.IsDrag= false;
            return;
        }

        if (ItemSkill.gameObject.activeSelf)
        {
            ItemOnClick();
        }
    }
    public void OnDrop(PointerEventData eventData)
    {
        // This resets the hover scale. It must run while IsDrag is still true, because
        // OnPointerExit does nothing otherwise.
        OnPointerExit(null);
        if (BaseWndSingleton<WndSkill, WndSkillMono>.Instance.CanFillSlot(this))
        {
            WndItemDrag.IsDrag = false;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!WndItemDrag.IsDrag)
        {
            return;
        }

        if (_tweener != null)
        {
            _tweener.Kill();
        }
        // The previous scale tween is killed so enter and exit never fight over the scale.
        _tweener = transform.DOScale(1.1f, 0.1f).SetUpdate(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!WndItemDrag.IsDrag)
        {
            return;
        }

        if (_tweener != null)
        {
            _tweener.Kill();
        }
        _tweener = transform.DOScale(1f, 0.1f).SetEase(Ease.OutElastic).SetUpdate(true);
    }

    /// <summary>
    /// Shaking marks slots as drop targets. The skill graphic stops taking raycasts so the slot
    /// itself receives clicks and drops.
    /// </summary>
    public void Shake(bool value)
    {
        graphic.raycastTarget = !value;
        if (_tweenerShake != null)
        {
            _tweenerShake.Kill();
        }

        if (value)
        {
            // Sways between -1 and +1 degrees about z, forever, until Shake(false) is called.
            _tweenerShake = transform.SetLocalRotation(Quaternion.Euler(Vector3.back)).DORotate(Vector3.forward, 0.1f).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            transform.SetLocalRotation(Quaternion.identity);
        }
    }
}
