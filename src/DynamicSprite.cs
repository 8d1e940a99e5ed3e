/*
 * Replaces the Image's sprite on Awake with the atlas sprite of the same name.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// 动态图集
/// </summary>
[RequireComponent(typeof(Image))]
public class DynamicSprite : MonoBehaviour
{
    public Image image;
    public SpriteAtlas atlas;

    void Awake()
    {
        image.sprite = atlas.GetSprite(image.sprite.name);
    }

    void Start()
    {

    }
}
