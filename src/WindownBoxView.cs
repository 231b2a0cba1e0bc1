/*
 * Shows a small window whose content group is chosen by a WindowBoxType passed as value[0], and
 * closes itself two seconds later through a coroutine. listGroup and listTitle are parallel lists:
 * the group whose GameObject name equals the enum name is shown, and the title at the same index
 * is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindownBoxView : ViewBase
{
    private Text lblTitle;
    private Button btnClose;
    public List<GameObject> listGroup = new List<GameObject>();
    public System.Action CloseCallBack;
    public List<string> listTitle = new List<string>();
    protected override void InitView()
    {
        lblTitle = GameTools.FindComponent<Text>(transform, "picTitle/lblText");
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
    }

    public override void OnOpen(object[] value)
    {
        base.OnOpen(value);

        WindowBoxType boxType = (WindowBoxType)value[0];
        int index = 0;
        for (int i = 0; i < listGroup.Count; i++)
        {
            listGroup[i].SetActive(listGroup[i].name == boxType.ToString());
            if (listGroup[i].name == boxType.ToString())
            {
                index = i;
            }
        }

        // If no group name matches, index stays 0, so listTitle[0] is shown while every group is
        // hidden.
        lblTitle.text = listTitle[index];

        StartCoroutine(YieldClose());
    }

    public override void OnClose()
    {
        base.OnClose();
        StopAllCoroutines();
        // The callback runs once and is then cleared, so a later close does not invoke it again.
        if (CloseCallBack != null)
        {
            CloseCallBack();
            CloseCallBack = null;
        }
    } 

    private IEnumerator YieldClose()
    {
        yield return new WaitForSeconds(2f);
        OnClose();
    }

}
