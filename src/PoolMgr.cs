/*
 * Keeps inactive GameObjects in lists keyed by prefab name so they can be reused instead of
 * reloaded. initPool preloads them, OutPool hands one out or loads a new one when none is stored,
 * and JoinPool deactivates an object and records it under a name derived from its own. Every newly
 * loaded object gets a component from BindUtil whose setup methods run in a fixed order.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolMgr:NormalSingleton<PoolMgr>
{
    /// <summary>
    /// The key is the bare prefab name; the load path adds the pool folder prefix.
    /// </summary>
    private Dictionary<string,List<GameObject>> pools;
    private static PoolMgr instance;
    
    public PoolMgr()
    {
        pools= new Dictionary<string, List<GameObject>>();
    }

    public void init()
    {
        // Replaces the dictionary, so objects pooled before this call are no longer tracked.
        pools = new Dictionary<string, List<GameObject>>();
    }

    /// <summary>
    /// 获取 并 装载
    /// </summary>
    /// <param name="objName">预制体名称</param>
    /// <param name="parent">装载位置</param>
    /// <returns></returns>
    public GameObject OutPool(string objName, Transform parent)
    {
        //如果池中有该预制物体 则直接出池 否则实例化预制物体
        string path = Paths.POOL_FOLDER + objName;

        if (pools.ContainsKey(objName) && pools[objName].Count >0)
        {
            // Takes the first stored object; removing it before the null check keeps a destroyed
            // entry from being returned again.
            GameObject obj = pools[objName][0];
            pools[objName].Remove(obj);
            // Unity reports destroyed objects as null, so a fresh copy is loaded and set up in its
            // place.
            if (obj == null)
            {
                obj = NormalSingleton<LoadMgr>.Instance.LoadPrefab(path, parent);
                //动态挂载组件
                PoolBase p = obj.AddComponent(BindUtil.GetViewType(path)) as PoolBase;
                if (p != null)
                {
                     p.InitUI();
                     p.InitBtn();
                     p.RegisterEvent();
                     p.Init();
                }
                else
                {
                     Debug.LogError("当前添加脚本未继承自PoolBase");
                }
                   
            }
            // Reparented before activation so it appears under the caller's parent.
            obj.transform.SetParent(parent);
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(true);
            return obj;
        }
        else
        {
            GameObject ob = NormalSingleton<LoadMgr>.Instance.LoadPrefab(path, parent);
            PoolBase p = ob.AddComponent(BindUtil.GetViewType(path)) as PoolBase;
            if (p != null)
            {
                 p.InitUI();
                 p.InitBtn();
                 p.RegisterEvent();
                 p.Init();
            }
            else
            {
                 Debug.LogError("当前添加脚本未继承自PoolBase");
            }
            ob.transform.localScale = Vector3.one;
            ob.transform.localPosition = Vector3.zero;
            return ob;
        }
       
    }

    /// <summary>
    /// 初始化一个预制物体到对象池中
    /// </summary>
    /// <param name="name"></param>
    /// <param name="parent"></param>
    public void initPool(string name,Transform parent,int count)
    {
        // A count of zero or less preloads nothing.
        for (int i = 0; i < count; i++)
        {
            GameObject obj = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.POOL_FOLDER+name, parent);
            PoolBase p = obj.AddComponent(BindUtil.GetViewType(Paths.POOL_FOLDER+name)) as PoolBase;
            if (p != null)
            {
                 p.InitUI();
                 p.InitBtn();
                 p.RegisterEvent();
                 p.Init();
            }
            else
            {
                 Debug.LogError("当前添加脚本未继承自PoolBase");
            }
            // Preloaded objects stay inactive until OutPool hands them out.
            obj.SetActive(false);
            if (pools.ContainsKey(name))
            { 
                pools[name].Add(obj);
            }
            else
            {
                pools.Add(name, new List<GameObject> { obj });
            }
        }
    }

   
    /// <summary>
    /// 入池
    /// </summary>
    /// <param name="obj">对象池中的Unity游戏对象</param>
    public void JoinPool(GameObject obj,Transform parent = null)
    {
        obj.SetActive(false);
        obj.transform.SetParent(parent == null?obj.transform.parent:parent);
        //转化成游戏对象加载路径
        string objName = obj.name.Substring(0,obj.name.Length-7);
        if (pools.ContainsKey(objName))
        {
            // An object already in the list is not added twice.
            if (pools[objName].Contains(obj))
            {
                obj.transform.SetParent(parent);
            }
            else
            {
                pools[objName].Add(obj);
            }
                
        }
        else
        {
            pools.Add(objName, new List<GameObject> { obj });
        }

    }

}
