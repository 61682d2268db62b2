/*
 * Static helpers shared by the game UI and effects. They cover layout offsets, weighted and
 * shuffled random picks built on an inclusive Range, tween shortcuts, particle and trail queries,
 * and number and colour text formatting. They also convert between world, screen and
 * design-resolution UI coordinates. The class keeps no state. Helpers that read Screen,
 * Camera.main or GameConfig depend on the current display and on the same design size that
 * BaseView uses.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Game.GameCore;

namespace Code.Game_hotfix.GameLib
{
public class CommonsFunc
    {
    /// <summary>
    /// 奇数偶数中心点,可用于动画移动起始点,将动画元素设置成一个起始位置
    /// </summary>
    /// <param name="index"></param>
    /// <param name="allCount"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static float middleSeatPoint(int index, int allCount, float gap) {
        // Even count 4 with gap 10 gives -20, -10, 0 and 10 for indexes 0 to 3. Odd count 3
        // subtracts 2, giving -20, -10 and 0.
        if (allCount % 2 == 0) {
            return (index - (allCount / 2)) * gap;
        } else {
            return (index - ((allCount / 2) + 1)) * gap;
        }

    }

    /// <summary>
    /// 权重获取随机
    /// </summary>
    /// <param name="datas"></param>
    /// <returns></returns>
    public static string weightRound(Dictionary<string, int> datas) {
        // Builds running totals, then returns the first key whose total exceeds a random roll in
        // 0..sum-1. For {a:1, b:3} the totals are a=1 and b=4. A roll of 0 returns a, and rolls 1
        // to 3 return b, so b wins three times in four.
        int sumWeight = 0, randomWeight = 0;
        Dictionary<string, int> newDatas = new Dictionary<string, int>();
        foreach (var item in datas) {
            sumWeight += item.Value;
            newDatas[item.Key] = sumWeight;
        }
        randomWeight = Range(0, sumWeight - 1);
        foreach (var item in newDatas) {
            if (randomWeight < item.Value) {
                return item.Key;
            }
        }
        // Reached only when no total exceeds the roll. If all weights are zero, the roll is 0 and
        // the first key is returned. An empty dictionary makes First throw
        // InvalidOperationException.
        return datas.First().Key;

    }

    /// <summary>
    /// 设置image的alpha值
    /// </summary>
    /// <param name="img"></param>
    /// <param name="alpha"></param>
    public static void setImageAlphaVal(Image img, float alpha) {
        // Keeps RGB and replaces only alpha. The Color is rebuilt because it is a struct read
        // through a property.
        img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);
    }

    /// <summary>
    /// 获取粒子最大播放时间
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static float getParticalMaxPlayTime(GameObject obj) {
        // Returns the longest duration among active ParticleSystems under obj, including obj
        // itself, or 0 when there are none. Duration is one cycle, so looping systems are not
        // treated as endless.
        float t = 0;
        ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>();

        for (int i = 0; i < particles.Length; i++) {
            if (t < particles[i].duration) {
                t = particles[i].duration;
            }
        }
        return t;
    }

    /// <summary>
    /// 清除拖尾
    /// </summary>
    /// <param name="gob"></param>
    public static void clearTrailRender(GameObject gob) {
        // Clears existing trail points and live particles, so no streak or leftover particles
        // remain from the previous position.
        TrailRenderer[] trails = gob.GetComponentsInChildren<TrailRenderer>();
        for (int i = 0; i < trails.Length; i++) {
            trails[i].Clear();
        }
        ParticleSystem[] particles = gob.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particles.Length; i++) {
            particles[i].Clear();
        }
    }

    /// <summary>
    /// 当前日期年月日
    /// </summary>
    /// <returns></returns>
    public static string date_now_format() {
        DateTime dateTime = DateTime.Now;
        // Local time as eight digits: year, then month, then day.
        return string.Format("{0:yyyyMMdd}", dateTime);
    }

    /// <summary>
    /// 生成MD5摘要
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string MD5P(string str) {

        StringBuilder pwd = new StringBuilder();
        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();//实例化一个md5对像
                                                                                          // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
        byte[] s = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
        // Each hash byte becomes two uppercase hex digits, so the 16-byte digest yields a
        // 32-character string.
        for (int i = 0; i < s.Length; i++) {
            pwd.Append(s[i].ToString("X2"));
        }

        return pwd.ToString();
    }
    /// <summary>
    /// 复制
    /// </summary>
    public static void copy(string datastr) {
        UniClipboard.SetText(datastr);


    }
    /// <summary>
    /// 复制
    /// </summary>
    public static void copy(long datastr) {
        // The number is written as its decimal text.
        UniClipboard.SetText(datastr + "");


    }


    /// <summary>
    /// 时区转换时间
    /// </summary>
    /// <returns></returns>
    public static long dateTimeSecond() {
        DateTime dateTime = DateTime.Now;

        // Converting to UTC first makes the result independent of the device time zone. The
        // integer division drops the sub-second part.
        dateTime = dateTime.ToUniversalTime();




        return (dateTime.Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
    }
    /// <summary>
    /// 获取 _p0,_p1,_p2之间的二次曲线 移动到 t%的坐标位置
    /// </summary>
    /// <param name="_p0">起始位置</param>
    /// <param name="_p1">控制位置</param>
    /// <param name="_p2">结束位置</param>
    /// <param name="t">移动百分比</param>
    public static Vector3 GetCurvePoint(Vector3 _p0, Vector3 _p1, Vector3 _p2, float t) {

        // t is clamped to 0..1, so the point never leaves the curve's ends. This is a quadratic
        // Bezier: at t = 0.5 the weights are 0.25, 0.5 and 0.25 for start, control and end.
        t = Mathf.Clamp(t, 0.0f, 1.0f);

        float termX = (1 - t) * (1 - t) * _p0.x + 2 * t * (1 - t) * _p1.x + t * t * _p2.x;
        float termY = (1 - t) * (1 - t) * _p0.y + 2 * t * (1 - t) * _p1.y + t * t * _p2.y;
        float termZ = (1 - t) * (1 - t) * _p0.z + 2 * t * (1 - t) * _p1.z + t * t * _p2.z;

        return new Vector3(termX, termY, termZ);

    }

    /// <summary>
    /// delay函数
    /// </summary>
    /// <param name="delayedTimer"></param>
    /// <param name="loopTimes"></param>
    /// <param name="cb"></param>
    public static void doTweenDelay(float delayedTimer,int loopTimes, System.Action cb) {


        // The sequence holds only the callback. SetDelay postpones its start, and SetLoops repeats
        // it loopTimes times; DOTween treats -1 as endless.
        Sequence delay = DOTween.Sequence();
        delay.AppendCallback(() => { cb(); });
        delay = delay.SetDelay(delayedTimer);
        delay.SetLoops(loopTimes);
    }

    /// <summary>
    /// dotween移动路线
    /// </summary>
    /// <param name="target"></param>
    /// <param name="startPos"></param>
    /// <param name="middlePos"></param>
    /// <param name="targetPos"></param>
    /// <param name="cb"></param>
    public static void doTweenMovePath(Transform target, Vector3 startPos, Vector3 middlePos, Vector3 targetPos, System.Action cb, float duration = 0.3f) {

        Vector3[] localPaths = new Vector3[3];

        // The world position is set to startPos before the tween. The three path points go to
        // DOLocalPath, which reads them as local coordinates.
        target.position = startPos;
        localPaths[0] = startPos;
        localPaths[1] = middlePos;
        localPaths[2] = targetPos;

        // Catmull-Rom passes through all three points, and 10 is the path resolution per segment.
        // InCubic starts slow and speeds up, and cb runs once the tween completes.
        var tweener = target.DOLocalPath(localPaths, duration /*执行的时间*/, PathType.CatmullRom /*运动路径类型：直线Linear、CatMull-Rom运动曲线*/, PathMode.Full3D, 10, null);
        tweener.OnComplete(()=>{
            cb();
        });
        tweener.SetEase(Ease.InCubic);

    }

    /// <summary>
    /// 随机排序大小
    /// </summary>
    /// <returns>The RandomSortList.</returns>
    /// <param name="ListT">List.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static List<T> RandomSortList<T>(List<T> ListT) {
        // Builds a new shuffled list and leaves ListT untouched. Each pass picks a random slot
        // among the indexes not yet used, records it, and moves the last unused index into that
        // slot. For three items: max is 2, and a pick of 1 records 1 and leaves 0,2 in play; max 1
        // then chooses between 0 and 2. An empty list returns an empty list.
        List<int> sort = new List<int>();
        List<int> sort2 = new List<int>();
        int max;
        List<T> newList;
        for (int i = 0; i < ListT.Count; i++) {
            sort.Add(i);
        }
        max = ListT.Count - 1;
        for (int i = 0; i < ListT.Count; i++) {
            int index = Range(0, max);
            sort2.Add(sort[index]);
            sort[index] = sort[max];
            max--;
        }
        newList = new List<T>();
        foreach (int ind in sort2) {
            newList.Add(ListT[ind]);
        }
        return newList;
    }
    public static int Range(int min, int max) {

        // Unity's integer Random.Range excludes its upper bound, so adding 1 makes max reachable:
        // Range(0, 2) returns 0, 1 or 2.
        return UnityEngine.Random.Range(min, max + 1);
    }
    /// <summary>
    /// Keeps the leading digits of the rounded integer and fills up to three significant digits
    /// after the point, truncating rather than rounding. For gold 1234 with zeroCount 3, the head
    /// is 1 and the result is 1.23. 12345 gives 12.3. 123456 has a length divisible by three and a
    /// head of 3, so it gets no point: 123.
    /// </summary>
    private static string bigToShortConver(double gold, int zeroCount) {
        string cData = string.Format("{0:n0}", gold).Replace(",", "");
        int headLength = cData.Length - zeroCount;
        if (cData.Length % 3 == 0) {
            if ((3 - headLength) == 0) {
                return cData.Substring(0, (headLength));

            }
            return cData.Substring(0, headLength) + "." + cData.Substring((headLength), (3 - headLength));
        }

        return cData.Substring(0, headLength) + "." + cData.Substring((headLength), (3 - headLength));
    }
    public static string userShortGoldNum(double gold) {
       
        // dlen counts the three-digit groups above the first: lengths 1-3 give 0, 4-6 give 1 and
        // 7-9 give 2. Each level chooses a letter suffix and the zeroCount that leaves only the
        // leading group. For example, 12345 becomes 12.3a and 2500000 becomes 2.50b.
        string cData = string.Format("{0:n0}", gold).Replace(",", "");
        int dlen = cData.Length / 3;
        dlen = cData.Length % 3 > 0 ? dlen : dlen - 1;
        switch (dlen) {
            case 0:
                // With up to three integer digits, the plain double text is returned, so 42.5
                // stays 42.5. The default case does the same beyond the p level.
                return gold + "";
            case 1:
                return bigToShortConver(gold, 3) + "a";
            case 2:
                return bigToShortConver(gold, 6) + "b";
            case 3:
                return bigToShortConver(gold, 9) + "c";
            case 4:
                return bigToShortConver(gold, 12) + "d";
            case 5:
                return bigToShortConver(gold, 15) + "e";
            case 6:
                return bigToShortConver(gold, 18) + "f";
            case 7:
                return bigToShortConver(gold, 21) + "g";
            case 8:
                return bigToShortConver(gold, 24) + "h";
            case 9:
                return bigToShortConver(gold, 27) + "i";
            case 10:
                return bigToShortConver(gold, 30) + "j";
            case 11:
                return bigToShortConver(gold, 33) + "k";
            case 12:
                return bigToShortConver(gold, 36) + "l";
            case 13:
                return bigToShortConver(gold, 39) + "m";
            case 14:
                return bigToShortConver(gold, 42) + "n";
            case 15:
                return bigToShortConver(gold, 45) + "o";
            case 16:
                return bigToShortConver(gold, 48) + "p";
            default:
                return gold + "";
        }
    }
    public static Vector2 getScrollViewContextPos(int i,int j,float startPosx, float startPosy,float width, float height,float gap)
    {
        // Gives a grid cell's origin: column i and row j step by cell size plus gap. For example,
        // i = 2, width 100 and gap 10 put x at startPosx + 220.
        return new Vector2(startPosx + ((width + gap) * i), startPosy + ((height + gap) * j));
    }
    public static void setStockValAndColor(Text text, double val, double compare, string ext = "") {
        // White when equal, red when above compare, green when below. The value is shown with two
        // decimals through numberFormatStr.
        if (val == compare) {
            text.color = Color.white;
        } else if (val > compare) {
            text.color = Color.red;
        } else {
            text.color = Color.green;
        }
        text.text = numberFormatStr(val, 2) + ext;
    }
    public static void setStockValAndColor(Text text, double val,  string ext = "") {
        // Same colouring, with zero as the reference value.
        if (val == 0) {
            text.color = Color.white;
        } else if (val > 0) {
            text.color = Color.red;
        } else {
            text.color = Color.green;
        }
        text.text = numberFormatStr(val, 2) + ext;
    }
    /// <summary>
    /// 世界坐标转化为界面坐标
    /// </summary>
    /// <param name="worldPosition">世界坐标</param>
    /// <returns></returns>
    public static Vector2 WordToSceneAnchorPoint(Vector3 worldPosition) {
        //把物体得世界坐标，转换为屏幕坐标
        Vector2 screenPosition = Camera.main.WorldToScreenPoint(worldPosition);
        //拿到屏幕宽高
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        //转化为界面坐标
        var result = (screenPosition - screenSize / 2) / screenSize * gameSceneSize();

        // The offset from the screen centre is scaled into design-resolution UI units. A point at
        // the centre gives (0,0), and one at the right edge gives half the gameSceneSize width.
        // This needs a camera tagged MainCamera.
        return result;
    }
    /// <summary>
    /// 世界坐标转化为界面坐标
    /// </summary>
    /// <param name="worldPosition">世界坐标</param>
    /// <returns></returns>
    public static Vector2 WordToScenePoint(Vector3 worldPosition) {
        //把物体得世界坐标，转换为屏幕坐标
        Vector2 screenPosition = Camera.main.WorldToScreenPoint(worldPosition);
        //拿到屏幕宽高
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        //转化为界面坐标
        var result = screenPosition / screenSize * gameSceneSize();

        // Same conversion measured from the bottom-left corner, so the screen centre maps to half
        // of gameSceneSize.
        return result;
    }
    /// <summary>
    /// Returns the size BaseView.Init gives a window: one axis fixed to the design size, the other
    /// scaled by the screen aspect. UI coordinates computed here therefore match window
    /// coordinates.
    /// </summary>
    public static Vector2 gameSceneSize() {
        float scale = Screen.height / GameConfig.BASE_HEIGHT;
        float fllowScale = Screen.width / GameConfig.BASE_WIDTH;
        if (GameConfig.isFllowerWidth) {
            return new Vector2(GameConfig.BASE_WIDTH, Screen.height / fllowScale);
        } else {
            return new Vector2(Screen.width / scale, GameConfig.BASE_HEIGHT);
        }
    }

    public static string setTextColor(string str, string color = "#ff00ff") {
        // Builds a Unity rich-text tag with the colour quoted; colorTextStr below writes the
        // colour unquoted.
        return "<color=\"" + color + "\">" + str + "</color>";
    }
    /// <summary>
    /// 算出角度0-360
    /// </summary>
    /// <param name="start">起点</param>
    /// <param name="end">终点</param>
    /// <returns></returns>
    public static float Angle(Vector3 start, Vector3 end) {
        // Only x and z are used, so height differences do not change the angle.
        Vector2 start2d = new Vector2(start.x, start.z);
        Vector2 end2d = new Vector2(end.x, end.z);
        return Angle(start2d, end2d);
    }
    /// <summary>
    /// 通过pythagoras求得两边数据
    /// </summary>
    /// <param name="hyp_length">斜边的长度</param>
    /// <param name="angle">斜边与自边的夹角</param>
    /// <returns></returns>
    public static Vector2 mathTraingleForSideGap(float hyp_length, float angle) {
        // Returns offsets of length hyp_length for an angle in degrees, with x negated to match
        // Angle's mirrored x axis. 30 degrees with length 1 gives about (-0.866, 0.5).
        float radian = angle * Mathf.PI / 180.0f;
        float vx, vy;
        vy = Mathf.Sin(radian) * hyp_length;
        vx = -Mathf.Cos(radian) * hyp_length;
        Vector2 result = new Vector2(vx, vy);
        return result;
    }
    /// <summary>
    /// 角度转化为dirct坐标, 会根据原始坐标的类型输出同类型的坐标
    /// </summary>
    /// <param name="orginal_pos"></param>
    /// <param name="angle"></param>
    /// <param name="default_type"></param>
    /// <returns></returns>
    public static Vector3 AngleToDirect(Vector3 orginal_pos, float angle, string default_type = "z") {
        // Produces a unit step from orginal_pos in the direction that Angle reports for the same
        // degree value.
        float standard_distance = 1;
        Vector2 result = Vector2.zero;


        angle = angle % 360;
        // Multiples of 90 use fixed vectors, so no sine or cosine rounding leaks into axis-aligned
        // moves: 0 points to -x and 180 points to +x.
        if (angle % 90 == 0) {
            switch ((int)angle) {
                case 0:
                    result = -new Vector2(standard_distance, 0);
                    break;
                case 90:
                    result = new Vector2(0, standard_distance);
                    break;
                case 180:
                    result = new Vector2(standard_distance, 0);
                    break;
                case 270:
                    result = -new Vector2(0, standard_distance);
                    break;
                default:
                    break;
            }
        } else {
            result = mathTraingleForSideGap(standard_distance, angle);
        }
        // "y" in any case applies the offset in the x-y plane; any other value puts the second
        // component on z.
        if (default_type.ToLower() == "y") {
            return new Vector3(orginal_pos.x + result.x, orginal_pos.y + result.y, orginal_pos.z);
        }
        else {
            return new Vector3(orginal_pos.x + result.x, orginal_pos.y, result.y + orginal_pos.z);
        }
    }
    /// <summary>
    /// 算出角度0-360
    /// </summary>
    /// <param name="start">起点</param>
    /// <param name="end">终点</param>
    /// <returns></returns>
    public static float Angle(Vector2 start, Vector2 end) {
        // x is negated before Atan2, so a target at -x from start is 0 degrees, +y is 90 and +x is
        // 180. Negative results get 360 added to fall in 0..360, and five decimals are kept.
        float dx = -(end.x - start.x);//在3dmax里x轴是反过来的 
        float v = Mathf.Atan2(end.y - start.y, dx);
        float angle = 360 * (v / (2 * Mathf.PI));
        if (angle < 0) {
            angle = 360 + angle;
        }
        return (float)System.Math.Round(angle, 5);
    }
    /// <summary>
    /// 设置图片置灰
    /// </summary>
    /// <param name="image"></param>
    /// <param name="isShowGray"></param>
    public static void showGray(Image image, bool isShowGray)
    {
        // Both directions delegate to UIGray.
        if (isShowGray)
        {
            setToGray(image);
        }
        else
        {
            setToNonGray(image);
        }
       
    }


  
   /// <summary>
   /// 图片设置为灰色
   /// </summary>
   /// <param name="img"></param>
    public static void setToGray(Image img) {

        UIGray.SetUIGray(img);
    }
    /// <summary>
    /// 还原图片的色值
    /// </summary>
    /// <param name="img"></param>
    public static void setToNonGray(Image img) {
        UIGray.Recovery(img);
    }
    /// <summary>
    /// 颜色文本
    /// </summary>
    /// <param name="str"></param>
    /// <param name="color"></param>
    /// <returns></returns>
    public static string colorTextStr(string str, string color = "#ecbc58") {
        return "<color=" + color + ">" + str + "</color>";
    }
    /// <summary>
    /// 最多保存小数点后面几位
    /// </summary>
    /// <param name="val"></param>
    /// <param name="saveCount"></param>
    /// <returns></returns>
    public static string numberFormatStr(double val, int saveCount = 2) {
        // A count of 0 or less returns the default double text. Otherwise a fixed number of
        // decimals is written with rounding: count 2 builds "#0.00", so 3.14159 becomes 3.14 and 5
        // becomes 5.00.
        if (saveCount <= 0) {
            return val + "";
        }
        var formatStr = "#0.";
        while (saveCount-- > 0) {
            formatStr += "0";
        }
        return val.ToString(formatStr);
    }
    /// <summary>
    /// 最多保存小数点后面几位
    /// </summary>
    /// <param name="val"></param>
    /// <param name="saveCount"></param>
    /// <returns></returns>
    public static double numberFormat(double val, int saveCount = 2) {
        if (saveCount <= 0) {
            // A count of 0 or less truncates toward zero through long.
            return (long)val;
        }
        // The pattern starts with two decimals and adds one for each count above 2. Counts 1 and 2
        // both round to two places, while 3 uses "#0.000". The text is parsed back, so trailing
        // zeros vanish from the double.
        var formatStr = "#0.00";
        while (saveCount-- > 2) {
            formatStr += "0";
        }
        if (val.ToString(formatStr).IndexOf(".") == -1) {
            return double.Parse(val.ToString(formatStr) + ".00");
        }
        return double.Parse(val.ToString(formatStr));
    }
    public static string uuid() {
        // Returns a new random GUID in its default 36-character hyphenated form.
        return Guid.NewGuid().ToString();

    }

}
}
