/*
 * Keeps a Spine skeleton drawn in step with the UI canvas it sits in, and wraps common animation
 * calls. When ordering is on and a canvas is known, Start and OnEnable set the skeleton's
 * MeshRenderer to the canvas's sorting order plus orderInView. In OnEnable this happens after the
 * base OnEnable runs.
 */
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Spine精灵显示层级
/// </summary>
public class SpineOrderInView : OrderInView
{
    private SkeletonAnimation spine;


    public SkeletonAnimation Spine
    {
        get
        {
            // The component is looked up on first use and cached; while none is found, the lookup
            // repeats on each access.
            if (spine == null)
            {
                spine = transform.GetComponent<SkeletonAnimation>();
            }
            return spine;
        }
    }

    private void Start()
    {
        if (IsSetOrder && canvas != null)
        {
            // E.g. a canvas order of 10 and an orderInView of 2 put the skeleton at 12, above UI
            // drawn at 10.
            Spine.GetComponent<MeshRenderer>().sortingOrder = canvas.sortingOrder + orderInView;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (IsSetOrder && canvas != null)
        {
            Spine.GetComponent<MeshRenderer>().sortingOrder = canvas.sortingOrder + orderInView;
        }
    }

    /// <summary>
    /// 播放Spine动画
    /// </summary>
    public void OnPlay(string name, float timeScale = 1)
    {
        Spine.AnimationName = name;
        Spine.timeScale = timeScale;
    }

    public void SetPlayLoop(bool isLoop)
    {
        Spine.loop = isLoop;
    }


    //改变Spine皮肤  皮肤每次不能重复改变
    public void OnChangeSkin(string name)
    {
        Spine.initialSkinName = name;
        // Initialize(true) rebuilds the skeleton so the new initial skin is applied.
        Spine.Initialize(true);
    }

    /// <summary>
    /// 获取Spine皮肤
    /// </summary>
    public string GetSkinName
    {
        get
        {
            if (Spine!=null)
            {
                return Spine.initialSkinName;
            }
            return string.Empty;
        }
    }

    public bool IsIdle(RoleCard card)
    {
        // Idle means the current animation name equals the idle animation named in the card's
        // table data.
        return Spine.AnimationName == card.DataTemp.Data.SpineIdle;
    }

}
