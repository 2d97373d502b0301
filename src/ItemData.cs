/*
 * Holds one backpack item's ID, type, name, description, count, icon resource path and quality.
 * ItemType.All acts as the show-everything filter.
 */
using UnityEngine;

public enum ItemType:int 
{
    Unknow = -1,
    All = 0,
    Equip = 2,
    Skill = 3,
    Item = 4,
    Clothes = 6
};

public class ItemData 
{
	//物品id
	public int ItemID;
	//物品类型
	public ItemType EType=ItemType.Unknow;
	//物品名称
	public string ItemName;
	//物品描述
	public string ItemDesc;
	//物品数量
	public int ItemCount;
	//物品资源
	public string ItemIcon;
	//物品品质
	public int ItemQua;
}
