/*
 * Copies another RectTransform's sizeDelta onto this one; the method is virtual so subclasses can
 * extend it.
 */
using UnityEngine;
//各个锚点的定位
public class UIAdaptivePoivt : MonoBehaviour {
    protected RectTransform mRectTran;

    public virtual void AdaptiveToObject(RectTransform obj)
    {
        mRectTran = GetComponent<RectTransform>();
        mRectTran.sizeDelta = obj.sizeDelta;
    }
}
