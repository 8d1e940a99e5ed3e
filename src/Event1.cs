/*
 * Map event window offering up to three choices, built from the EventItem1–3 strings of the event
 * data. Init parses each non-empty item into an EventAction, sets its button label and shows its
 * button, and hides buttons whose item is empty. A click passes its index to BtnOnClick; when the
 * first action type is Weapon or Armor, the choice runs from the callback given to
 * AdsManager.ShowRewardVideo. Either way, the matching BtnNClick opens ResultPanel with the title
 * and description and then closes this window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Event1 : EventBase
{
    public GameObject Btn1;
    public Image Btn1Img;
    public TextMeshProUGUI Btn1Txt;
    public GameObject Btn2;
    public Image Btn2Img;
    public TextMeshProUGUI Btn2Txt;
    public GameObject Btn3;
    public Image Btn3Img;
    public TextMeshProUGUI Btn3Txt;
    public GameObject BtnClose;


    [Space]
    public Event1Result ResultPanel;

    protected MapEventData _dt;
    /// <summary>
    /// One slot per button, index 0 to 2; a slot stays null when its EventItem string is empty.
    /// </summary>
    protected MapEventData.EventAction[] _event;

    private void Awake()
    {
        CommonFunction.SetButtonClick(BtnClose, delegate { Close(); });
        // The index registered here reaches BtnOnClick as obj, so button order must match the
        // _event slots.
        ClickEventListener.Get(this.Btn1).RegistOnClick(BtnOnClick, 0);
        ClickEventListener.Get(this.Btn2).RegistOnClick(BtnOnClick, 1);
        ClickEventListener.Get(this.Btn3).RegistOnClick(BtnOnClick, 2);
    }

    public override void Init(MapEventPanel wndEvent, MapEventData dt)
    {
        base.Init(wndEvent, dt);
        _dt = dt;

        // A new array on every Init keeps a previous event's actions out of the slots this event
        // leaves empty.
        _event = new MapEventData.EventAction[3];
        if (!string.IsNullOrEmpty(dt.EventItem1))
        {
            _event[0] = new MapEventData.EventAction(_dt.EventItem1);
            Btn1Txt.text = dt.GetChoice1(_event[0].ChoiceFormat);
            SetBtnImg(Btn1Img, Btn1Txt, _event[0]);
            CommonFunction.SetObjActive(Btn1, true);
        }
        else
        {
            CommonFunction.SetObjActive(Btn1, false);
        }

        if (!string.IsNullOrEmpty(dt.EventItem2))
        {
            _event[1] = new MapEventData.EventAction(_dt.EventItem2);
            Btn2Txt.text = dt.GetChoice2(_event[1].ChoiceFormat);
            SetBtnImg(Btn2Img, Btn2Txt, _event[1]);
            CommonFunction.SetObjActive(Btn2, true);
        }
        else
        {
            CommonFunction.SetObjActive(Btn2, false);
        }

        if (!string.IsNullOrEmpty(dt.EventItem3))
        {
            _event[2] = new MapEventData.EventAction(_dt.EventItem3);
            Btn3Txt.text = dt.GetChoice3(_event[2].ChoiceFormat);
            SetBtnImg(Btn3Img, Btn3Txt, _event[2]);
            CommonFunction.SetObjActive(Btn3, true);
        }
        else
        {
            CommonFunction.SetObjActive(Btn3, false);
        }

        BtnClose.SetActive(false);
    }

    private void SetBtnImg(Image _img, TextMeshProUGUI _txt, MapEventData.EventAction _event)
    {
    }

    private void Btn1Click(GameObject go)
    {
        // The title is copied from the inherited TitleTxt, and the description is formatted with
        // the action's DescFormat.
        ResultPanel.OnOpen(_event[0], TitleTxt.text, _dt.GetChoice1Desc(_event[0].DescFormat));
        // ResultPanel is opened before this window closes.
        this.Close();
    }

    private void Btn2Click(GameObject go)
    {
        ResultPanel.OnOpen(_event[1], TitleTxt.text, _dt.GetChoice2Desc(_event[1].DescFormat));
        this.Close();
    }

    private void Btn3Click(GameObject go)
    {
        ResultPanel.OnOpen(_event[2], TitleTxt.text, _dt.GetChoice3Desc(_event[2].DescFormat));
        this.Close();
    }

    private void BtnOnClick(object obj)
    {
        // Unboxes the int registered in Awake.
        int value = (int)obj;
        // Only the first action type decides whether an ad is required.
        var type = _event[value].Action[0];
        if (type == MapEventData.ActionType.Weapon || type == MapEventData.ActionType.Armor)
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_GameEvent, new Callback(() =>
            {
                if (value == 0)
                {
                    Btn1Click(null);
                }
                else if (value == 1)
                {
                    Btn2Click(null);
                }
                else
                {
                    Btn3Click(null);
                }
            }));
        }
        else
        {
            if (value == 0)
            {
                Btn1Click(null);
            }
            else if (value == 1)
            {
                Btn2Click(null);
            }
            else
            {
                Btn3Click(null);
            }
        }
    }
}
