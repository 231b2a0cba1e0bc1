/*
 * Pans and pinch-zooms the RectTransform this component sits on, using touch input read each frame
 * in Update. One moving finger shifts localPosition by how far the touch moved since the last
 * frame. Two fingers change localScale by the change in distance between them. After either
 * gesture, the position is clamped to limits taken from the map size, its scale and the MapView
 * size read in Start. While isFinger is false, all gestures are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

// 地图手势组件
public class Gesture : MonoBehaviour
{

    /// <summary>
    /// Touches from the previous pinch frame; the new finger distance is compared with the distance
    /// between these two.
    /// </summary>
    private Touch oldTouch1;//上次触摸点1(手指1)
    private Touch oldTouch2;//上次触摸点2(手指2)
    private Vector2 touchPos1;
    private Vector2 touchPos2;
    private bool isDragging;
    /// <summary>
    /// Update returns at once while this is false; OnEnable sets it back to true.
    /// </summary>
    public bool isFinger = true;

    private RectTransform map;
    public RectTransform GroupTop;
    public float maxScale;
    public float minScale;

    private float screenWidth;
    private float screenHeight;

    void Awake()
    {
        map = transform.GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start () {
        screenWidth = Singletons<ViewManager>.Instance.GetView<MapView>().GetComponent<RectTransform>().sizeDelta.x;
        screenHeight = Singletons<ViewManager>.Instance.GetView<MapView>().GetComponent<RectTransform>().sizeDelta.y;
    }

    void OnEnable()
    {
        isFinger = true;
    }

    void OnDisable()
    {
        // Clearing this makes the first Moved frame after re-enabling only record a position, so
        // no jump is applied from a stale touchPos1.
        isDragging = false;
    }
	
	// Update is called once per frame
	void Update () {
		if(!isFinger)
        {
            return;
        }
        //假如一个触摸都没有 则直接跳出去
        if (Input.touchCount <= 0)
        {
            return;
        }
        //单点 移动
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // The first Moved frame of a drag only stores a start position and moves nothing.
                if (!isDragging)
                {
                    touchPos1 = Input.mousePosition;
                    isDragging = true;
                }
                else
                {
                    touchPos2 = touchPos1;
                    touchPos1 = Input.GetTouch(0).position;
                    // Finger movement since the last frame, e.g. (500,300) then (520,290) gives
                    // (20,-10), which is added to the map position.
                    Vector2 offsetPos = touchPos1 - touchPos2;
                    Vector2 target = new Vector2(transform.localPosition.x + offsetPos.x, transform.localPosition.y + offsetPos.y);

                    // Half the scaled map size minus half the view size is how far the map may
                    // move each way; e.g. width 2000 at scale 1 in a 1080 view gives 460, so x
                    // stays within -460..460. yLimit also adds half of GroupTop's height.
                    float xLimit = ((map.sizeDelta.x * transform.localScale.x) / 2) - screenWidth / 2;
                    float yLimit = ((map.sizeDelta.y * transform.localScale.y) / 2) - screenHeight / 2 + GroupTop.sizeDelta.y / 2;
                    if (target.x > xLimit)
                    {
                        target = new Vector2(xLimit, target.y);
                    }
                    else if (target.x < -xLimit)
                    {
                        target = new Vector2(-xLimit, target.y);
                    }

                    if (target.y > yLimit)
                    {
                        target = new Vector2(target.x, yLimit);
                    }
                    else if (target.y < -yLimit)
                    {
                        target = new Vector2(target.x, -yLimit);
                    }

                    transform.localPosition = target;
                }
            }
            //当手离开屏幕 手指离开的时候
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                isDragging = false;
            }
        }
        //多点 缩小 放大
        else
        {
            // A finger left after the pinch starts a new drag from where it is.
            isDragging = false;
            //获取多个触摸点中的 两个个触摸点
            Touch t1 = Input.GetTouch(0);
            Touch t2 = Input.GetTouch(1);

            // On the frame the second finger lands, only both touches are recorded, so the first
            // distance change is measured from them and not from an older pinch.
            if (t2.phase == TouchPhase.Began)
            {
                //取点
                oldTouch2 = t2;
                oldTouch1 = t1;
                return;
            }
            //上次两点的距离
            float distanceOld = Vector2.Distance(oldTouch1.position, oldTouch2.position);
            //这一次两点的距离
            float distanceNew = Vector2.Distance(t1.position, t2.position);
            //两者距离的差
            float d = distanceNew - distanceOld;
            //缩放比例
            float scale = d / 500;

            Vector3 scaleOld = transform.localScale;
            Vector3 scaleNew = new Vector3(scaleOld.x + scale, scaleOld.y + scale, scaleOld.z + scale);

            if (scaleNew.x < minScale || scaleNew.y < minScale)
            {
                // The scale is left as it is, but the baselines still move, so the next frame
                // measures only new finger movement.
                oldTouch1 = t1;
                oldTouch2 = t2;
                return;
            }
                

            // Only the x axis is tested, and x, y and z are set to the same value. This assumes the
            // scale stays uniform.
            if (scaleNew.x >= maxScale)
            {
                scaleNew = new Vector3(maxScale, maxScale, maxScale);
            }
            else if (scaleNew.x < minScale)
            {
                scaleNew = new Vector3(minScale, minScale, minScale);
            }

            transform.localScale = scaleNew;

            float xLimit = ((map.sizeDelta.x * transform.localScale.x) / 2) - screenWidth / 2;
            float yLimit = ((map.sizeDelta.y * transform.localScale.y) / 2) - screenHeight / 2 + GroupTop.sizeDelta.y / 2;

            // The position is clamped again with the new scale's limits, because zooming out
            // shrinks the range the map may move through.
            Vector2 pos = transform.localPosition;

            if(pos.x > xLimit)
            {
                pos = new Vector2(xLimit, pos.y);
            }
            else if(pos.x < -xLimit)
            {
                pos = new Vector2(-xLimit, pos.y);
            }

            if (pos.y > yLimit)
            {
                pos = new Vector2(pos.x, yLimit);
            }
            else if (pos.y < -yLimit)
            {
                pos = new Vector2(pos.x, -yLimit);
            }


            transform.localPosition = pos;

            //记录上一次的 点
            oldTouch1 = t1;
            oldTouch2 = t2;
        }
    }
}
