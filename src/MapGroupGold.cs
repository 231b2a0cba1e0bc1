/*
 * Shows one mainland's gold amount on the map. RefreshItem stores the mainland ID, loads that
 * mainland's icon and formats its gold. OnOpen and OnClose add and remove the OnGoldChange
 * listener, which redraws the same mainland.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图金钱资源
/// </summary>
public class MapGroupGold : MonoBehaviour
{
    /// <summary>资源图标</summary>
    Image picIcon;
    /// <summary>资源值</summary>
    Text lblGoldValue;
    /// <summary>大陆ID</summary>
    int mainID;

    private void Awake()
    {
        InitView();
    }

    private void InitView()
    {
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        lblGoldValue = GameTools.FindComponent<Text>(transform, "picBg/lblValue");
    }

    /// <summary>刷新物品</summary>
    public void RefreshItem(int mainID)
    {
        // Kept so that an OnGoldChange redraw refers to the same mainland.
        this.mainID = mainID;
        picIcon.sprite = ResourceManager.LoadTextureByMainland("UI_Icon_Cu02", mainID);
        lblGoldValue.text = GameTools.GoldToString(Singletons<Playerinfo>.Instance.GetGoldByMainID(mainID));
    }

    /// <summary>打开</summary>
    public void OnOpen()
    {
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
    }

    /// <summary>关闭</summary>
    public void OnClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
    }

    private void OnGoldChange(object value)
    {
        // The event's value is ignored; the gold is read again from Playerinfo for the stored ID.
        RefreshItem(mainID);
    }
}
