using UnityEngine;

public static class MeshAnimatorManager
{
    private static UnityEngine.AnimatorUpdateMode _mode;

    /// <summary>
    /// Enemy and ThirdSide share one set; an unlisted side or effect returns null.
    /// </summary>
    public static UnityEngine.Material GetMaterial(string name, UnitType type, MaterialType materialType)
    {
        Material material = null;
        switch (type)
        {
            case UnitType.Player:
                switch (materialType)
                {
                    case MaterialType.Normal:
                        material = SingletonManager.Ins.resSO.allyMaterial;
                        break;
                    case MaterialType.Fade:
                        material = SingletonManager.Ins.resSO.allyMaterial_Fade;
                        break;
                    case MaterialType.Gold:
                        material = SingletonManager.Ins.resSO.allyMaterial_Gold;
                        break;

                    // Allies use the shared rage and ice materials, while enemies have their own.
                    case MaterialType.Rage:
                        material = SingletonManager.Ins.resSO.rageMaterial;
                        break;

                    case MaterialType.Silvery:
                        material = SingletonManager.Ins.resSO.allyMaterial_Silver;
                        break;
                    //冰冻材质
                    case MaterialType.Ice:
                        material = SingletonManager.Ins.resSO.iceMaterial;
                        break;
                    case MaterialType.Gold_Outline:
                        material = SingletonManager.Ins.resSO.allyMaterial_Gold_Outline;
                        break;
                    case MaterialType.Silvery_Outline:
                        material = SingletonManager.Ins.resSO.allyMaterial_Silver_Outline;
                        break;
                }
                break;
            case UnitType.Enemy:
            // Falls through to share the enemy materials.
            case UnitType.ThirdSide:
                switch (materialType)
                {
                    case MaterialType.Normal:
                        material = SingletonManager.Ins.resSO.enemyMaterial;
                        break;
                    case MaterialType.Fade:
                        material = SingletonManager.Ins.resSO.enemyMaterial_Fade;
                        break;

                    case MaterialType.Rage:
                        material = SingletonManager.Ins.resSO.enemyRageMaterial;
                        break;

                    case MaterialType.Gold:
                        material = SingletonManager.Ins.resSO.enemyMaterial_Gold;
                        break;
                    case MaterialType.Silvery:
                        material = SingletonManager.Ins.resSO.enemyMaterial_Silver;
                        break;
                    //冰冻材质
                    case MaterialType.Ice:
                        material = SingletonManager.Ins.resSO.enemyIceMaterial;
                        break;
                    case MaterialType.Gold_Outline:
                        material = SingletonManager.Ins.resSO.enemyMaterial_Gold_Outline;
                        break;
                    case MaterialType.Silvery_Outline:
                        material = SingletonManager.Ins.resSO.enemyMaterial_Silver_Outline;
                        break;
                }
                break;
        }

        return material;
    }
}
