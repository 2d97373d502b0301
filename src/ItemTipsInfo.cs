/*
 * Copies an item's name and description into the texts of the tips box.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTipsInfo : MonoBehaviour
{
	public GameObject HideObj;
	public Text ItemName;
	public Text ItemDesc;
	public void SetTipsInfo(ItemData item)
	{
		ItemName.text=item.ItemName;
		ItemDesc.text=item.ItemDesc;
	}
}
