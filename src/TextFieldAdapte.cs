/*
 * Shrinks a legacy UI Text one point at a time until its preferred height fits the height measured
 * in Awake, restarting from the original size on every Refresh. Best fit is switched off so it
 * cannot compete with this loop. For example, size 30 steps down until the text fits or the size
 * reaches 5.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class TextFieldAdapte : MonoBehaviour
{
    Text _txt;
    int _preTxtSize;
    int _height;
    private void Awake()
    {
        _txt = GetComponent<Text>();
        if (_txt != null)
        {
            _preTxtSize = _txt.fontSize;
            _txt.resizeTextForBestFit = false;
            _height = Mathf.FloorToInt(_txt.GetPixelAdjustedRect().height);
        }
    }

    public void Refresh()
    {
        if (_txt == null)
        {
            return;
        }

        _txt.fontSize = _preTxtSize;
        while (_txt.preferredHeight > _height)
        {
            _txt.fontSize -= 1;
            if (_txt.fontSize <= 5)
            {
                break;
            }
        }
    }
}
