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
        pos.x = posStr[0].ToFloat();
        pos.y = posStr[1].ToFloat();
        scale = arr[1].ToFloat();
        content = BaseRefDataSingleton<RefLanguageList,LanguageData>.Instance.Get(int.Parse(arr[2]));
        MaskTransparent = false;
        if(arr.Length>3)
        {
            MaskTransparent = bool.Parse(arr[3]);
        }
    }
}
