/*
 * Standalone helpers for weighted and distinct random picks, list shuffling, isosceles base
 * length, segment intersection and min..max scaling; no method here calls another. The only shared
 * state is the static System.Random used by Get. RandomSortList and ListRandom make their own
 * generator per call, and RandomNoRepeat uses Unity's. Both GetIntersection overloads run the same
 * tests on x and y and differ only in how the point is returned. Normalized and NormalizedToValue
 * map between a range and 0..1.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// 和数学有关的工具类
/// </summary>
public static class MathfUtil
{

    /// <summary>
    /// Compares the lists by tens (integer division by 10). It returns true when list2 is longer
    /// than list1 or holds a bucket that list1 lacks, and false when every list2 bucket also occurs
    /// in list1. For list1 {12, 35} and list2 {18}, the buckets {1, 3} remove bucket 1, so the
    /// result is false; list2 {41} leaves bucket 4 and gives true.
    /// </summary>
    public static bool ListisContain(List<int> list1, List<int> list2)
    {
        if (list2.Count > list1.Count)
        {
            return true;
        }
        else
        {
            List<int> temp1 = new List<int>();
            for (int i = 0; i < list1.Count; ++i)
            {
                temp1.Add(list1[i] / 10);
            }

            List<int> temp2 = new List<int>();

            for (int i = 0; i < list2.Count; ++i)
            {
                temp2.Add(list2[i] / 10);
            }

            temp2.RemoveAll(it =>{
                return temp1.Contains(it);
            });

            if (temp2.Count <= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

/// <summary>
/// 几率随机数
/// </summary>
/// <returns></returns>
    private static System.Random rnd = new System.Random();
    /// <summary>
    /// Returns an index with a chance proportional to its weight: a seed below the weight total, in
    /// steps of 0.001, is matched against the cumulative ranges [start, end). Weights {0.2, 0.5,
    /// 0.3} give max 1000; a seed of 0.65 misses [0, 0.2) and lands in [0.2, 0.7), so 1 is
    /// returned. If no range matches, 0 is returned.
    /// </summary>
    public static int Get(float[] prob) { //返回结果，
        int NUM = 0;
        //投色子获取结果值
        int max = (int)(prob.Sum() * 1000);                   //最大值
        // Next excludes max, so the seed stays below the total; a total under 0.001 gives max 0
        // and a seed of 0.
        float seed = rnd.Next(0, max) / 1000f;
        
        //进行投色子获取
        for (int i = 0; i < prob.Count(); i++) {                                   //通过累加与上色子值比较
            float startNum = prob.Take(i).Sum(); 
            float endNum = prob.Take(i + 1).Sum();
            if (seed >= startNum && seed < endNum) {
                NUM = i;
                break;
            }
        }
        return NUM;                                                //返回结果
    }
    /// <summary>
    /// 获取一定数量的随机数，但是数值不同
    /// </summary>
    /// <param name="max"></param>
    /// <param name="randomCount"></param>
    /// <returns></returns>
    public static int[] RandomNoRepeat(int max,int randomCount)
    {
        // A draw is kept only if no earlier value equals it, so the array holds randomCount
        // distinct values in the order drawn. Range with int bounds excludes the upper one, hence
        // max + 1.
        List<int> result = new List<int>();
        // Values are drawn from 0 to max inclusive, so randomCount must not exceed max + 1 or this
        // loop never ends.
        while(result.Count != randomCount)
        {
            int ranNum = UnityEngine.Random.Range(0, max + 1);
            if (result.Count == 0)
            {
                result.Add(ranNum);
            }
            for(int i = 0; i < result.Count; i ++)
            {
                if (result[i] == ranNum)
                {
                    break;
                }
                else
                {
                    if(i == result.Count - 1)
                    {
                        result.Add(ranNum);
                    }
                }
            }
        }
        return result.ToArray();
    }
    /// <summary>
    /// 求等腰三角形底边长度 c
    /// jiao角度
    /// /_\  
    ///   /\ len
    ///    \/
    /// </summary>
    /// <param name="jiao"></param>
    /// <param name="len"></param>
    /// <returns></returns>
    public static float GetJiaoBottomLen(float jiao,float len)
    {
        Debug.Log("jiao" + jiao);
        // Base of an isosceles triangle with legs len and apex angle jiao in degrees, computed as
        // 2 * len * |sin(jiao / 2)|; jiao 60 and len 5 give 2 * 5 * 0.5 = 5.
        return 2 * len * Mathf.Abs(Mathf.Sin(jiao * Mathf.PI / 180 / 2));
    }
    /// <summary>
    /// 获取两线的交点，无交点返回0，平行 共线返回-1
    /// AB为一条线，CD为一条
    /// </summary>
    public static int GetIntersection(Vector3 a, Vector3 b, Vector3 c, Vector3 d, out Vector3 intersection)
    {
        // Only x and y are used, and the result's z is 0. Returns 0 when either segment is a
        // single point (both coordinates exactly equal; the nested test only picks the log text),
        // 1 when the lines cross inside both segments, and -1 otherwise, parallel lines included.
        intersection = new Vector3(0, 0);
        if (Mathf.Abs(b.y - a.y) + Mathf.Abs(b.x - a.x) + Mathf.Abs(d.y - c.y) + Mathf.Abs(d.x - c.x) == 0)
        {
            if ((c.x - a.x) + (c.y - a.y) == 0)
            {
                Debug.Log("ABCD是同一个点！");
            }
            else
            {
                Debug.Log("AB是一个点，CD是一个点，且AC不同！");
            }
            return 0;
        }
        if (Mathf.Abs(b.y - a.y) + Mathf.Abs(b.x - a.x) == 0)
        {
            if ((a.x - d.x) * (c.y - d.y) - (a.y - d.y) * (c.x - d.x) == 0)
            {
                Debug.Log("A、B是一个点，且在CD线段上！");
            }
            else
            {
                Debug.Log("A、B是一个点，且不在CD线段上！");
            }
            return 0;
        }
        if (Mathf.Abs(d.y - c.y) + Mathf.Abs(d.x - c.x) == 0)
        {
            if ((d.x - b.x) * (a.y - b.y) - (d.y - b.y) * (a.x - b.x) == 0)
            {
                Debug.Log("C、D是一个点，且在AB线段上！");
            }
            else
            {
                Debug.Log("C、D是一个点，且不在AB线段上！");
            }
            return 0;
        }

        // Intersection of the infinite lines. The x and y denominators are negatives of each other
        // and are 0 for parallel lines, which gives infinite or NaN coordinates. A(0,0), B(2,2),
        // C(0,2), D(2,0) give x = -8 / -8 = 1 and y = 8 / 8 = 1.
        intersection.x = ((b.x - a.x) * (c.x - d.x) * (c.y - a.y) - c.x * (b.x - a.x) * (c.y - d.y) + a.x * (b.y - a.y) * (c.x - d.x))
            / ((b.y - a.y) * (c.x - d.x) - (b.x - a.x) * (c.y - d.y)); //交点x坐标

        intersection.y = ((b.y - a.y) * (c.y - d.y) * (c.x - a.x) - c.y * (b.y - a.y) * (c.x - d.x) + a.y * (b.x - a.x) * (c.y - d.y))
            / ((b.x - a.x) * (c.y - d.y) - (b.y - a.y) * (c.x - d.x)); //交点y坐标

        // A product of the offsets to two endpoints is at most 0 only between them, so this is a
        // bounding test on both segments, endpoints included. In the example each product is -1,
        // so 1 is returned; infinite or NaN coordinates fail the test and give -1.
        if ((intersection.x - a.x) * (intersection.x - b.x) <= 0f
            && (intersection.x - c.x) * (intersection.x - d.x) <= 0f
            && (intersection.y - a.y) * (intersection.y - b.y) <= 0f
            && (intersection.y - c.y) * (intersection.y - d.y) <= 0f)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    /// <summary>
    /// Same tests, formulas and return codes as the Vector3 overload, with x at index 0 and y at
    /// index 1; the array stays {0, 0} when 0 is returned.
    /// </summary>
    public static int GetIntersection(Vector3 a, Vector3 b, Vector3 c, Vector3 d, out float[] intersection)
    {
        intersection = new float[2] { 0, 0 };
        if (Mathf.Abs(b.y - a.y) + Mathf.Abs(b.x - a.x) + Mathf.Abs(d.y - c.y) + Mathf.Abs(d.x - c.x) == 0)
        {
            if ((c.x - a.x) + (c.y - a.y) == 0)
            {
                Debug.Log("ABCD是同一个点！");
            }
            else
            {
                Debug.Log("AB是一个点，CD是一个点，且AC不同！");
            }
            return 0;
        }
        if (Mathf.Abs(b.y - a.y) + Mathf.Abs(b.x - a.x) == 0)
        {
            if ((a.x - d.x) * (c.y - d.y) - (a.y - d.y) * (c.x - d.x) == 0)
            {
                Debug.Log("A、B是一个点，且在CD线段上！");
            }
            else
            {
                Debug.Log("A、B是一个点，且不在CD线段上！");
            }
            return 0;
        }
        if (Mathf.Abs(d.y - c.y) + Mathf.Abs(d.x - c.x) == 0)
        {
            if ((d.x - b.x) * (a.y - b.y) - (d.y - b.y) * (a.x - b.x) == 0)
            {
                Debug.Log("C、D是一个点，且在AB线段上！");
            }
            else
            {
                Debug.Log("C、D是一个点，且不在AB线段上！");
            }
            return 0;
        }

        intersection[0] = ((b.x - a.x) * (c.x - d.x) * (c.y - a.y) - c.x * (b.x - a.x) * (c.y - d.y) + a.x * (b.y - a.y) * (c.x - d.x))
            / ((b.y - a.y) * (c.x - d.x) - (b.x - a.x) * (c.y - d.y)); //交点x坐标

        intersection[1] = ((b.y - a.y) * (c.y - d.y) * (c.x - a.x) - c.y * (b.y - a.y) * (c.x - d.x) + a.y * (b.x - a.x) * (c.y - d.y))
            / ((b.x - a.x) * (c.y - d.y) - (b.y - a.y) * (c.x - d.x)); //交点y坐标

        if ((intersection[0] - a.x) * (intersection[0] - b.x) <= 0f
            && (intersection[0] - c.x) * (intersection[0] - d.x) <= 0f
            && (intersection[1] - a.y) * (intersection[1] - b.y) <= 0f
            && (intersection[1] - c.y) * (intersection[1] - d.y) <= 0f)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// 标准化函数(归一法)
    /// y=(x-min)/(max-min);
    /// 把数据统一映射到max更min之间
    /// </summary>
    /// <param name="originalValue"></param>
    /// <param name="max"></param>
    /// <param name="min"></param>
    /// <returns></returns>
    public static float Normalized(float originalValue, float max, float min = 0)
    {
        // Clamping above max keeps the result at most 1. Values at or below min, or a range whose
        // max is not above min, give 0. With max 6 and min 0, an input of 3 gives 0.5 and 9 gives
        // 1.
        if (originalValue > max)
        {
            originalValue = max;
        }
        if (originalValue - min <= 0 || max - min <= 0)
        {
            return 0;
        }
        else
        {
            return (originalValue - min) / (max - min);
        }
    }

    /// <summary>
    /// 反标准函数
    /// x= y*(max-min)+min
    /// </summary>
    /// <param name="Normalized"></param>
    /// <param name="max"></param>
    /// <param name="min"></param>
    /// <returns></returns>
    public static float NormalizedToValue(float Normalized, float max, float min)
    {
        // Not clamped, so inputs outside 0..1 land outside the range; 0.5 with max 10 and min 2
        // gives 6.
        return Normalized * (max - min) + min;
    }

    /// <summary>
    /// Returns a new shuffled list by inserting each item at a random slot from 0 to the current
    /// count; the input list is left as it was.
    /// </summary>
    public static List<T> RandomSortList<T>(List<T> ListT)
    {
        System.Random random = new System.Random();

        List<T> newList = new List<T>();
        foreach (T item in ListT)
        {
            newList.Insert(random.Next(newList.Count + 1), item);
        }
        return newList;
    }

    /// <summary>
    /// 索引列表随机
    /// </summary>
    /// <param name="mylist">要打乱的列表</param>
    /// <returns>返回打乱后的列表</returns>
    public static List<int> ListRandom(List<int> mylist)
    {
        // Shuffles in place, swapping each index with a random index anywhere in the list, and
        // returns the same instance; an empty list comes back unchanged.
        System.Random ran = new System.Random();                                                                   //随机数实例化对象
        int RandKey = 0;                                                                                      //声明交换变量
        int RandValue = 0;                                                                                    //声明交换变量
        for (int i = 0; i < mylist.Count; i++)
        {
            RandKey = ran.Next(0, mylist.Count);                                                                       //产生随机数(列表长度)
            if (RandKey != i)                                                                                      //如果不相同
            {
                RandValue = mylist[i];                                                                             //随机交换
                mylist[i] = mylist[RandKey];                                                                       //随机交换
                mylist[RandKey] = RandValue;                                                                       //随机交换
            }
        }
        return mylist;                                                                                             //返回结果
    }
}
