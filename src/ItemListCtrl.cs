/*
 * Keeps a pool of ItemBuyButton copies under plane, loads a data list into them and highlights the
 * entry whose key matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemListCtrl : MonoBehaviour
{
    public RectTransform plane;
    public GameObject copyobj;

    public List<GameObject> list = new List<GameObject>();
    public List<ItemBuyButton> itemList = new List<ItemBuyButton>();

    void Start()
    {
        // The template stays hidden; each copy is activated when it is filled.
        copyobj.SetActive(false);
    }

    public void CreatList(List<GameDataEditor.GDEItemData> datas)
    {
        // Rebuilt on every call so FreshSelect sees only the entries of the latest list.
        itemList.Clear();

        for (int i = 0; i < datas.Count; i++)
        {
            GameObject newgo = null;
            // The pool grows by one copy per missing slot and reuses copies already made.
            if (list.Count <= i)
            {
                list.Add(null);
            }
            if (list[i] == null)
            {
                newgo = Instantiate<GameObject>(copyobj);
                newgo.transform.SetParent(plane);
                list[i] = newgo;
            }

            newgo = list[i];
            newgo.SetActive(true);
            newgo.GetComponent<ItemBuyButton>().LoadData(datas[i]);
            itemList.Add(newgo.GetComponent<ItemBuyButton>());
        }
    }

    /// <summary>
    /// Compares keys exactly and deselects all others, so a key with no match leaves nothing
    /// selected.
    /// </summary>
    public void FreshSelect(String keyName)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].data.Key == keyName)
            {
                itemList[i].ToggleSelectFlag(true);
            }
            else
            {
                itemList[i].ToggleSelectFlag(false);
            }
        }
    }
}
