using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

//通用的卡片奖励数据
public class NewChestData
{
    public RewardType RewardType;
    public string Relation; //共有的卡片都是走EQUAL去显示
    public int Quality;
    public int Num;

    //处理多种卡片
    public static List<NewChestData> ParseSome(string param)
    {
        List<NewChestData> listData = new List<NewChestData>();
        var listSectors = param.Split('|');
        if (listSectors == null)
        {
            return null;
        }
        for (int i = 0; i < listSectors.Length; i++)
        {
            var cell = Parse(listSectors[i]);
            if (cell != null)
            {
                listData.Add(cell);
            }
        }
        return listData;
    }
    //处理单个数据
    public static NewChestData Parse(string param)
    {
        NewChestData data = new NewChestData();
        var listItem = param.Split('_');
        // Split always yields at least one element, so a short entry fails at the index access
        // instead.
        if (listItem.Length == 0)
        {
            return null;
        }
        var rewardType = (RewardType)int.Parse(listItem[0]);
        data.RewardType = rewardType;
        data.Relation = listItem[1];
        if (rewardType== RewardType.Card)
        {
            data.Quality= int.Parse(listItem[2]);
            data.Num = int.Parse(listItem[3]);
        }
        else
        {
            data.Num = int.Parse(listItem[2]);
        }
        return data;
    }
}
