/*
 * Static helpers used across the game: random numbers, timestamps and offline time, camera and UI
 * coordinate mapping, list shuffling, number and time formatting, tween restarts, hex colors, and
 * lookups of the current mainland, mine and actors. GoldToString depends on UnitConversion and the
 * dicUnitAbbreviate table. The offline-time methods compare saved PlayerPrefs values with GetTime.
 * The mine, mainland and actor getters all resolve through DataModuleManger, so they need those
 * data modules present when called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// The class must stay static and non-generic because RandomList and FindComponent are declared as
/// extension methods.
/// </summary>
public static class GameTools
{

    /// <summary>
    /// Maps the number of times GoldToString divided by 1000 to a suffix: 1 is K, 2 is M, 3 is B, 4
    /// is T, then two-letter codes up to 60. A count above 60 has no entry, and its lookup throws
    /// KeyNotFoundException.
    /// </summary>
    private static Dictionary<int, string> dicUnitAbbreviate = new Dictionary<int, string>
    {
        {1, "K"},
        {2, "M"},
        {3, "B"},
        {4, "T" },
        {5, "aa" },
        {6, "ab" },
        {7, "ac" },
        {8, "ad" },
        {9, "ae" },
        {10, "af" },
        {11, "ag" },
        {12, "ah" },
        {13, "ai" },
        {14, "aj" },
        {15, "ak" },
        {16, "al" },
        {17, "am" },
        {18, "an" },
        {19, "ao" },
        {20, "ap" },
        {21, "aq" },
        {22, "ar" },
        {23, "as" },
        {24, "at" },
        {25, "au" },
        {26, "av" },
        {27, "aw" },
        {28, "ax" },
        {29, "ay" },
        {30, "az" },
        {31, "ba" },
        {32, "bb" },
        {33, "bc" },
        {34, "bd" },
        {35, "be" },
        {36, "bf" },
        {37, "bg" },
        {38, "bh" },
        {39, "bi" },
        {40, "bj" },
        {41, "bk" },
        {42, "bl" },
        {43, "bm" },
        {44, "bn" },
        {45, "bo" },
        {46, "bp" },
        {47, "bq" },
        {48, "br" },
        {49, "bs" },
        {50, "bt" },
        {51, "bu" },
        {52, "bv" },
        {53, "bw" },
        {54, "bx" },
        {55, "by" },
        {56, "bz" },
        {57, "ca" },
        {58, "cb" },
        {59, "cc" },
        {60, "cd" },
    };
    /// <summary>
    /// 取得一个随机数
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static int GetRandomForInt(int min, int max)
    {
        // Unity's int Range excludes max, so (1, 6) returns 1 to 5, and equal bounds return min.
        return UnityEngine.Random.Range(min, max);//这个是随机获取并且不以一定的倍伸缩比例
    }
    /// <summary>
    /// 获取一个浮点随机数字,浮点为一位
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static float GetRandomForFloat(int min, int max)
    {
        // Draws a whole number of tenths and scales it down to one decimal place, so (5, 20)
        // yields 0.5 to 1.9 and never 2.0.
        int val = UnityEngine.Random.Range(min, max);//这个是随机获取并且不以一定的倍伸缩比例
        return val / 10.0f;
    }

    public static float GetRandomForFloat(float min, float max)
    {
        // This float overload includes both bounds, unlike the int-based overload above.
        return UnityEngine.Random.Range(min, max);//这个是随机获取并且不以一定的倍伸缩比例
    }

    /// <summary>
    /// Returns the seconds elapsed since the timestamp saved under the quit-time key, or 0 when
    /// none was saved.
    /// </summary>
    public static int GetOffLineTime()
    {
        int result = 0;
       
        string offLineValue = PlayerPrefsTools.GetString("Application_Quit_Time_", "0");
        // A saved value that isn't a plain integer makes long.Parse throw FormatException.
        long leaveOffLineValue = long.Parse(offLineValue);
        // 0 is the default passed to GetString, so here it means "nothing saved" rather than a
        // real moment.
        if (leaveOffLineValue == 0)
        {
            return 0;
        }
        long leaveTimeValue = GetTime(true);
        // Current UTC seconds from GetTime minus the saved value: saved 1000 and now 1600 gives
        // 600. The difference is narrowed to int, and a saved time later than now gives a negative
        // result.
        result = (int)(leaveTimeValue - leaveOffLineValue);
        return result;
    }

    /// <summary>
    /// Same calculation as the overload above, but it reads the timestamp from the per-mine key
    /// that PlayerPrefsTools.GetMineOffLine builds from mineID and mainlandID.
    /// </summary>
    public static int GetOffLineTime(int mineID, int mainlandID)
    {
        int result = 0;

        string offLineValue = PlayerPrefsTools.GetString(PlayerPrefsTools.GetMineOffLine(mineID, mainlandID), "0");
        long leaveOffLineValue = long.Parse(offLineValue);
        if (leaveOffLineValue == 0)
        {
            return 0;
        }
        long leaveTimeValue = GetTime(true);
        result = (int)(leaveTimeValue - leaveOffLineValue);
        return result;
    }
    /// <summary>
    /// 得到时间的表示方式
    /// </summary>
    /// <param name="isScend"></param>
    /// <param name="isLocal"></param>
    /// <returns></returns>
    public static long GetTime(bool isScend = true, bool isLocal = false)
    {
        // isScend chooses whole seconds (ticks divided by 10,000,000) or milliseconds (ticks
        // divided by 10,000). The same tick offset is subtracted in every branch. isLocal switches
        // to DateTime.Now, which differs from the UTC branches by the machine's time-zone offset,
        // so only compare values produced with the same flags.
        if (isLocal)
        {
            if (isScend)
            {
                return (DateTime.Now.Ticks - 621355968000000000) / 10000000;
            }
            else
            {
                return (DateTime.Now.Ticks - 621355968000000000) / 10000;
            }
        }
        else
        {
            
            if (isScend)
            {

                return (DateTime.UtcNow.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
            }
            else
            {
                return (DateTime.UtcNow.ToUniversalTime().Ticks - 621355968000000000) / 10000;
            }
        }
    }
    /// <summary>
    /// 判断一个物体是否在摄像机中
    /// </summary>
    /// <param name="worldPos">目标物体的世界坐标</param>
    /// <param name="camera">当前相机</param>
    /// <returns></returns>
    public static bool IsGameObjectInCamera(Vector3 worldPos, Camera camera)
    {
        Transform cameraTransform = camera.transform;

        // Viewport coordinates run from 0 to 1 across the visible area, so the range checks test
        // the screen bounds; the Vector2 conversion drops z.
        Vector2 viewPos = camera.WorldToViewportPoint(worldPos);
       
        Vector3 dir = (worldPos - cameraTransform.position).normalized;
        // A positive dot means the point is in front of the camera. Without this check, a point
        // behind the camera can still project inside 0 to 1 and be reported as visible.
        float dot = Vector3.Dot(cameraTransform.forward, dir);
                                                                
        if (dot > 0 && viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 世界坐标转换成屏幕坐标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector2 WorldToUIPos(Vector3 pos)
    {
        // Maps a world point onto a 1080 by 1920 layout centred on the origin: the screen centre
        // gives (0, 0) and the bottom-left corner gives (-540, -960).
        Vector2 viewpos = Camera.main.WorldToScreenPoint(pos);
        float xr = viewpos.x / Screen.width;
        float yt = viewpos.y / Screen.height;
        return new Vector2((xr * 1080) - 540, (yt * 1920) - 960);
    }
    /// <summary>
    /// 打乱列表顺序
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    public static List<T> RandomList<T>(this List<T> array)
    {
        // Draws a random index from the source, moves that item to the new list and removes it
        // from the source. The passed list therefore ends up empty, and the result holds the same
        // items in shuffled order.
        List<T> newArray = new List<T>();
        int count = array.Count;
        for (int i = 0; i < count; i++)
        {
            // The range shrinks as items are removed, so every remaining item is equally likely on
            // each draw.
            int tempIndex = UnityEngine.Random.Range(0, array.Count);
            newArray.Add(array[tempIndex]);
            array.RemoveAt(tempIndex);
        }
        return newArray;
    }
    /// <summary>
    /// 取得组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="trans"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T FindComponent<T>(this Transform trans, string path)
    {
        // Transform.Find returns null when no child matches the path, so a wrong path throws
        // NullReferenceException here. The path is relative to trans and may use slashes to go
        // deeper.
        return trans.Find(path).GetComponent<T>();
    }

    /// <summary>
    /// 金币缩写显示
    /// </summary>
    /// <param name="gold"></param>
    /// <returns></returns>
    public static string GoldToString(double gold)
    {
        string goldStr = string.Empty;
        int count = 0;
        // UnitConversion divides by 1000 until the value is under 1000 and counts the divisions.
        // For example, 1,234,567 becomes 1.234567 with count 2.
        double tempGold = UnitConversion(gold, ref count);
        if (count > 0)
        {
            double wholePart = Math.Floor(tempGold);
            // Aims for about three significant digits: three whole digits show no decimals (123456
            // gives 123K), two show one decimal (45678 gives 45.7K), and one shows two decimals
            // (1234567 gives 1.23M).
            if (wholePart.ToString().Length >= 3)
            {
                goldStr = string.Format("{0}{1}", wholePart.ToString(), dicUnitAbbreviate[count]);
            }
            else
            {
                switch (wholePart.ToString().Length)
                {
                    case 1:
                        goldStr = string.Format("{0}{1}", tempGold.ToString("0.00"), dicUnitAbbreviate[count]);
                        break;
                    case 2:
                        goldStr = string.Format("{0}{1}", tempGold.ToString("0.0"), dicUnitAbbreviate[count]);
                        break;
                }
            }
        }
        else
        {
            // Below 1000 there is no suffix and the value is rounded to a whole number, so 999.4
            // shows as 999.
            goldStr = tempGold.ToString("0");
        }
        return goldStr;
    }
    /// <summary>
    /// Recurses once per factor of 1000 and raises count through ref, so the caller gets both the
    /// reduced value and the number of divisions.
    /// </summary>
    private static double UnitConversion(double value, ref int count)
    {
        if (value >= 1000)
        {
            count++;
            value /= 1000;
            value = UnitConversion(value, ref count);
        }
        return value;
    }
    /// <summary>
    /// 解析豆腐块数值，eg:饥渴值下降1/S ---> 饥渴值下降<color=#FF0000>1</color>(精英只有一半)
    /// </summary>
    /// <param name="vo"></param>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string DesValueString(int desValue, int level)
    {
        // Multiplies the value by level and wraps it in a red rich-text color tag, so (3, 4) gives
        // <color=#FF0000>12</color>.
        return "<color=#FF0000>" + (desValue * level).ToString() + "</color>";
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="mFrom"></param>
    /// <param name="mMain"></param>
    /// <param name="mType"></param>
    /// <returns></returns>
    public static TweenElement PlayTweenElement(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            // The old tween is cleared before a new one is built. Setting mFrom to null only
            // changes the local parameter, so callers must keep the returned element in place of
            // their old reference.
            mFrom.DoClear();
            mFrom = null;
        }
        // PlayTweenElement, PlayReverseTweenElement and ResetTweenElement differ only in the two
        // bool arguments passed at this point.
        return new TweenElement(mMain, mType, false, true, mGroup);
    }
    /// <summary>
    /// 播放反转的tween动画
    /// </summary>
    /// <param name="mFrom"></param>
    /// <param name="mType"></param>
    /// <param name="mGroup"></param>
    /// <returns></returns>
	public static TweenElement PlayReverseTweenElement(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            mFrom.DoClear();
            mFrom = null;
        }
        return new TweenElement(mMain, mType, false, false, mGroup);
    }
    /// <summary>
    /// 回到起始状态
    /// </summary>
    /// <param name="mFrom"></param>
    /// <param name="mMain"></param>
    /// <param name="mType"></param>
    /// <param name="mGroup"></param>
    /// <returns></returns>
	public static TweenElement ResetTweenElement(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            mFrom.DoClear();
            mFrom = null;
        }
        return new TweenElement(mMain, mType, true, false, mGroup);
    }
    /// <summary>
    /// 清除tween
    /// </summary>
    /// <param name="mFrom"></param>
    /// <param name="mMain"></param>
    /// <param name="mType"></param>
    /// <param name="mGroup">如果为-1代表全清</param>
    /// <returns></returns>
	public static TweenElement ClearTweenElement(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            // Builds nothing new: it returns whatever DoClear returns for the given type and
            // group, or null when there is no tween.
            return mFrom.DoClear(mType, mGroup);
        }
        return null;
    }

    /// <summary>
    /// 将16进制的字符串转换为颜色
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static Color HexToColor(string hex)
    {
        // Expects at least eight hex digits in RRGGBBAA order with no leading #. A shorter string
        // makes Substring throw ArgumentOutOfRangeException, and a non-hex pair makes byte.Parse
        // throw FormatException.
        byte br = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte bg = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte bb = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        byte cc = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
        // Each byte is scaled to the 0 to 1 range, so hex 80 (128) becomes about 0.502.
        float r = br / 255f;
        float g = bg / 255f;
        float b = bb / 255f;
        float a = cc / 255f;
        return new Color(r, g, b, a);
    }
    /// <summary>
    /// 将时间转换为时、分、秒
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string TimeToString(out string hStr, out string mStr, out string sStr, int time)
    {
        int hour, minute, second;
        hour = minute = second = 0;
        // Splits seconds into parts: 3725 gives hour 1, minute 2, second 5, so the method returns
        // 01:02:05 and the out strings are 1h, 2m and 5s.
        if (time >= 3600)
        {
            // Convert.ToInt16 throws OverflowException for a part above 32767, and only the hour
            // can get that large.
            hour = System.Convert.ToInt16(time / 3600);
            minute = System.Convert.ToInt16(time % 3600 / 60);
            second = System.Convert.ToInt16(time % 3600 % 60);
        }
        else if (time >= 60)
        {
            minute = System.Convert.ToInt16(time / 60);
            second = System.Convert.ToInt16(time % 60);
        }
        else
        {
            second = System.Convert.ToInt16(time);
        }
        string timeStr = string.Empty;
        // Each field is padded to two digits, but an hour count of 100 or more prints all its
        // digits.
        if (hour < 10)
        {
            timeStr += "0" + hour;
        }
        else
        {
            timeStr += hour;
        }
        hStr = string.Format("{0}h", hour);
        timeStr += ":";
        if (minute < 10)
        {
            timeStr += "0" + minute;
        }
        else
        {
            timeStr += minute;
        }
        mStr = string.Format("{0}m", minute);
        timeStr += ":";
        if (second < 10)
        {
            timeStr += "0" + second;
        }
        else
        {
            timeStr += second;
        }
        sStr = string.Format("{0}s", second);
        return timeStr;
    }
    /// <summary>
    /// 根据类型得到当前选中矿车/管理员对象
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static T GetNowActor<T>(ActorType type) where T : Actor
    {
        switch (type)
        {
            case ActorType.ElevatorWorker:
                // The as cast gives null when the actor isn't a T, and any other ActorType falls
                // through to null.
                return GetNowMine.elevatorWorker as T;
            case ActorType.MiningArea:
                return GetNowMine.miningArea as T;
            case ActorType.WarehouseWorker:
                return GetNowMine.warehouseWorker as T;
        }
        return null;
    }
    /// <summary>
    /// 根据矿车ID得到它的范型对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="type"></param>
    /// <param name="mineID"></param>
    /// <returns></returns>
    public static T GetActorByMine<T>(ActorType type, int mineID) where T : Actor
    {
        switch (type)
        {
            case ActorType.ElevatorWorker:
                // Same mapping as GetNowActor, applied to the mine that GetMineByID returns for
                // mineID.
                return GetMineByID(mineID).elevatorWorker as T;
            case ActorType.MiningArea:
                return GetMineByID(mineID).miningArea as T;
            case ActorType.WarehouseWorker:
                return GetMineByID(mineID).warehouseWorker as T;
        }
        return null;
    }

    public static int CreateAdminID(AdministratorsDataItem dataTemp)
    {
        string adminID = string.Empty;
        int adminIndex = 0;
        // The ID is built as a type digit, then a level digit, then a two-digit index, e.g. an
        // elevator Senior after 4 hired admins gives 1304.
        switch (dataTemp.ActorType)
        {
            case ActorType.ElevatorWorker:
                adminID = "1";
                // The index is the count of admins ever hired, which a sale doesn't lower.
                adminIndex = GetNowActor<ElevatorWorker>(dataTemp.ActorType).CreateAdminCount;
                break;
            case ActorType.MiningArea:
                adminID = "2";
                adminIndex = GetNowActor<MiningArea>(dataTemp.ActorType).CreateAdminCount;
                break;
            case ActorType.WarehouseWorker:
                adminID = "3";
                adminIndex = GetNowActor<WarehouseWorker>(dataTemp.ActorType).CreateAdminCount;
                break;
        }
        switch (dataTemp.AdminLevel)
        {
            case AdminLevel.Implement:
                adminID += "1";
                break;
            case AdminLevel.Primary:
                adminID += "2";
                break;
            case AdminLevel.Senior:
                adminID += "3";
                break;
        }
        // An index of 10 or more is appended as is: index 12 on an elevator Senior gives 1312. An
        // index of 100 or more adds a third digit and makes a five-digit ID.
        if (adminIndex >= 10)
        {
            adminID += adminIndex.ToString();
        }
        else
        {
            adminID += "0" + adminIndex.ToString();
        }
        return int.Parse(adminID);
    }
    /// <summary>
    /// 取得当前的矿
    /// </summary>
    public static MineDataItem GetNowMine
    {
        // Resolved through the data module on every read, so it always reflects the mainland and
        // mine that are current at that moment.
        get { return DataModuleManger.Instance.GetDataModule<MainlandDataModule>().GetNowMainland().GetNowMine(); }
    }
    /// <summary>
    /// 取得当前的大陆
    /// </summary>
    public static MainlandDataItem GetNowMainland
    {
        get { return DataModuleManger.Instance.GetDataModule<MainlandDataModule>().GetNowMainland(); }
    }
    /// <summary>
    /// 根据矿的ID取得矿车
    /// </summary>
    /// <param name="mineID"></param>
    /// <returns></returns>
    public static MineDataItem GetMineByID(int mineID)
    {
        return DataModuleManger.Instance.GetDataModule<MineDataModule>().GetDataByID(mineID);
    }
    /// <summary>
    /// 根据大陆ID取得大陆信息
    /// </summary>
    /// <param name="mainlandID"></param>
    /// <returns></returns>
    public static MainlandDataItem GetMainlandByID(int mainlandID)
    {
        return DataModuleManger.Instance.GetDataModule<MainlandDataModule>().GetDataByID(mainlandID);
    }
    /// <summary>
    /// 判断大陆是否已经全解锁,是小于大陆层数
    /// </summary>
    /// <param name="mainlandID"></param>
    /// <returns></returns>
    public static bool IsAllUnlockByMainland(int mainlandID = -1)
    {
        bool isAllUnlock = false;
        MainlandDataItem dataTemp = null;
        // -1 is the default and selects the current mainland instead of a lookup by ID.
        if (mainlandID == -1)
        {
            dataTemp = GameTools.GetNowMainland;
        }
        else
        {
            dataTemp = GameTools.GetMainlandByID(mainlandID);
        }
        // The flag is set at the first mine whose IsUnlock is false, and the method returns its
        // negation. So the result is true only when every mine is unlocked, which includes a
        // mainland with no mines.
        for (int i = 0; i < dataTemp.ListMine.Count; i++)
        {
            if (!dataTemp.ListMine[i].IsUnlock)
            {
                isAllUnlock = true;
                break;
            }
        }
        return !isAllUnlock;
    }

    /// <summary>
    /// 根据类型获取actor的Icon
    /// </summary>
    /// <param name="actorType"></param>
    /// <returns></returns>
    public static Sprite GetActorIconSprite(ActorType actorType)
    {
        // Loads a fixed sprite name for each actor type through ResourceManager; any other type
        // returns null.
        Sprite sprite = null;
        if (actorType == ActorType.ElevatorWorker)
        {
            sprite = ResourceManager.LoadTexture("Haulier_1_1");
        }
        else if (actorType == ActorType.MiningArea)
        {
            sprite = ResourceManager.LoadTexture("Farmer_1_1");
        }
        else if (actorType == ActorType.WarehouseWorker)
        {
            sprite = ResourceManager.LoadTexture("Transporter_1_1");
        }
        return sprite;
    }

    public static bool CheckNetWork()
    {
        // Returns true only for carrier-data or local-area reachability, which Unity reports
        // without checking that any server actually answers.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;
        }
        else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }
        return false;
    }
}
