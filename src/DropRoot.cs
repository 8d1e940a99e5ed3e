using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Pool of DropItems; a burst adds three sprites, and only the first one carries the callback.
/// </summary>
public class DropRoot : MonoBehaviour
{
    public DropItem ItemPrefab;

    Camera mainCamera;
    List<DropItem> _list;
    Transform _transform;

    void Awake()
    {
        mainCamera = Camera.main;
        _transform = transform;
        _list = new List<DropItem>();
        // The prefab stays inactive as a template; only its clones are used.
        ItemPrefab.gameObject.SetActive(false);
    }
    /// <summary>
    /// count is not used; there are always three sprites.
    /// </summary>
    public void AddGold(Vector3 pos, Vector3 endPos, int count, System.Action cb)
    {
        // Only this sprite gets cb, so cb fires once per burst, when this sprite lands.
        GetItem().Init(RewardType.Gold, pos, new Vector3(0, 64, 0), new Vector3(0, 50, 0), endPos, cb);
        GetItem().Init(RewardType.Gold, pos, new Vector3(-10, -32, 0), new Vector3(-40, -30, 0), endPos, null);
        GetItem().Init(RewardType.Gold, pos, new Vector3(10, -64, 0), new Vector3(40, -30, 0), endPos, null);
    }

    public void AddDiamond(Vector3 pos, Vector3 endPos, int count, System.Action cb)
    {
        GetItem().Init(RewardType.Diamond, pos, new Vector3(0, 64, 0), new Vector3(0, 50, 0), endPos, cb);
        GetItem().Init(RewardType.Diamond, pos, new Vector3(-10, -32, 0), new Vector3(-40, -30, 0), endPos, null);
        GetItem().Init(RewardType.Diamond, pos, new Vector3(10, -64, 0), new Vector3(40, -30, 0), endPos, null);
    }

    public DropItem GetItem()
    {
        DropItem dropItem = null;
        for (int i = 0; i < _list.Count; i++)
        {
            // Destroyed entries are skipped but stay in the list.
            if (_list[i] != null && !_list[i].Active)
            {
                dropItem = _list[i];
                break;
            }
        }

        if (dropItem == null)
        {
            // The list only grows; items go back to the pool by turning inactive when they finish.
            dropItem = Instantiate(ItemPrefab, _transform, false);
            _list.Add(dropItem);
        }

        return dropItem;
    }
}
