using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A unit card button holding its monster data, star count, selection and upgrade markers.
/// </summary>
public class UnitButton_Item : MonoBehaviour
{
    public int CardID;
    public Image icon;
    public Text castCoinTxt;
    public Text castTimesTxt;
    public GameObject toggle;
    public GameObject upgradetoggle;
    public List<GameObject> starsToggleList = new List<GameObject>();

    public MonsterData monsData { get; private set; }

    public int starNum { get; private set; }

    public int quality { get; private set; }

    public void Init(MonsterData data)
    {
        monsData = data;

        // The upgrade marker always starts hidden for new data.
        SetUpgrade(false);
    }

    public void SetSelectState(bool isSelect)
    {
        toggle.SetActive(isSelect);
    }

    public void SetStar(int star)
    {
        starNum = star;

        // Shows the first star objects up to the count; a count of 3 shows indices 0, 1 and 2.
        for (int i = 0; i < starsToggleList.Count; i++)
        {
            starsToggleList[i].gameObject.SetActive(starNum > i);
        }
    }

    public void SetUpgrade(bool act)
    {
        upgradetoggle.SetActive(act);
    }
}
