using UnityEngine;

public class MaskWndClick : MonoBehaviour
{
    public bool PhoneEscape = true;

    void Start()
    {
        CommonFunction.SetButtonClick(gameObject, CloseByClick);
    }

    void CloseByClick(System.Object obj)
    {
        // Closes the nearest parent window; outside a window the click does nothing.
        BaseMono baseMono = CommonFunction.FindComponentParent<BaseMono>(transform);
        if (baseMono != null)
        {
            baseMono.BaseWnd.OnClose();
        }
    }

    void Update()
    {
        // Escape also maps to the Android back button, so the window closes on back.
        if (PhoneEscape && Input.GetKeyDown(KeyCode.Escape))
        {
            CloseByClick(null);
        }
    }
}
