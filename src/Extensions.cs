using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Extension helpers for components, transforms and UI. Most return early on a null target so
/// callers can chain or skip null checks.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// Returns the same component so calls can be chained, e.g.
    /// img.SetLocalPosition(p).SetLocalScale(s).
    /// </summary>
    public static T SetLocalPosition<T>(this T selfBehaviour, Vector3 position) where T : Component
    {
        selfBehaviour.transform.localPosition = position;
        return selfBehaviour;
    }
    public static T SetLocalScale<T>(this T selfBehaviour, Vector3 scale) where T : Component
    {
        selfBehaviour.transform.localScale = scale;
        return selfBehaviour;
    }
    public static T SetLocalEulerAngles<T>(this T selfBehaviour, Vector3 angles) where T : Component
    {
        selfBehaviour.transform.localEulerAngles = angles;
        return selfBehaviour;
    }
    public static T SetLocalRotation<T>(this T selfBehaviour, Quaternion rotation) where T : Component
    {
        selfBehaviour.transform.localRotation = rotation;
        return selfBehaviour;
    }
    /// <summary>
    /// worldPositionStays defaults to true, keeping the world position; pass false to keep the
    /// local values under the new parent.
    /// </summary>
    public static T SetParent<T>(this T selfBehaviour, Transform p, bool worldPositionStays = true) where T : Component
    {
        selfBehaviour.transform.SetParent(p, worldPositionStays);
        return selfBehaviour;
    }
    /// <summary>
    /// A destroyed component compares equal to null in Unity, so this also skips components that
    /// are already destroyed.
    /// </summary>
    public static void SetClickEvent<T>(this T selfBehaviour, System.Action<object> _event, object _param = null) where T : Component
    {
        if(selfBehaviour == null)
        {
            return;
        }
        SetClickEvent(selfBehaviour.gameObject, _event, _param);
    }
    public static void SetClickEvent<T>(this T selfBehaviour, System.Action _event) where T : Component
    {
        if(selfBehaviour == null)
        {
            return;
        }
        SetClickEvent(selfBehaviour.gameObject, _event);
    }
    public static void SetVisible(this Transform transform, bool _active)
    {
        if(transform != null)
        {
            transform.gameObject.SetActive(_active);
        }
    }
    public static void ForceRebuildLayout(this Transform transform)
    {
        // The cast yields null when the transform is not a RectTransform.
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
    }
    /// <summary>
    /// An empty name clears the sprite. The Image is enabled only when a sprite ends up set, so a
    /// missing atlas or name hides it rather than drawing a blank quad.
    /// </summary>
    public static void SetSprite(this UnityEngine.UI.Image component, string _pack, string _name)
    {
        if(component == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(_name))
        {
            component.sprite = null;
        }
        else
        {
            component.sprite = SpriteLoader.Load(_pack, _name);
        }
        component.enabled = (component.sprite != null);
    }
    public static void SetTxt(this UnityEngine.UI.Text component, string _str, params object[] _args)
    {
        if(component == null)
        {
            return;
        }
        // string.Format throws on a null format string or on placeholders with no matching
        // argument.
        component.text = string.Format(_str, _args);
    }
    public static void SetTxt(this TextMeshProUGUI component, string _str, params object[] _args)
    {
        if(component == null)
        {
            return;
        }
        component.text = string.Format(_str, _args);
    }
    public static void SetClickEvent(this GameObject go, System.Action<object> _event, object _param = null)
    {
        if(go == null)
        {
            return;
        }
        ClickEventListener.Get(go).RegistOnClick(_event, _param);
    }
    public static void SetClickEvent(this GameObject go, System.Action _event)
    {
        if(go == null)
        {
            return;
        }
        ClickEventListener.Get(go).RegistOnClick(_event);
    }
    public static void SetVisible(this GameObject go, bool _active = true)
    {
        if(go != null)
        {
            go.SetActive(_active);
        }
    }
    public static void SetVisible(this MonoBehaviour behaviour, bool _active = true)
    {
        if(behaviour != null)
        {
            SetVisible(behaviour.gameObject, _active);
        }
    }
    public static void SetEnable(this Behaviour behaviour, bool value)
    {
        if(behaviour != null)
        {
            behaviour.enabled = value;
        }
    }
    public static void SetColor(this MaskableGraphic graphic, Color color)
    {
        if(graphic != null)
        {
            graphic.color = color;
        }
    }
    /// <summary>
    /// Expects hex as RRGGBB or RRGGBBAA with no leading '#'; alpha defaults to 255. For example
    /// "FF000080" gives red at about 50% alpha. Shorter strings throw.
    /// </summary>
    public static void SetColor(this MaskableGraphic graphic, string hex)
    {
        if (graphic != null)
        {
            byte a = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte c = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            byte d = hex.Length > 6 ? byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber) : (byte)255;
            graphic.color = new Color(a / 255.0f, b / 255.0f, c / 255.0f, d / 255.0f);
        }
    }
    /// <summary>
    /// On non-pad screens, scales the size by the ratio of screen aspect to 9:16 (0.5625). For a
    /// 1080x2340 screen that is 0.5625*2340/1080, about 1.22. Each call multiplies again, so
    /// calling it twice compounds the change.
    /// </summary>
    public static void AdaptOrthographicSize(this Camera camera)
    {
        float size = camera.orthographicSize;
        if (UIAdapt.isPad() == false)
        {
            size *= 0.5625f / Screen.width * Screen.height;
        }
        camera.orthographicSize = size;
    }

    /// <summary>
    /// Returns the existing component or adds one, so repeated calls never add duplicates.
    /// </summary>
    public static T FindComponent<T>(this GameObject target) where T : Behaviour
    {
        if (target == null)
            return null;
        T comp = target.GetComponent<T>();
        if (comp == null)
            comp = target.AddComponent<T>();
        return comp;
    }
    public static T FindComponent<T>(this Component target) where T: Behaviour
    {
        if (target == null)
            return null;
        T comp = target.GetComponent<T>();
        if (comp == null)
            comp = target.gameObject.AddComponent<T>();
        return comp;
    }
}
