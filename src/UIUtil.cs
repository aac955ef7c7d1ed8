/*
 * Looks up UIUtilData wrappers for child UI objects by name and caches them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIUtil : MonoBehaviour
{
    Dictionary<string, UIUtilData> _datas;

    /// <summary>
    /// Must run before Get. It adds only direct children, and two children with the same name make
    /// Add throw.
    /// </summary>
    public void Init()
    {
        _datas = new Dictionary<string, UIUtilData>();
        foreach (RectTransform rectTrans in transform.GetComponent<RectTransform>())
        {
            _datas.Add(rectTrans.name, new UIUtilData(rectTrans));
        }
    }

    /// <summary>
    /// 获取自身
    /// </summary>
    public UIUtilData Self
    {
        get { return new UIUtilData(GetComponent<RectTransform>()); }
    }

    public UIUtilData Get(string name)
    {
        if (_datas.ContainsKey(name))
        {
            return _datas[name];
        }

        // Names not yet cached are resolved as Find paths such as "Panel/Close" and cached under
        // that path.
        Transform trans = transform.Find(name);

        if (trans == null)
        {
            Debug.LogError("无法按照路径查找到物体，路径：" + name);
            return null;
        }

        _datas.Add(name, new UIUtilData(trans.GetComponent<RectTransform>()));
        return _datas[name];
    }
}
