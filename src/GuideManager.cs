/*
 * Runs the tutorial finger prompts. listGuide holds GuideItems set up in the inspector. StartGuide
 * finds an item by ID and puts a "GuideFinger" prefab under the UI element at its FingerPath.
 * CloseGuide saves the guide as played in PlayerPrefs, destroys its fingers and starts each ID
 * listed in NextID. An item with children in its own listGuide is a group: each StartGuide call
 * shows its next child, with the position kept per ID in dicNowIndex.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GuideManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the latest GuideManager, so other code can reach the manager through it.
    /// </summary>
    public static GuideManager instance;

    public List<GuideItem> listGuide = new List<GuideItem>();
    [HideInInspector]
    public List<int> listNowGuideID = new List<int>();
    /// <summary>
    /// For each group ID, the index of the next child to show. Entries are never removed here, so a
    /// group that has shown every child stays finished for the session.
    /// </summary>
    Dictionary<int, int> dicNowIndex = new Dictionary<int, int>();

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 开始引导
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isStart"></param>
    public void StartGuide(int id, bool isStart = false)
    {
        //如果已经引导过 则跳出
        if (CheckGuidePlay(id))
        {
            return;
        }

        //获取引导item
        GuideItem item = GetGuideItem(id);
        //如果已经在引导中 并且 没有包含引导 那么跳出
        if (listNowGuideID.Contains(id) && item.listGuide.Count == 0 || (item.listGuide.Count > 0 && dicNowIndex.ContainsKey(id) && dicNowIndex[id] >= item.listGuide.Count))
        {
            return;
        }

        if (item.listGuide.Count > 0)
        {
            //记录组引导时候 类型的下标
            if (!dicNowIndex.ContainsKey(id))
            {
                dicNowIndex[id] = 0;
            }

            //设置Guide引导中 第一个 应该从编辑器中设置前两个为关闭状态
            if ((dicNowIndex[id] == 0 && isStart) || dicNowIndex[id] > 0)
            {
                CreateGuide(item.listGuide[dicNowIndex[id]]);
                dicNowIndex[id]++;
            }
        }
        else
        {
            CreateGuide(item);
        }
        // This runs on every call that gets this far, including group calls that showed nothing,
        // so the same ID can appear more than once.
        listNowGuideID.Add(id);
    }

    /// <summary>
    /// 创建手指
    /// </summary>
    /// <param name="item"></param>
    private void CreateGuide(GuideItem item)
    {
        //生成指引预设体
        GameObject fingerPrefab = ResourceManager.LoadItem<GameObject>("GuideFinger");
        GameObject finger = GameObject.Instantiate(fingerPrefab);

        //获取目标transform
        Transform targetTransform = Singletons<ViewManager>.Instance.UIRoot.Find(item.FingerPath);
        // If the target path is not found, the finger just created is destroyed, and GuideFinger
        // is not set.
        if(targetTransform == null)
        {
            Destroy(finger);
            return;
        }
        // Parenting keeps the world transform, so scale and anchored position are then set in the
        // target's local space.
        finger.transform.parent = targetTransform;

        TweenPosition tween = finger.GetComponent<TweenPosition>();

        finger.transform.localScale = Vector2.one;
        // The finger is raised by half the target's height, e.g. 50 for a 100-high target.
        finger.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, targetTransform.GetComponent<RectTransform>().sizeDelta.y / 2);

        tween.from = new Vector2(finger.transform.localPosition.x, finger.transform.localPosition.y);
        // The tween bobs the finger between that spot and 20 units higher.
        tween.to = new Vector2(finger.transform.localPosition.x, finger.transform.localPosition.y+20);

        // The finger is stored so CloseGuide can destroy it. For a group, the child item holds it.
        item.GuideFinger = finger;

        StartCoroutine(YieldSetPos(finger, targetTransform, item));
    }

    IEnumerator YieldSetPos(GameObject obj, Transform target, GuideItem item)
    {
        yield return null;
    }

    /// <summary>
    /// 关闭引导
    /// </summary>
    /// <param name="id"></param>
    public void CloseGuide(int id)
    {
        if (!listNowGuideID.Contains(id))
        {
            return;
        }

        GuideItem item = GetGuideItem(id);
        
        // Marks the guide played, so later StartGuide calls for this ID return at the
        // CheckGuidePlay test.
        PlayerPrefsTools.SetData(PlayerPrefsTools.GetGuideKey(id,item.IsStarByMine), true);
        
        if (item.listGuide.Count > 0)
        {
            for (int i = item.listGuide.Count - 1; i >= 0; i--)
            {
                Destroy(item.listGuide[i].GuideFinger);
            }
        }
        else
        {
            Destroy(item.GuideFinger);
        }
        
        item.GuideFinger = null;
        listNowGuideID.Remove(id);

        if (item.NextID != string.Empty)
        {
            // Empty pieces are skipped, so "5,,7" starts 5 and 7, each with isStart false. A piece
            // that is not an integer makes int.Parse throw.
            string[] idArray = item.NextID.Split(',');
            for (int i = 0; i < idArray.Length; i++)
            {
                if (!string.IsNullOrEmpty(idArray[i]))
                {
                    StartGuide(int.Parse(idArray[i]));
                }
            }
        }

        if(id == (int)GuideEnum.OpenBox)
        {
            PlayerPrefsTools.SetData(GuideGameState.CompleteRoleCardGuide, true);
        }
    }

    /// <summary>
    /// 获取指引item
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private GuideItem GetGuideItem(int id)
    {
        // Linear search that returns the first item with a matching ID, or null when none matches.
        for (int i = 0; i < listGuide.Count; i++)
        {
            if (listGuide[i].ID == id)
            {
                return listGuide[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 检查引导是否播放过
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckGuidePlay(int id)
    {
        GuideItem guide = GetGuideItem(id);

        // Gives false when the key has not been saved yet.
        return PlayerPrefsTools.GetBool(PlayerPrefsTools.GetGuideKey(id,guide.IsStarByMine), false);
    }
}

[System.Serializable]
public class GuideItem
{
    public int ID;
    public string Des; //引导描述
    public string FingerPath; //指针 路径
    [HideInInspector]
    public GameObject GuideFinger;
    public string NextID; //下一个指引ID
    /// <summary>
    /// When this is not empty, StartGuide shows these children and never uses this item's own
    /// FingerPath.
    /// </summary>
    public List<GuideItem> listGuide = new List<GuideItem>();
    [Tooltip("是否是矿区内引导")]
    public bool IsStarByMine;
}
