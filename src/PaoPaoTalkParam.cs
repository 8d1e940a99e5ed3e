using System.Globalization;
using UnityEngine;

public class PaoPaoTalkParam
{
    public Vector2 pos;
    public float scale;
    public string content;
    public bool MaskTransparent;
    public PaoPaoTalkParam(string paramss)
    {
        // Format is "x_y|scale|languageId" with an optional fourth "true" or "false" for a
        // transparent mask.
        string[] arr = paramss.Split('|');
        string[] posStr = arr[0].Split('_');
        pos.x = float.Parse(posStr[0], CultureInfo.InvariantCulture);
        pos.y = float.Parse(posStr[1], CultureInfo.InvariantCulture);
        scale = float.Parse(arr[1], CultureInfo.InvariantCulture);
        content = BaseRefDataSingleton<RefLanguageList,LanguageData>.Instance.Get(int.Parse(arr[2]));
        MaskTransparent = false;
        if(arr.Length>3)
        {
            MaskTransparent = bool.Parse(arr[3]);
        }
    }
}
