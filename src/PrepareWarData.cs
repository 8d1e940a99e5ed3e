using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家出战牌组数据
/// </summary>
public class PrepareWarData : BasePrefData<PrepareWarData>
{
    public List<PrepareCard> PrepareCards = new List<PrepareCard>();

    /// <summary>
    /// 添加出战牌数据
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    public bool AddData(int cardId)
    {
        // Fills the lowest free slot index below MaxGoToWarCount, so gaps left by removals are
        // reused first.
        for (int index = 0; index < GameControl.Instance.MaxGoToWarCount; index++)
        {
            PrepareCard tempItem = PrepareCards.Find((PrepareCard o) =>
            {
                return o.Index == index;
            });
            if (tempItem == null)
            {
                tempItem = new PrepareCard();
                tempItem.Index = index;
                tempItem.CardId = cardId;
                PrepareCards.Add(tempItem);
                Messenger<int>.Broadcast("ON_ADD_CARD_GO_TO_WAR", tempItem.Index);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 设置指定位置出战牌Id
    /// </summary>
    /// <param name="index"></param>
    /// <param name="cardId"></param>
    public void SetDataAndSave(int index, int cardId)
    {
        PrepareCard currItem = PrepareCards.Find((PrepareCard o) =>
        {
            return o.Index == index;
        });
        // With no card at that index the card goes to the lowest free slot, which may not be the
        // requested index.
        if (currItem == null)
        {
            AddDataAndSave(cardId);
        }
        else
        {
            currItem.CardId = cardId;
            Save();
        }
    }

    /// <summary>
    /// 添加出战牌数据
    /// </summary>
    /// <param name="cardId"></param>
    public void AddDataAndSave(int cardId)
    {
        if (AddData(cardId))
            Save();
    }

    /// <summary>
    /// 移除出战牌数据
    /// </summary>
    /// <param name="cardId"></param>
    public void RemoveDataAndSave(int cardId)
    {
        // Only the first slot holding this card is removed, and it is saved before the listeners
        // are told.
        for (int index = 0; index < PrepareCards.Count; index++)
        {
            if (PrepareCards[index].CardId == cardId)
            {
                int goWarIndex = PrepareCards[index].Index;
                PrepareCards.RemoveAt(index);
                Save();
                Messenger<int, int>.Broadcast("ON_REMOVE_CARD_GO_TO_WAR", cardId, goWarIndex);
                break;
            }
        }
    }
}


[Serializable]
public class PrepareCard
{
    public int Index;
    public int CardId;
}
