/*
 * Builds the character shop list once login has completed. It creates one prefab instance per
 * script character entry, gives each its shop index and links back to this list and the panels,
 * then lays them out with the UIGrid. itemList keeps the instances in display order.
 * SortOrderByEquiped moves the equipped one to the front and re-parents all items so the grid sees
 * them in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class CharShopPanelItemList : MonoBehaviour
{
    public UIGrid uiGrid;
    public GameObject itemPfbObj;

    public StatePanelCharBtn statePanelCharBtn;
    public CharShopPanel charShopPanel;

    /// <summary>
    /// Set on the first Update after login completes, so InitInfo runs once.
    /// </summary>
    [HideInInspector]
    public bool init;

    [HideInInspector]
    public List<GameObject> itemList;

    public CharShopPanelItemList()
    {
        itemList = new List<GameObject>();
    }

    public void Start()
    {

    }

    public void Update()
    {
        if (false == init && HomeSceneMain.IsLoginCompleted())
        {
            init = true;
            InitInfo();
        }
    }

    public void AddItem(GameObject itemObj)
    {
        // The item is parented under the grid and reset to local position (0, 0, -10) and unit
        // scale. Its rotation's x, y and z components are zeroed while w is kept. LookAt runs
        // before these resets.
        itemObj.transform.parent = uiGrid.gameObject.transform;
        itemObj.transform.LookAt(uiGrid.gameObject.transform);
        itemObj.transform.localPosition = new Vector3(0, 0, 0);
        itemObj.transform.localPosition = new Vector3(itemObj.transform.localPosition.x, 0, 0);
        itemObj.transform.localPosition = new Vector3(itemObj.transform.localPosition.x, itemObj.transform.localPosition.y, -10);
        itemObj.transform.localScale = new Vector3(1, 1, 1);
        itemObj.transform.localScale = new Vector3(itemObj.transform.localScale.x, 1, 1);
        itemObj.transform.localScale = new Vector3(itemObj.transform.localScale.x, itemObj.transform.localScale.y, 1);
        itemObj.transform.localRotation = new Quaternion(0, itemObj.transform.localRotation.y, itemObj.transform.localRotation.z, itemObj.transform.localRotation.w);
        itemObj.transform.localRotation = new Quaternion(itemObj.transform.localRotation.x, 0, itemObj.transform.localRotation.z, itemObj.transform.localRotation.w);
        itemObj.transform.localRotation = new Quaternion(itemObj.transform.localRotation.x, itemObj.transform.localRotation.y, 0, itemObj.transform.localRotation.w);

        itemList.Add(itemObj);
    }

    public void InitInfo()
    {
        GameObject newObj = null;
        CharItemBtn charItemBtn = null;
        // The loop count comes from gScriptCharInfo, while i is used by CharItemBtn as an index
        // into shopCharList, so shopCharList needs at least as many entries.
        for (int i = 0; i < ShopInfo.gScriptCharInfo.Count; i++)
        {
            newObj = (GameObject)Instantiate(itemPfbObj);

            // GetComponentは指定したComponentを取得する
            // typeofは引数の型を取得する
            charItemBtn = (CharItemBtn)newObj.GetComponent(typeof(CharItemBtn));
            charItemBtn.statePanelCharBtn = statePanelCharBtn;
            charItemBtn.charShopPanel = charShopPanel;
            charItemBtn.charList = this;

            charItemBtn.shopItemIndex = i;

            AddItem(newObj);
        }

        uiGrid.Reposition();
    }

    public void SortOrderByEquiped()
    {
        GameObject tempObj = null;
        int tempIndex = 0;
        int tempItemType = 0;
        // Starts at 1 because an equipped entry already at position 0 needs no move; only the
        // first match is moved.
        for (int i = 1; i < itemList.Count; i++)
        {
            tempIndex = itemList[i].GetComponent<CharItemBtn>().shopItemIndex;
            tempItemType = ShopInfo.shopCharList[tempIndex].mType;
            if (tempItemType == MyInfo.gCharInventory.mEquipedCharType)
            {
                tempObj = itemList[i];
                itemList.RemoveAt(i);
                itemList.Insert(0, tempObj);
                break;
            }
        }

        // Detaching every item and re-attaching it in list order makes the grid's children follow
        // the list order before Reposition runs.
        for (int i = 0; i < itemList.Count; i++)
            itemList[i].transform.parent = null;

        for (int i = 0; i < itemList.Count; i++)
            itemList[i].transform.parent = uiGrid.gameObject.transform;

        uiGrid.Reposition();
    }
}
