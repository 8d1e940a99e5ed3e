/*
 * Shows a speech bubble with text, an optional role image and an optional dimming mask, and slides
 * it in and out with DOTween. A state machine of None, Appear, Using and DisAppear decides how
 * Play and close requests act, and Update ticks it every frame. A close goes through the current
 * state and ends in Close, which starts the slide-out and runs the caller's callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PaoPaoTalk : MonoBehaviour, IStateObj
{
    public Transform AnimRoot;
    public GameObject Root;
    public Text TxtContent;
    public Image ImgRole;
    /// <summary>
    /// Off-screen position of AnimRoot; Init places the root there so the first appearance slides
    /// in.
    /// </summary>
    private Vector3 disappearPos = new Vector3(-1080, -70);

    public List<DirBindings> DirArrows;

    private Action closeCallback;
    public Image Mask;
    public RectTransform ImgBac;
    public Animation Animation;

    private StateControl stateCtrl;


    private bool inited = false;

    public StateControl StateCtrl
    {
        get
        {
            return stateCtrl;
        }

    }

    /// <summary>
    /// Can be called repeatedly; only the first call builds the states and starts in None.
    /// </summary>
    void Init()
    {
        if (inited)
        {
            return;
        }
        stateCtrl = new StateControl();
        stateCtrl.Init(this);
        stateCtrl.AddState<PaoPaoTalkStateNone>(StateType.PaoPaoTalkStateNone);
        stateCtrl.AddState<PaoPaoTalkStateAppear>(StateType.PaoPaoTalkStateAppear);
        stateCtrl.AddState<PaoPaoTalkStateUsing>(StateType.PaoPaoTalkStateUsing);
        stateCtrl.AddState<PaoPaoTalkStateDisAppear>(StateType.PaoPaoTalkStateDisAppear);
        stateCtrl.ChangeState(StateType.PaoPaoTalkStateNone);
        inited = true;
        AnimRoot.transform.localPosition = disappearPos;
    }



    //roleAtlasName角色对应的图集
    //mask是否有遮罩
    public void Play(PaoPaoTalkParam paopaoTalkParam, string roleAtlasName, string imgRoleName, Action closeCallback, bool mask = true)
    {

        Init();
        this.closeCallback = closeCallback;
        gameObject.SetActive(true);
        TxtContent.text = paopaoTalkParam.content;
        // Rebuilding at once lets the background resize to the new text before the bubble
        // animates.
        LayoutRebuilder.ForceRebuildLayoutImmediate(ImgBac);
        if (!string.IsNullOrEmpty(roleAtlasName))
        {
            ImgRole.SetSprite(roleAtlasName, imgRoleName);
        }
        // x is forced to 0, so only the given y moves the bubble.
        paopaoTalkParam.pos.x = 0;
        (Root.transform as RectTransform).anchoredPosition = paopaoTalkParam.pos;
        transform.localScale = new Vector3(paopaoTalkParam.scale, paopaoTalkParam.scale, 1);
        Mask.gameObject.SetActive(mask);
        Mask.color = paopaoTalkParam.MaskTransparent ? new Color(0, 0, 0, 0) : new Color(0, 0, 0, 0.64705884f);
        // Mask clicks go through the current state, so they are dropped during the first half
        // second of the appear.
        CommonFunction.SetButtonClick(Mask.gameObject, Invoke_Close);

        (stateCtrl.CurState as PaoPaoTalkState).OnPlay();

    }

    public void Update()
    {
        stateCtrl.OnUpdate(Time.deltaTime);
    }


    void Invoke_Close(object obj)
    {
        Init();
        (stateCtrl.CurState as PaoPaoTalkState).Invoke_Close();

    }

    public void Close()
    {
        Init();
        Mask.gameObject.SetActive(false);
        DisappearAnim();
        if (closeCallback != null)
        {
            closeCallback();
        }
    }


    public void AppearAnim()
    {
        // Killing running tweens first keeps an appear and a disappear from moving the root at the
        // same time.
        AnimRoot.DOKill();
        AnimRoot.DOLocalMove(Vector3.zero, 0.8f).SetEase(Ease.InOutBack);
    }


    public void DisappearAnim()
    {
        AnimRoot.DOKill();
        AnimRoot.DOLocalMove(disappearPos, 0.8f).SetEase(Ease.InOutBack);
    }

}
