using UnityEngine;
using System.Collections.Generic;
using UnityEngine.U2D;

/// <summary>
/// Sprite lookup that finds a sprite's atlas through ResourcesSO and caches each sprite after its
/// first load.
/// </summary>
public class MgrSprite : BaseSingleton<MgrSprite>
{
    private ResourcesSO resSO;
    /// <summary>
    /// Empties the sprite cache so later lookups reload from their atlases.
    /// </summary>
    public void InitLogout()
    {
        list.Clear();
    }

    private Dictionary<string, Sprite> list = new Dictionary<string, Sprite>();
    /// <summary>
    /// Returns null for a null or empty name, a name missing from the atlas data, a missing atlas,
    /// or a sprite missing from its atlas.
    /// </summary>
    public Sprite GetSprite(string spriteName)
    {
        if (spriteName == null || spriteName.Equals(""))
        {
            Debug.LogError("图片名不能为空！");
            return null;
        }

        if (list.ContainsKey(spriteName))
        {
            return list[spriteName];
        }
        else
        {
            string altasName = GetAltasName(spriteName);
            if (altasName.Length > 0)
            {
                SpriteAtlas newAltas = Resources.Load<SpriteAtlas>("Atlas/" + altasName);
                if (newAltas != null)
                {
                    Sprite tempSpr = newAltas.GetSprite(spriteName);
                    if (tempSpr == null)
                    {
                        Debug.LogError("Sprite:" + spriteName + " 没有在" + newAltas.name + "图集内！");
                        return null;
                    }
                    // Only successful lookups are cached, so a failing name logs its error again
                    // on every call.
                    list.Add(spriteName, tempSpr);
                    return tempSpr;

                }
                else
                {
                    Debug.LogError("图集：" + altasName + "不存在！");
                    return null;
                }

            }
            else
            {
                return null;
            }




        }
    }

    /// <summary>
    /// Returns the first atlas whose sprite list contains the name, or an empty string so GetSprite
    /// returns null.
    /// </summary>
    private string GetAltasName(string spriteName)
    {
        // ResourcesSO is loaded lazily on first use and kept for later lookups.
        if(resSO == null)
        {
            resSO = (Resources.Load(ResourcesSO.ResPath)) as ResourcesSO;
        }
        
        foreach (var item in resSO.altasData)
        {
            if (item.spritesList.Contains(spriteName))
            {
                return item.altasName;
            }
        }
        Debug.LogError("图片" + spriteName + "不存在so文件图集信息中，请检查");
        return "";
    }
}
