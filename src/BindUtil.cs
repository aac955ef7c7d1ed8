/*
 * Keeps two static registries that map prefab path strings to Types: one for view window classes
 * and one for text-setting classes. Binding a path a second time logs an error and keeps the first
 * type. A lookup of a path that was never bound logs an error and returns null, so binding has to
 * happen before lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BindUtil
{
    /// <summary>
    /// Static and process-wide; nothing here removes or replaces entries.
    /// </summary>
    private static Dictionary<string, Type> _prefabAndViewScriptMap = new Dictionary<string, Type>();
    private static Dictionary<string, Type> _prefabAndTextScriptMap = new Dictionary<string, Type>();

    /// <summary>
    /// 绑定预制体路径 和ui窗口类的关系
    /// </summary>
    public static void BindView(string path, Type type)
    {

        if (!_prefabAndViewScriptMap.ContainsKey(path))
            _prefabAndViewScriptMap.Add(path, type);
        else
        {
            Debug.LogError("当前数据中已存在路径:" + path + "/" + type.Name);
        }
    }
    /// <summary>
    /// 绑定prefab路径 和设置text的类型
    /// </summary>
    public static void BindText(string path, Type type)
    {
        if (!_prefabAndTextScriptMap.ContainsKey(path))
            _prefabAndTextScriptMap.Add(path, type);
        else
        {
            Debug.LogError("当前text数据中已存在路径:" + path);
        }
    }

    /// <summary>
    /// 根据预制体路径获取到对应的ui窗口类型
    /// </summary>
    public static Type GetViewType(string path)
    {
        if (_prefabAndViewScriptMap.ContainsKey(path))
        {
            return _prefabAndViewScriptMap[path];
        }
        Debug.LogError("当前数据中未包含路径:" + path);
        // Callers get null for unbound paths and must check it before use.
        return null;
    }
    /// <summary>
    /// 获取text对应的类型
    /// </summary>
    public static Type GetTextType(string path)
    {
        if (_prefabAndTextScriptMap.ContainsKey(path))
        {
            return _prefabAndTextScriptMap[path];
        }
        Debug.LogError("当前text数据中未包含路径:" + path);
        return null;
    }
}
