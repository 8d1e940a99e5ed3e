using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row (day) of stage buttons; it reuses button objects from a pool.
/// </summary>
public class StageFloor : MonoBehaviour
{
	protected List<StageConfigData> datas;

	protected WndStage manager;

	private List<StageBtn> items = new List<StageBtn>();

	private GameobjectPool poolClass;

	public int Day;

	public List<StageConfigData> Datas => datas;

	public WndStage Manager => manager;

	public List<StageBtn> Items => items;

	public void SetData(List<StageConfigData> datas, WndStage manager)
	{
		this.datas = datas;
		if (datas.Count > 0)
		{
			Day = datas[0].Day;
		}
		this.manager = manager;
		if (poolClass == null)
		{
			poolClass = new GameobjectPool(this.manager.StageBtnPref.gameObject);
		}
		InitStageBtns();
	}

	public void UpdateUI()
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].UpdateUI();
		}
	}

	public void InitStageBtns()
	{
		// Old buttons go back to the pool before the row is rebuilt.
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i] != null)
			{
				poolClass.AddPool(items[i].gameObject);
			}
		}
		items.Clear();
		for (int j = 0; j < datas.Count; j++)
		{
			StageBtn component = poolClass.GetObject().GetComponent<StageBtn>();
			component.SetData(datas[j], this);
			component.transform.SetParent(transform);
			float posXByIndex = GetPosXByIndex(datas[j].IndexX);
			// Random vertical jitter of up to ±100 so the row does not look like a grid.
			component.transform.localPosition = new Vector3(posXByIndex, Random.Range(-100f, 100f), 0f);
			component.transform.localScale = new Vector3(1f, 1f, 1f);
			if (datas[j].ChapterId == 1 && datas[j].Day == 1)
			{
				GuideFlag.AddGuideFlag(component.GetBtnObj(), 102, j);
			}
			items.Add(component);
		}
	}

	public StageBtn FindItemById(int id)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].StageConfigData.Id == id)
			{
				return items[i];
			}
		}
		return null;
	}

	public List<float> GetPosX(int count)
	{
		float num = 190f;
		List<float> list = new List<float>();
		if (count % 2 == 0)
		{
			// Spacing is 190. An even count starts at -(95 + (count/3)*190); for 4 that gives
			// -285, -95, 95, 285.
			float num2 = 0f - (num / 2f + (float)(count / 3) * num);
			for (int i = 0; i < count; i++)
			{
				list.Add(num2 + num * (float)i);
			}
		}
		else
		{
			// An odd count is centred on zero; for 5 that gives -380 up to 380.
			float num3 = 0f - (float)(count / 2) * num;
			for (int j = 0; j < count; j++)
			{
				list.Add(num3 + num * (float)j);
			}
		}
		for (int k = 0; k < list.Count; k++)
		{
			if (k <= 0)
			{
				list[k] += Random.Range(-15, 15);
			}
			else
			{
				// Each slot after the first is placed from the previous jittered slot, so jitter
				// (an integer in -15..14) adds up along the row.
				list[k] = list[k - 1] + num + (float)Random.Range(-15, 15);
			}
		}
		return list;
	}

	public float GetPosXByIndex(int index)
	{
		// Always uses a 5-slot layout, so index must be 0..4; the positions are recomputed with
		// new jitter on every call.
		return GetPosX(5)[index];
	}
}
