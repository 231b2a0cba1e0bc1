/*
 * Fills one row of a level-up list. RefreshItem copies ready-made strings from a
 * LevelUpItemValueData into the icon, name, value and added-value fields, and shows the gold icon
 * depending on a string flag. The item has no events to register.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级数值
/// </summary>
public class LevelUpItemValue : ItemBase
{
    /// <summary>图标</summary>
    Image picIcon;
    /// <summary>文字描述</summary>
    Text lblName;
    /// <summary>值</summary>
    Text lblValue;
    /// <summary>金钱图标</summary>
    Image picGoldIcon;
    /// <summary>升级后增加值</summary>
    Text lblAddValue;

    protected override void InitView()
    {
        picIcon = GameTools.FindComponent<Image>(transform, "picIconBg/picIcon");
        lblName = GameTools.FindComponent<Text>(transform, "lblName");
        lblValue = GameTools.FindComponent<Text>(transform, "GroupValue/lblValue");
        picGoldIcon = GameTools.FindComponent<Image>(transform, "GroupValue/lblValue/picGoldIcon");
        lblAddValue = GameTools.FindComponent<Text>(transform, "GroupValue/lblAddValue");
    }

    protected override void RegisterEvent()
    {
    }

    protected override void CancelEvent()
    {
    }

    public void RefreshItem(LevelUpItemValueData data)
    {
        picIcon.sprite = ResourceManager.LoadTexture(data.iconName);
        lblName.text = data.name;
        lblValue.text = data.value;
        // This field works as a flag: only the exact string "1" shows the gold icon, and any other
        // value hides it.
        picGoldIcon.gameObject.SetActive(data.goldIconName == "1");
        lblAddValue.text = data.addValue;
    }

    /// <summary>
    /// Plain holder for one row. Every field is a string that is shown as it is, so any number
    /// formatting has to be done before the row is filled.
    /// </summary>
    public class LevelUpItemValueData
    {
        public string iconName;
        public string name;
        public string value;
        public string goldIconName;
        public string addValue;
    }
}
