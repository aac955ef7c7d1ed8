/*
 * Static helpers used across the game: hex colour parsing, a timestamp derived from the startup
 * clock, an in-place shuffle, Base64 of UTF-8 text, random names and weighted index picks. All
 * randomness goes through UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 工具类
/// </summary>
public static class Tool
{
    /// <summary>
    /// "#RRGGBB" 转颜色
    /// </summary>
    public static Color HexadecimalToColor(string hex)
    {
        // Reads the six hex digits after the first character, so "#282828" gives 0x282828. A
        // string shorter than seven characters throws.
        int rgb = Convert.ToInt32(hex.Substring(1, 6), 16);
        // Each byte is scaled to 0..1; for example 0x28 (40) becomes 40/255 ≈ 0.157. The
        // three-argument Color leaves alpha at 1.
        return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
    }

    /// <summary>
    /// Set once when Tool is first used. Later readings only add elapsed real time, so a clock
    /// change during the session does not move GetCurTime.
    /// </summary>
    private static readonly int startTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (int)Time.realtimeSinceStartup;

    /// <summary>
    /// 当前时间戳（秒）：启动时的时间戳加启动以来的秒数（Time.realtimeSinceStartup）
    /// </summary>
    public static int GetCurTime()
    {
        return startTime + (int)Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 原地打乱顺序（List或数组）
    /// </summary>
    public static void SortRandom<T>(IList<T> list)
    {
        // Fisher–Yates shuffle: each position from the end swaps with a random one at or before
        // it. For three items, i=2 picks j in 0..2, then i=1 picks j in 0..1, because the int
        // Random.Range excludes its maximum.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    public static string getBase64ByString(string str)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
    }

    /// <summary>
    /// 随机中文姓名
    /// </summary>
    public static string GetChineseName()
    {
        string xing = "王李张刘陈杨黄赵吴周徐孙马朱胡郭何林高罗";
        string ming = "伟芳娜敏静丽强磊军洋勇艳杰娟涛明超秀霞平刚英华玉兰红建国";
        return xing[Random.Range(0, xing.Length)] + "" + ming[Random.Range(0, ming.Length)] + ming[Random.Range(0, ming.Length)];
    }

    /// <summary>
    /// 按权重随机下标，如{45,45,10}
    /// </summary>
    public static int GetRandomIndexByWeight(int[] weights)
    {
        int sum = 0;
        foreach (int weight in weights)
        {
            sum += weight;
        }
        // value runs from 0 to sum-1. With {45,45,10}, values 0–44 return 0, 45–89 return 1 and
        // 90–99 return 2.
        int value = Random.Range(0, sum);
        for (int i = 0; i < weights.Length; i++)
        {
            value -= weights[i];
            if (value < 0)
            {
                return i;
            }
        }
        // Reached when all weights are zero, since value stays 0 and is never below 0. An empty
        // array gives -1.
        return weights.Length - 1;
    }
}
