using UnityEngine;
using UnityEngine.UI;
public class UIMaterialMono : MonoBehaviour
{
    public Graphic[] objs;
    public Color[] curColor;
    private float lerpSpeed;
    private Color tarColor;
    private int colorId;
    private Material[] materialCopies;
    bool inited ;

    void Awake()
    {
        Init();
    }
    void Init()
    {
        // Runs once, because Awake and every setter call it.
        if(inited)
        {
            return;
        }
        inited = true;
        objs = GetComponentsInChildren<Graphic>();
        curColor = new Color[objs.Length];
        materialCopies = new Material[objs.Length];
        for (int i = 0; i < objs.Length; i++)
        {
            Material material = objs[i].material;
            // Each Graphic gets its own material copy, so changing colours here does not touch the
            // shared material.
            material = GameObject.Instantiate(material);
            materialCopies[i] = material;
            objs[i].material = material;
        }
    }
    void OnDestroy()
    {
        if (materialCopies == null)
        {
            return;
        }
        for (int i = 0; i < materialCopies.Length; i++)
        {
            if (materialCopies[i] != null)
            {
                Destroy(materialCopies[i]);
            }
        }
    }
    public void SetMaterialColor(string name, Color tarColor, float lerpSpeed)
    {
        Init();
        int id = Shader.PropertyToID(name);
        // A speed of 0 sets the colour at once. Because lerpSpeed is stored as 0, Update also
        // stops blending. Otherwise the blend starts from each material's current colour.
        for (int i = 0; i < objs.Length; i++)
        {
            if (lerpSpeed == 0)
            {
                objs[i].material.SetColor(id, tarColor);
            }
            curColor[i] = objs[i].material.GetColor(id);
        }
        this.colorId = id;
        this.tarColor = tarColor;
        this.lerpSpeed = lerpSpeed;
        
    }
    public void SetMaterialInt(string name, int value)
    {
        Init();
        int id = Shader.PropertyToID(name);
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].material.SetInt(id, value);
        }
    }
    public void Update()
    {
        if (lerpSpeed > 0)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                // The blend factor depends on frame time. At speed 10 and 60 fps, each frame
                // covers about a sixth of the gap left, so the colour nears the target without
                // reaching it exactly.
                curColor[i] = Color.Lerp(curColor[i], tarColor, lerpSpeed * Time.deltaTime);
                objs[i].material.SetColor(colorId, curColor[i]);
            }
        }

    }

    public void Templete_SmallCard1()
    {
        SetMaterialInt("_ColorBlendType", 1);
        SetMaterialColor("_ColorBlends", new Color(0.7f, 0.7f, 0.7f), 10);
    }
    public void Templete_SmallCard2()
    {
        SetMaterialColor("_ColorBlends", new Color(0,0,0), 10);
    }
}
