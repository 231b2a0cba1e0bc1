/*
 * Fills this object's Image with a sprite chosen by iconType: the gold or diamond icon named in
 * GameConfigs, or the current background sprite reloaded by name through
 * ResourceManager.LoadTextureByMine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetImageIcon : MonoBehaviour
{
    private Image picIcon;
    public IconType iconType;
    public enum IconType
    {
        Gold,
        Diamond,
        BackGround
    }
    void Awake()
    {
        picIcon = transform.GetComponent<Image>();
        LoadIcon();
    }

    /// <summary>
    /// Unity calls OnEnable right after Awake on first activation, so the load runs twice at
    /// startup.
    /// </summary>
    void OnEnable()
    {
        LoadIcon();
    }

    private void LoadIcon()
    {
        StartCoroutine(YieldLoadIcon());
    }

    private IEnumerator YieldLoadIcon()
    {
        // Waits one frame, so the sprite changes a frame after Awake or OnEnable rather than at
        // once.
        yield return null;
        switch (iconType)
        {
            case IconType.Gold:
                picIcon.sprite = ResourceManager.LoadTextureByMainland(GameConfigs.GoldIcon);
                break;
            case IconType.Diamond:
                picIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DiamondIcon);
                break;
            case IconType.BackGround:
                // The background case reloads by the sprite's current name and does nothing when
                // no sprite is set.
                if (picIcon.sprite != null)
                {
                    string name = picIcon.sprite.name;
                    picIcon.sprite = ResourceManager.LoadTextureByMine(name);
                }
                break;
        }
    }
}
