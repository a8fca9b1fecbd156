/*
 * Pools instantiated prefabs by their Resources path. CreateNoCache records each new object's
 * path; Recycle with isCache files the object under that path, and Create pops from that list
 * before instantiating. Objects created elsewhere have no recorded path and are destroyed on
 * Recycle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池: 按 Resources 路径回收, 再次 Create 时先用回收的
/// </summary>
public class PPPPool
{
    static Dictionary<string, List<GameObject>> dicPool = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Reference equality keeps lookups independent of Unity's destroyed-object equality, so
    /// removing a destroyed object still finds its entry.
    /// </summary>
    static Dictionary<GameObject, string> dicPath = new Dictionary<GameObject, string>(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// 先取回收的同路径对象, 没有再实例化; 放到 parent 下, isActive 为激活状态
    /// </summary>
    public static GameObject Create(string path, Transform parent, bool isActive)
    {
        List<GameObject> list;
        if (dicPool.TryGetValue(path, out list))
        {
            while (list.Count > 0)
            {
                // Taking from the end means the most recently recycled object is reused first.
                GameObject obj = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                // 换场景后已销毁的不要
                if (obj != null)
                {
                    return place(obj, parent, isActive);
                }
                // A destroyed entry is dropped from both tables, and the search continues with the
                // next one.
                dicPath.Remove(obj);
            }
        }
        return CreateNoCache(path, parent, isActive);
    }

    /// <summary>
    /// 不用回收的对象, 总是新实例化
    /// </summary>
    public static GameObject CreateNoCache(string path, Transform parent, bool isActive)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("PPPPool: 找不到预制体 " + path);
            return null;
        }
        GameObject obj = Object.Instantiate(prefab);
        dicPath[obj] = path;
        return place(obj, parent, isActive);
    }

    static GameObject place(GameObject obj, Transform parent, bool isActive)
    {
        obj.transform.SetParent(parent, false);
        obj.SetActive(isActive);
        return obj;
    }

    /// <summary>
    /// 立刻移出父物体并隐藏; isCache 为真时留给同路径的 Create, 否则 (或不是池里建的) 销毁
    /// </summary>
    public static void Recycle(GameObject obj, bool isCache)
    {
        // Detaching to the scene root keeps the pooled object from being destroyed along with its
        // old parent.
        obj.transform.SetParent(null, false);
        obj.SetActive(false);
        string path;
        if (isCache && dicPath.TryGetValue(obj, out path))
        {
            if (!dicPool.ContainsKey(path))
            {
                dicPool[path] = new List<GameObject>();
            }
            // This check stops an object recycled twice from being handed out to two callers.
            if (!dicPool[path].Contains(obj))
            {
                dicPool[path].Add(obj);
            }
            return;
        }
        dicPath.Remove(obj);
        Object.Destroy(obj);
    }

    // 回收全部子物体
    public static void RecycleChilds(GameObject obj)
    {
        // Iterates backward because each Recycle detaches a child, which shifts the later indices.
        for (int i = obj.transform.childCount - 1; i >= 0; i--)
        {
            Recycle(obj.transform.GetChild(i).gameObject, true);
        }
    }
}
