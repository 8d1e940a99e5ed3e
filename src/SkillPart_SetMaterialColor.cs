using UnityEngine;
using System;

/// <summary>
/// Tints the skill effect once it exists, optionally restarting its particles in a loop.
/// </summary>
public class SkillPart_SetMaterialColor : SkillPartBase
{

    bool setOver = false;
    MeshRenderer mainMaterial;
    float delayTime;
    public Color originalColor;
    public bool activeParticle;
    public string ColorName = "";
    public SkillPart_SetMaterialColor(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Color _originalcolor) : base(_belongGroup, condition)
    {
        originalColor = _originalcolor;
    }
    public override void Start() { }
    public override void Action()
    {
        // Waits each frame until the effect exists, then applies the color only once.
        if(tv.FxGo!=null && !setOver)
        {
            setOver = true;
            mainMaterial = tv.FxGo.GetComponentInChildren<MeshRenderer>();
            // An empty ColorName sets the material's main color; otherwise the named shader
            // property.
            if (ColorName.Length > 0)
            {
                // Using .material gives this renderer its own material instance, so other effects
                // keep their color.
                mainMaterial.material.SetColor(ColorName, originalColor);
            }
            else
            {
                mainMaterial.material.color = originalColor;
            }
            if (activeParticle)
            {
                var particles = tv.FxGo.GetComponentsInChildren<ParticleSystem>();
                for (int i=0;i< particles.Length;i++)
                {
                    particles[i].loop = true;
                    particles[i].Play();
                }
            }
           
            
           
            
        }
    }
    public override void End() { base.End();
       
    }
}
