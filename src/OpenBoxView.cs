using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开箱子: one GroupBoxItem for each kind of box the player owns; a box opened there is spent
/// and its role cards are drawn and laid out as GroupOpenCardItem tiles.
/// </summary>
public class OpenBoxView : ViewBase
{
    private Button btnClose;
    private Transform boxParent;
    private Transform cardParent;

    private List<GroupBoxItem> listBoxItem = new List<GroupBoxItem>();
    private List<GroupOpenCardItem> listCardItem = new List<GroupOpenCardItem>();

    protected override void InitView()
    {
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
        boxParent = transform.Find("GroupBox/GroupList");
        cardParent = transform.Find("GroupCard");
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        EventDispatcher.Instance.AddListenerTrigger("OnBoxCountChange", OnBoxCountChange);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        EventDispatcher.Instance.RemoveListenerTrigger("OnBoxCountChange", OnBoxCountChange);
    }

    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        for (int i = 0; i < listCardItem.Count; i++)
        {
            listCardItem[i].gameObject.SetActive(false);
        }
        RefreshBox();
    }

    private void OnBoxCountChange(object value)
    {
        if (gameObject.activeSelf)
        {
            RefreshBox();
        }
    }

    /// <summary>
    /// Pooled box items: one for each box kind still owned, with its count.
    /// </summary>
    private void RefreshBox()
    {
        for (int i = 0; i < listBoxItem.Count; i++)
        {
            listBoxItem[i].gameObject.SetActive(false);
        }
        int index = 0;
        foreach (var item in Singletons<Playerinfo>.Instance.DicBoxItem)
        {
            if (item.Value <= 0)
            {
                continue;
            }
            if (index >= listBoxItem.Count)
            {
                GroupBoxItem boxItem = Instantiate(ResourceManager.LoadItem<GroupBoxItem>("GroupBoxItem"));
                boxItem.transform.parent = boxParent;
                boxItem.transform.localScale = Vector3.one;
                boxItem.transform.localPosition = Vector3.zero;
                listBoxItem.Add(boxItem);
            }
            listBoxItem[index].gameObject.SetActive(true);
            listBoxItem[index].RefreshItem(item.Key, item.Value);
            index++;
        }
    }

    /// <summary>
    /// Spends one box of that kind and draws its cards: each of the box's entries comes with its
    /// chance, and brings its number of results of its grade. Until the box guide is done, a box
    /// gives the guide's fixed result.
    /// </summary>
    public void OpenBox(int boxItemId)
    {
        if (Singletons<Playerinfo>.Instance.DicBoxItem[boxItemId] <= 0)
        {
            return;
        }
        Singletons<Playerinfo>.Instance.OpenBoxItem(boxItemId);

        BoxItemResultDataModule resultModule = Singletons<DataModuleManger>.Instance.GetDataModule<BoxItemResultDataModule>();
        List<int[]> listResult = new List<int[]>();
        if (!GuideManager.instance.CheckGuidePlay((int)GuideEnum.OpenBox))
        {
            listResult.AddRange(resultModule.GetGuideBox().ListResult);
        }
        else
        {
            BoxItemDataItem box = Singletons<DataModuleManger>.Instance.GetDataModule<BoxItemDataModule>().GetDataByID(boxItemId);
            for (int i = 0; i < box.listData.Count; i++)
            {
                if (GameTools.GetRandomForFloat(0f, 1f) <= box.listData[i].probability)
                {
                    for (int j = 0; j < box.listData[i].num; j++)
                    {
                        listResult.AddRange(resultModule.GetRangeData(box.listData[i].cardType).ListResult);
                    }
                }
            }
        }

        // Each result is a card ID and the number of copies it adds.
        for (int i = 0; i < listCardItem.Count; i++)
        {
            listCardItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < listResult.Count; i++)
        {
            Singletons<Playerinfo>.Instance.AddRoleCard(listResult[i][0], listResult[i][1]);
            if (i >= listCardItem.Count)
            {
                GroupOpenCardItem cardItem = Instantiate(ResourceManager.LoadItem<GroupOpenCardItem>("GroupOpenCardItem"));
                cardItem.transform.parent = cardParent;
                cardItem.transform.localScale = Vector3.one;
                listCardItem.Add(cardItem);
            }
            listCardItem[i].gameObject.SetActive(true);
            listCardItem[i].RefreshItem(Singletons<Playerinfo>.Instance.GetRoleCard(listResult[i][0]), listResult[i][1], i);
        }
    }
}
