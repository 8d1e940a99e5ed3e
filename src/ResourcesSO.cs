using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared materials and the atlas table, loaded from Resources at ResPath.
/// </summary>
public class ResourcesSO : ScriptableObject
{
    public static string ResPath = "SOData/ResourcesSO";

    public Material allyMaterial;
    public Material allyMaterial_Fade;
    public Material rageMaterial;
    public Material enemyMaterial;
    public Material enemyMaterial_Fade;
    public Material iceMaterial;
    public Material enemyIceMaterial;
    public Material allyMaterial_Gold;
    public Material allyMaterial_Silver;
    public Material enemyMaterial_Gold;
    public Material enemyMaterial_Silver;
    public Material allyMaterial_Gold_Outline;
    public Material allyMaterial_Silver_Outline;
    public Material enemyMaterial_Gold_Outline;
    public Material enemyMaterial_Silver_Outline;
    public Material enemyRageMaterial;
    
    /// <summary>
    /// This dictionary is not used by MgrSprite; sprite lookups read altasData.
    /// </summary>
    public Dictionary<string, List<string>> altasDic = new Dictionary<string, List<string>>();
    /// <summary>
    /// Searched in order, so a sprite listed in two atlases resolves to the first one.
    /// </summary>
    public List<ResAltasData> altasData = new List<ResAltasData>();

    public Material[] EnemyHitMaterials;
    public Material[] TeammateHitMaterials;


}
