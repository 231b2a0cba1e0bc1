/*
 * Base class for the top panel of one actor type, bound through actotType to the current actor of
 * type T. Awake looks up the actor, finds the child views, subscribes to button clicks and
 * dispatcher events, then draws the first state. The admin and level-up buttons appear only once
 * their PlayerPrefs guide flags are set, either at startup or later through "OnSaveData_Bool".
 * Gold changes redraw up to three arrows for affordable level-ups, and "OnLevelUp" updates the
 * level label for the matching actor type.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GroupTopBase<T> : MonoBehaviour where T:Actor
{
    protected Button btnLevelUp;
    protected Button btnUseSkill;
    protected Button btnAdmin;
    protected Image picAdmin;
    protected Text lblLevel;
    protected Image picSkillIcon;
    protected Text lblSkillTime;
    protected SpineOrderInView adminSpine;
    protected Image picAdminBg;
    protected GameObject objArrow;
    protected GameObject objAdminEffect;
    protected T data;
    /// <summary>
    /// Subclasses must set this before the base Awake runs, because the actor lookup, the level-up
    /// and admin views, the cost formula and the event filter all use it.
    /// </summary>
    protected ActorType actotType;

    /// <summary>
    /// Three slots, filled from the children named picArrow1 to picArrow3 under GroupArrow.
    /// </summary>
    protected Image[] picArrowArray = new Image[3];

    public T Data
    {
        get { return data; }
    }

    protected virtual void Awake()
    {
        // Data is fetched first because RefeshView, at the end of Awake, reads its level.
        data = GameTools.GetNowActor<T>(actotType);
        InitView();
        RegisterEvent();
        RefeshView();
    }

    protected virtual void InitView()
    {
        btnLevelUp = GameTools.FindComponent<Button>(transform, "btnLevelUp");
        btnUseSkill = GameTools.FindComponent<Button>(transform, "btnUseSkill");
        btnAdmin = GameTools.FindComponent<Button>(transform, "btnAdmin");

        // picAdmin is the Image on the same object as btnAdmin.
        picAdmin = GameTools.FindComponent<Image>(transform, "btnAdmin");
        lblLevel = GameTools.FindComponent<Text>(transform, "btnLevelUp/lbllevel");
        picSkillIcon = GameTools.FindComponent<Image>(transform, "btnUseSkill/picSkillIcon");
        lblSkillTime = GameTools.FindComponent<Text>(transform, "lblSkillTime");

        adminSpine = GameTools.FindComponent<SpineOrderInView>(transform, "btnAdmin/Spine");
        picAdminBg = GameTools.FindComponent<Image>(transform, "btnAdmin/picAdminBg");

        objArrow = transform.Find("btnLevelUp/GroupArrow").gameObject;

        objAdminEffect = transform.Find("objAdminEffect").gameObject;

        for (int i = 0; i < picArrowArray.Length;i++ )
        {
            picArrowArray[i] = GameTools.FindComponent<Image>(objArrow.transform, "picArrow" + (i+1));
        }
    }

    protected virtual void RegisterEvent()
    {
        btnAdmin.onClick.AddListener(OnBtnAdminClick);
        btnUseSkill.onClick.AddListener(OnBtnUseSkillClick);
        btnLevelUp.onClick.AddListener(OnBtnLevelUpClick);

        EventDispatcher.Instance.AddListenerTrigger("OnLevelUp", OnLevelUp);
        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
    }

    protected virtual void CancelEvent()
    {
        btnAdmin.onClick.RemoveAllListeners();
        btnUseSkill.onClick.RemoveAllListeners();
        btnLevelUp.onClick.RemoveAllListeners();

        EventDispatcher.Instance.RemoveListenerTrigger("OnLevelUp", OnLevelUp);
        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
    }

    protected void OnBtnLevelUpClick()
    {
        PlaySoundManager.PlayButtonSound();
        // Opens the level-up view for this panel's actor type.
        Singletons<ViewManager>.Instance.OpenView<LevelUpView>(actotType,1);
    }

    protected virtual void RefeshView()
    {
        //检查是否出现管理员入口
        btnAdmin.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelFive, false));
        picAdminBg.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelFive, false));

        //检查是否出现升级入口
        btnLevelUp.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelTen, false));

        lblLevel.text = Data.Level.ToString();
        OnGoldChange(null);
    }

    /// <summary>
    /// The dispatcher passes the saved key as a string; only the level-ten and level-five keys
    /// reveal their entries, and other keys are ignored.
    /// </summary>
    private void OnSaveData_Bool(object value)
    {
        string str = (string)value;
        if(str == GuideGameState.IsMinerLevelTen)
        {
            btnLevelUp.gameObject.SetActive(true);
        }
        else if(str == GuideGameState.IsMinerLevelFive)
        {
            btnAdmin.gameObject.SetActive(true);
            picAdminBg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Arrows show how far gold reaches: one for the next level, two for ten levels, three for
    /// fifty; each check compares against the total cost from the current level (the 1 passed is
    /// the layer, which only shafts use).
    /// </summary>
    private void OnGoldChange(object value)
    {
        //在此判断
        int nowLevel = GameTools.GetNowActor<Actor>(actotType).Level;
        int levelPlusOne = nowLevel + 1;
        int levelPlusTen = nowLevel + 10;
        int levelPlusFifty = nowLevel + 50;
        double spendPlusOne = NumericalFormula.GetLevelUpSpend(1, levelPlusOne, actotType);
        double spendPlusTen = NumericalFormula.GetLevelUpSpend(1, levelPlusTen, actotType);
        double spendPlusFifty = NumericalFormula.GetLevelUpSpend(1, levelPlusFifty, actotType);

        // Checked from the largest step down so the highest affordable tier wins: gold that covers
        // ten levels but not fifty shows two arrows.
        if (Singletons<Playerinfo>.Instance.Gold >= spendPlusFifty)
        {
            objArrow.SetActive(true);
            picArrowArray[0].gameObject.SetActive(true);
            picArrowArray[1].gameObject.SetActive(true);
            picArrowArray[2].gameObject.SetActive(true);
        }
        else if (Singletons<Playerinfo>.Instance.Gold >= spendPlusTen)
        {
            objArrow.SetActive(true);
            picArrowArray[0].gameObject.SetActive(true);
            picArrowArray[1].gameObject.SetActive(true);
            picArrowArray[2].gameObject.SetActive(false);
        }
        else if (Singletons<Playerinfo>.Instance.Gold >= spendPlusOne)
        {
            objArrow.SetActive(true);
            picArrowArray[0].gameObject.SetActive(true);
            picArrowArray[1].gameObject.SetActive(false);
            picArrowArray[2].gameObject.SetActive(false);
        }
        else
        {
            // Hiding the group is enough; the individual arrows keep their last states but are not
            // drawn.
            objArrow.SetActive(false);
        }

    }



    /// <summary>
    /// Empty by default; subclasses override it to react to the skill button.
    /// </summary>
    protected virtual void OnBtnUseSkillClick()
    {
    }

    protected void OnBtnAdminClick()
    {
        Singletons<ViewManager>.Instance.OpenView<AdministratorsView>(actotType, 1);
    }
    //升级刷新界面
    protected virtual void OnLevelUp(object value)
    {
        // The event value is the ActorType that levelled up; panels of other types ignore it.
        ActorType actotType = (ActorType)value;
        if(actotType == this.actotType)
        {
            lblLevel.text = GameTools.GetNowActor<Actor>(actotType).Level.ToString();
        }
    }



    /// <summary>
    /// Removes the listeners so a destroyed panel stops receiving level, save and gold events.
    /// </summary>
    protected virtual void OnDestroy()
    {
        CancelEvent();
    }


}
