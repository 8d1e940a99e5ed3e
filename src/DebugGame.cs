using System.Text;
using UnityEngine;

public class DebugGame
{
    public static bool IsShowDebug = true;
    static StringBuilder str;

	/// <summary>
	/// 输出 Log
	/// </summary>
	/// <param name="message"></param>
	/// <param name="dc"></param>
    public static void Log(object message, DebugColor dc = DebugColor.Null)
    {
        // Log ignores IsShowDebug, unlike the other methods, so it always prints.
        switch (dc)
        {
            case DebugColor.Null:
                Debug.Log(message);
                break;
            case DebugColor.White:
            case DebugColor.Red:
            case DebugColor.Yellow:
            case DebugColor.Cyan:
            case DebugColor.Gray:
            case DebugColor.Blue:
            case DebugColor.Purple:
            case DebugColor.Custom_PurplePlus:
            case DebugColor.Green:
            case DebugColor.Orange:
                // Both branches produce the same output.
                if (Application.platform == RuntimePlatform.OSXEditor)
                    Debug.Log("<color=" + ColorCode(dc) + ">" + message + "</color>");
                else
                    Debug.Log("<color=" + ColorCode(dc) + ">" + message + "</color>");
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// 输出 LogWaring
	/// </summary>
	/// <param name="message"></param>
	/// <param name="dc"></param>
    public static void LogWarning(object message, DebugColor dc = DebugColor.Null)
    {
        if (DebugGame.IsShowDebug)
        {
            if (dc == DebugColor.Null)
            {
                UnityEngine.Debug.LogWarning(message);
            }
            else
            {
                UnityEngine.Debug.LogWarning("<color=" + ColorCode(dc) + ">" + message + "</color>");
            }
        }
    }

	/// <summary>
	/// 输出 LogError
	/// </summary>
	/// <param name="message"></param>
    public static void LogError(object message)
    {
        if (DebugGame.IsShowDebug)
        {
            Log(message, DebugColor.Red);
        }
    }

	/// <summary>
	/// 输出收到的后台数据
	/// </summary>
	/// <param name="_action"></param>
	/// <param name="_subAction"></param>
	/// <param name="datas"></param>
    public static void ShowReceiveLog(string _action, string _subAction, string datas)
    {
        if (DebugGame.IsShowDebug)
        {
            str = new StringBuilder();
            // The pieces are joined before formatting, so braces in action names can make
            // AppendFormat throw.
            str.AppendFormat("<color=yellow> Receive :" + _action + " _ " + _subAction + " </color>");
            str.Append(datas);
            UnityEngine.Debug.LogWarning(str.ToString());
        }
    }

	/// <summary>
	/// 输出发出的updatafull后台数据
	/// </summary>
	/// <param name="_action"></param>
	/// <param name="_subAction"></param>
	/// <param name="datas"></param>
    public static void ShowSendLog(string _action, string _subAction, string datas)
    {
        if (DebugGame.IsShowDebug)
        {
            str = new StringBuilder();
            str.AppendFormat("<color=red> Send : " + _action + " _ " + _subAction + " </color> ");
            str.Append(datas);
            UnityEngine.Debug.LogWarning(str.ToString());
        }
    }

    private static string ColorCode(DebugColor dc)
    {
        // Any other colour uses its enum name as a rich-text colour name; four members are mapped
        // to hex values instead.
        string colorString = dc.ToString();
        if (dc == DebugColor.Custom_PurplePlus)
            colorString = "#F04AE5FF";
        if (dc == DebugColor.Green)
            colorString = "#4EFB8FFF";
        if (dc == DebugColor.Blue)
            colorString = "#7ABDFFFF";
        if (dc == DebugColor.Orange)
            colorString = "#FF6B01FF";

        return colorString;
    }

	/// <summary>
	/// 画线
	/// </summary>
	/// <param name="startPoint"></param>
	/// <param name="endPoint"></param>
	/// <param name="color"></param>
	/// <param name="time"></param>
    public static void DrawLine(Vector3 startPoint, Vector3 endPoint, Color color, float time){
        if (DebugGame.IsShowDebug)
        {
            Debug.DrawLine(startPoint, endPoint, color, time);
        }
    }
}
