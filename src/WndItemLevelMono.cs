using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Plain view fields for a level entry, with no behaviour of its own.
/// </summary>
public class WndItemLevelMono : MonoBehaviour
{
    public int Id { get; set; }
    public GameObject go;
    public TextMeshProUGUI txtChapter;
    public TextMeshProUGUI txtLevel;
    public Image imgBoss;
    public Image imgLine;
}
