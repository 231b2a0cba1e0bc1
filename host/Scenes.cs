// The scenes as the editor held them: scene 0 is the loading screen with the game's start,
// scene 1 the UI root with the guide for new players.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each path joins names with slashes down the tree. Mine and Top extend Main, so every finger
    /// path built from them begins at MainView(Clone), the name Unity gives to an instantiated copy
    /// of MainView.
    /// </summary>
    private const string Main = "MainView(Clone)/";
    private const string Mine = Main + "Scroll View/Viewport/Content/GroupMine/";
    private const string Top = Main + "Scroll View/Viewport/Content/GroupTop/";

    public static void Register()
    {
        // Only the builders are stored here. Engine.LoadScene runs a builder after destroying
        // every root not kept by DontDestroyOnLoad, so each builder must create its whole scene
        // from nothing.
        Engine.RegisterScene(0, BuildLoading);
        Engine.RegisterScene(1, BuildMain);
    }

    /// <summary>
    /// Every object is made inactive and filled in, then woken in scene order: the loading screen
    /// first, since GameApp's Awake asks it to load scene 1.
    /// </summary>
    private static void BuildLoading()
    {
        GameObject loading = Inactive("LoadingView");
        // The view and its slider are wired while the object is still inactive, so sldLoad is
        // already set when LoadingView wakes.
        LoadingView view = loading.AddComponent<LoadingView>();
        GameObject slider = new GameObject("sldLoad");
        // As a child of LoadingView, the slider is woken with it and destroyed with it, because
        // both follow the tree from the root down.
        slider.transform.parent = loading.transform;
        view.sldLoad = slider.AddComponent<Slider>();

        GameObject pool = Inactive("PoolManager");
        pool.AddComponent<PoolPrefab>();
        pool.AddComponent<PoolManager>();

        GameObject json = Inactive("WWWJsonData");
        json.AddComponent<WWWJsonData>();

        GameObject app = Inactive("GameApp");
        app.AddComponent<GameApp>();

        // Activation follows this array. GameApp comes last, so it wakes only after the loading
        // view, the pool and WWWJsonData have run their Awake.
        foreach (GameObject go in new[] { loading, pool, json, app })
        {
            go.SetActive(true);
        }
    }

    private static void BuildMain()
    {
        GameObject guide = Inactive("GuideManager");
        // The guide list is handed over before GuideManager is active, so its Awake and OnEnable
        // already see every guide.
        guide.AddComponent<GuideManager>().listGuide = Guides();

        GameObject root = Inactive("UIRoot");
        root.AddComponent<Canvas>();
        root.AddComponent<ViewRoot>();

        // GuideManager is woken before the UI root, so it has already run Awake when ViewRoot's
        // own Awake runs.
        guide.SetActive(true);
        root.SetActive(true);
    }

    private static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Every guide the code starts, checks or closes. A group's steps are shown one by one; a step
    /// with no finger path stays closed, as the editor set the first two of the box guide.
    /// </summary>
    private static List<GuideItem> Guides()
    {
        // Top-level ids are 1 to 6 or GuideEnum values. The steps inside a group all carry id 0,
        // so only their position in listGuide tells them apart.
        return new List<GuideItem>
        {
            Guide(1, "Unlock the first shaft", Mine + "GroupObs/GroupButton/btnGoldUnlock", "2", true),
            Guide(2, "Send the miners to work", Mine + "MineItem(Clone)/GroupPoint/btnWork", "", true),
            Guide(3, "Send the elevator", Top + "GroupElevator/ElevatorItem/btnWork", "", true),
            Guide(4, "Send the warehouse", Top + "GroupWarehouse/btnWork", "", true),
            Group(5, "Level up the shaft", true,
                Guide(0, "Open the level-up", Mine + "MineItem(Clone)/btnLevelUp"),
                Guide(0, "Level up", "LevelUpView(Clone)/GroupBackGround/GroupBottom/GroupLevelUp/btnLevel")),
            Group(6, "Hire a manager", true,
                Guide(0, "Open the managers", Mine + "MineItem(Clone)/GroupAdmin/btnAdmin"),
                Guide(0, "Hire", "AdministratorsView(Clone)/GroupBackGround/GroupIdle/btnCreateAdmin")),
            Group((int)GuideEnum.Shop, "Buy a boost", false,
                Guide(0, "Open the shop", Main + "GroupBottom/Left/btnShop"),
                Guide(0, "Choose the boost", "ShopView(Clone)/Scroll View/Viewport/Content/GroupStrengthenItem/GroupList/ShopStrengthenItem(Clone)/btnBuy"),
                Guide(0, "Buy it", "ShopView(Clone)/GroupBuyInfo/GroupInfo/btnYes")),
            Guide((int)GuideEnum.OpenDouble, "Double the income", Main + "GroupBottom/btnDouble"),
            Group((int)GuideEnum.Alliance, "Role cards", false,
                Guide(0, "Open the map", Main + "GroupBottom/Right/btnMap"),
                Guide(0, "Open the role cards", "MapView(Clone)/GroupMap/Map/btnRoleCard"),
                Guide(0, "Unlock the role cards", "RoleCardView(Clone)/GroupLock/btnUnlock")),
            Group((int)GuideEnum.OpenOther, "Use a boost", false,
                Guide(0, "Open the boosts", Main + "GroupBottom/Left/btnProp"),
                Guide(0, "Choose the boost", "StrengthenItemView(Clone)/GroupBackGround/Scroll View/Viewport/Content/GroupBoxItem/GroupList/StrengthenItem(Clone)/btnUse"),
                Guide(0, "Use it", "StrengthenItemView(Clone)/GroupUse/picBg/btnUse")),
            Group((int)GuideEnum.OpenBox, "Open a box and choose a card", false,
                Guide(0, "", ""),
                Guide(0, "", ""),
                Guide(0, "Open the box", "OpenBoxView(Clone)/GroupBox/GroupList/GroupBoxItem(Clone)/btnBox"),
                Guide(0, "Use the card", "RoleCardView(Clone)/GroupBottom/btnStart")),
        };
    }

    /// <summary>
    /// Entries left with the defaults get an empty NextID and IsStarByMine false. Only the first
    /// four top-level guides and groups 5 and 6 pass true.
    /// </summary>
    private static GuideItem Guide(int id, string des, string fingerPath, string nextId = "", bool byMine = false)
    {
        return new GuideItem { ID = id, Des = des, FingerPath = fingerPath, NextID = nextId, IsStarByMine = byMine };
    }

    private static GuideItem Group(int id, string des, bool byMine, params GuideItem[] steps)
    {
        // A group carries no finger path or NextID of its own. AddRange needs listGuide to exist
        // already, so GuideItem must create that list itself or this line throws.
        GuideItem group = Guide(id, des, string.Empty, string.Empty, byMine);
        group.listGuide.AddRange(steps);
        return group;
    }
}
