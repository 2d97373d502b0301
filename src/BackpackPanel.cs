/*
 * Builds sixty sample items with random type and quality on Awake and creates one cell per item ID
 * under the scroll view's content. It redraws those cells whenever the panel is enabled or a tab
 * toggle turns on. Each redraw hides every cell and the tips box. It then refills and shows only
 * the cells whose item matches the chosen type, and binds each click to open the tips for that
 * item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BackpackPanel : MonoBehaviour
{
	public List<ItemData> ListItemDatas;
	public Transform ItemTemp;
	public ScrollRect ItemScrollRect;
	public ItemTipsInfo ItemTips;
	public Dictionary<int,GameObject> DicItemsObj=new Dictionary<int, GameObject>();

	public void Awake()
	{
		ListItemDatas=new List<ItemData>();
		ItemTips.HideObj.SetActive(false);
		for (int i = 0; i < 60; i++)
		{
			ItemData tmp=new ItemData();
			tmp.ItemID=i;
			// Integer RandomRange excludes its upper bound, so type draws 1 to 5 and quality draws
			// 1 to 3.
			tmp.EType=(ItemType)UnityEngine.Random.RandomRange(1,6);
			tmp.ItemCount=i;
			tmp.ItemQua=UnityEngine.Random.RandomRange(1,4);
			if(i%2==0)
			{
				tmp.ItemIcon="hair_orange1";
			}
			else
			{
				tmp.ItemIcon="top_gray";
			}
			tmp.ItemDesc="这是一个描述信息:"+i.ToString();
			tmp.ItemName="物品的名称:"+i.ToString();
			ListItemDatas.Add(tmp);
			// Cells are keyed by ItemID. The IDs here run from 0 to 59, which are the keys
			// HideAllItems walks by index.
			if(!DicItemsObj.ContainsKey(tmp.ItemID))
			{
				GameObject itemTemp=CreateSpecificItem();
				DicItemsObj.Add(tmp.ItemID,itemTemp);
			}
		}
	}

	void OnEnable()
	{
		ShowBackpackItems(ItemType.All);
	}

	public void HideAllItems()
	{
		for (int i = 0; i < DicItemsObj.Count; i++)
		{
			DicItemsObj[i].SetActive(false);
		}
		ItemTips.HideObj.SetActive(false);
	}

	public GameObject CreateSpecificItem()
	{
		var tmp = GameObject.Instantiate(ItemTemp.gameObject,ItemScrollRect.content);
		return tmp;
	}

	public void ShowBackpackItems(ItemType itemType=ItemType.Unknow)
	{
		HideAllItems();
		for (int i = 0; i < ListItemDatas.Count; i++)
		{
			// ItemType.All lets every item through. Any other type keeps only exact matches.
			if(ListItemDatas[i].EType!=itemType&&itemType!=ItemType.All) continue;
                GameObject itemTemp = null;
                if (DicItemsObj.ContainsKey(ListItemDatas[i].ItemID))
                {
                    itemTemp = DicItemsObj[ListItemDatas[i].ItemID];
                }
                else
                {
                    itemTemp = CreateSpecificItem();
                }

			BackpackItemInfo backpackItemInfo=itemTemp.GetComponent<BackpackItemInfo>();

			// A cell without a BackpackItemInfo ends the whole pass, so the remaining items stay
			// hidden.
			if(backpackItemInfo==null) {
				return;
			}
			Button btn=itemTemp.GetComponent<Button>();
			// The item is copied into a local so the click handler keeps this item rather than the
			// shared loop index.
			var itemData=ListItemDatas[i];
			// A reused cell drops the handler of its last showing, so a click shows its tips once.
			btn.onClick.RemoveAllListeners();
			btn.onClick.AddListener(delegate{
				ItemTips.HideObj.SetActive(true);
				ItemTips.SetTipsInfo(itemData);
			});

			backpackItemInfo.SetItemData(ListItemDatas[i]);
			itemTemp.SetActive(true);

		}

	}
	public void AllItemTabClicked(Toggle t)
	{
		// In a toggle group, both the toggle turning off and the one turning on raise the event.
		// Only the one turning on redraws.
		if(!t.isOn) return;
		Debug.Log("AllItemTabClicked");
		ShowBackpackItems(ItemType.All);
	}

	public void ClothesTabClicked(Toggle t)
	{
		if(!t.isOn) return;
		Debug.Log("ClothesTabClicked");
		ShowBackpackItems(ItemType.Clothes);
	}

	public void WeaponTabClicked(Toggle t)
	{
		if(!t.isOn) return;
		Debug.Log("WeaponTabClicked");
		ShowBackpackItems(ItemType.Equip);
	}

	public void SkillTabClicked(Toggle t)
	{
		if(!t.isOn) return;
		Debug.Log("SkillTabClicked");
		ShowBackpackItems(ItemType.Skill);
	}
}
