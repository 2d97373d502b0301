/*
 * Fills one backpack cell from an ItemData: the icon sprite, the count text, the chip marker and a
 * background tint chosen by quality.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackpackItemInfo : MonoBehaviour
{
    public Image BgIcon;
    public Image Icon;
    public Text Count;
    public GameObject IsChip;
    public void SetItemData(ItemData item)
    {
        Icon.sprite = Resources.Load<Sprite>(item.ItemIcon);
        Count.text = item.ItemCount.ToString();

        IsChip.SetActive(true);
        // Quality 1 tints white, 2 blue and 3 red. Any other value leaves the colour from the
        // cell's last use.
        switch (item.ItemQua)
        {
            case 1:
                BgIcon.color = Color.white;
                break;
            case 2:
                BgIcon.color = Color.blue;
                break;
            case 3:
                BgIcon.color = Color.red;
                break;
            default:
                break;
        }
    }
}
