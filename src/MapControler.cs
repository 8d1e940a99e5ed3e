using DG.Tweening;
using UnityEngine;

public class MapControler : MonoBehaviour
{
    public SpriteRenderer[] MapTexture;

    public Color colorNight;

    public float duration = 0.5f;

    public static MapControler Ins {get; private set;}

    void Awake()
    {
        Ins = this;
    }
    public void Transition(bool night)
    {
        foreach (var item in MapTexture)
        {
            // Tweens toward colorNight for night and back to untinted white for day, over duration
            // seconds.
            item.DOColor(night ? colorNight: Color.white,duration); 
        }
    }
}
