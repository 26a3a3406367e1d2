using UnityEngine;

/// <summary>A grid of like items made from its first child (the item template of the prefab).</summary>
public class UIItemGrid : MonoBehaviour
{
    public GameObject Item;

    public void SetCount(int count)
    {
        Item.SetActive(count > 0);
        for (int i = transform.childCount; i < count; i++)
        {
            GameObject item = (GameObject)Instantiate(Item);
            item.name = Item.name + i;
            item.transform.parent = transform;
        }
        for (int i = 1; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < count);
        }
    }

    public GameObject GetItem(int index)
    {
        return transform.GetChild(index).gameObject;
    }
}
