/*
 * Static helpers used across the program for logging, platform checks, byte and file-text
 * conversion, renderer and visibility changes, timed callbacks, and reflection or JSON copying.
 * Two static tables hold state between calls: one keeps objects hidden by name, the other keeps
 * first-seen member values per object.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

/// <summary>
/// 常用工具方法
/// </summary>
public static class PPP
{
    /// <summary>
    /// Socket 命令: 主命令 + 子命令, 按值比较, 可作字典的键
    /// </summary>
    public class TCP_Command
    {
        public int iMainCmd;
        public int iSubCmd;

        public TCP_Command(int main, int sub)
        {
            iMainCmd = main;
            iSubCmd = sub;
        }

        public override bool Equals(object obj)
        {
            TCP_Command cmd = obj as TCP_Command;
            // Value equality lets the new TCP_Command built in dispatch find listeners that were
            // stored under a different instance.
            return cmd != null && cmd.iMainCmd == iMainCmd && cmd.iSubCmd == iSubCmd;
        }

        public override int GetHashCode()
        {
            // Equal commands give equal hashes; for example, main 2 and sub 3 gives 2*65536+3 =
            // 131075.
            return iMainCmd * 65536 + iSubCmd;
        }
    }

    /// <summary>
    /// Maps a name to the object that showModel hid. GameObject.Find skips inactive objects, so
    /// this table is how hidden objects are found again.
    /// </summary>
    static Dictionary<string, GameObject> dicHideModel = new Dictionary<string, GameObject>();
    /// <summary>
    /// ConditionalWeakTable keys on object identity and does not keep the key alive, so recorded
    /// originals go away with their object.
    /// </summary>
    static ConditionalWeakTable<object, Dictionary<string, object>> dicOriginal = new ConditionalWeakTable<object, Dictionary<string, object>>();

    public static void pppShow(bool isError, object msg = null)
    {
        if (msg == null)
        {
            msg = "null";
        }
        if (isError)
        {
            Debug.LogError(msg);
        }
        else
        {
            Debug.Log(msg);
        }
    }

    public static bool isEditor()
    {
        return Application.isEditor;
    }

    public static bool isMac()
    {
        return Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer;
    }

    public static bool isWindows()
    {
        return Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer;
    }

    /// <summary>
    /// 把 path 下所有 .cs 文件的换行统一: isLF 为真用 \n, 否则用 \r\n
    /// </summary>
    public static void changeAllTextNewLine(string path, bool isLF)
    {
        foreach (string file in Directory.GetFiles(path, "*.cs", SearchOption.AllDirectories))
        {
            // Latin1 逐字节对应, 只动换行字节, 其余 (含 BOM) 不变
            string text = Encoding.Latin1.GetString(File.ReadAllBytes(file));
            // Normalizing to \n first stops \r\n from becoming \r\r\n in the second pass, and a
            // lone \r is treated as a newline too.
            string str = text.Replace("\r\n", "\n").Replace("\r", "\n");
            if (!isLF)
            {
                str = str.Replace("\n", "\r\n");
            }
            // Files already in the target form are not rewritten.
            if (str != text)
            {
                File.WriteAllBytes(file, Encoding.Latin1.GetBytes(str));
            }
        }
    }

    // 物体及子物体的渲染器换成 Resources 里的材质
    public static void changeMaterial(GameObject obj, string name)
    {
        Material mat = Resources.Load<Material>(name);
        foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true))
        {
            r.material = mat;
        }
    }

    public static void changeMtColor(GameObject obj, Color color)
    {
        foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true))
        {
            // r.material gives each renderer its own material instance, so the color change does
            // not touch the shared asset.
            r.material.color = color;
        }
    }

    // 换贴图: 渲染器第 index 个材质的主贴图
    public static void changeTieTu(GameObject obj, string texturePath, int index)
    {
        Texture tex = Resources.Load<Texture>(texturePath);
        foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true))
        {
            // Renderers with fewer than index+1 materials are left alone; for example, index 1
            // skips a renderer that has one material.
            if (index < r.materials.Length)
            {
                r.materials[index].mainTexture = tex;
            }
        }
    }

    /// <summary>
    /// 显示/隐藏名为 name 的物体; 隐藏的记下来, 之后 GameObject.Find 找不到也能再显示
    /// </summary>
    public static void showModel(bool isShow, string name)
    {
        GameObject obj;
        // A cached object that has since been destroyed compares equal to null, so the lookup
        // falls back to GameObject.Find.
        if (!dicHideModel.TryGetValue(name, out obj) || obj == null)
        {
            obj = GameObject.Find(name);
        }
        if (obj == null)
        {
            return;
        }
        obj.SetActive(isShow);
        if (isShow)
        {
            // Showing drops the cache entry, and a later hide finds the now active object by name
            // again.
            dicHideModel.Remove(name);
        }
        else
        {
            dicHideModel[name] = obj;
        }
    }

    /// <summary>
    /// 每隔 seconds 秒调用 act(序号), 共 count 次; 回调所属的对象销毁后停止
    /// </summary>
    public static void DelayLoop(uint count, float seconds, Action<uint> act)
    {
        PPPRunner.Instance.StartCoroutine(delayLoop(count, seconds, act));
    }

    static IEnumerator delayLoop(uint count, float seconds, Action<uint> act)
    {
        for (uint i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(seconds);
            // If act belongs to a UnityEngine.Object that has been destroyed, the bool check fails
            // and the loop ends. The first call comes after one wait, so count 3 with seconds 1
            // calls act(0), act(1) and act(2) at about 1, 2 and 3 seconds.
            if (act.Target is UnityEngine.Object && !(act.Target as UnityEngine.Object))
            {
                yield break;
            }
            act(i);
        }
    }

    /// <summary>
    /// 第一次调用时记下 obj 的属性 (或字段) 值, 之后都返回记下的值
    /// </summary>
    public static object getPropertyOriginal(object obj, string property)
    {
        Dictionary<string, object> dic = dicOriginal.GetOrCreateValue(obj);
        object value;
        if (!dic.TryGetValue(property, out value))
        {
            PropertyInfo info = obj.GetType().GetProperty(property);
            // Properties are tried first, then public fields. The value recorded is whatever the
            // member holds on the first call for that object and name.
            value = info != null ? info.GetValue(obj) : obj.GetType().GetField(property).GetValue(obj);
            dic[property] = value;
        }
        return value;
    }

    // 用 JSON 深拷贝, 保留运行时类型
    public static T CloneWithJson<T>(T obj)
    {
        if (obj == null)
        {
            return default(T);
        }
        // Deserializing to obj.GetType() rather than to T keeps a derived object's own fields,
        // even when T is a base type.
        return (T)JsonMapper.ToObject(JsonMapper.ToJson(obj), obj.GetType());
    }

    public static byte[] getByteWithStr(string str)
    {
        return Encoding.UTF8.GetBytes(str);
    }

    // isSkipBOM: 去掉开头的 UTF-8 BOM
    public static string getStringWithByte(byte[] data, bool isSkipBOM = false)
    {
        string str = Encoding.UTF8.GetString(data);
        // TrimStart removes every leading U+FEFF, not just one.
        return isSkipBOM ? str.TrimStart('\uFEFF') : str;
    }

    // 从 src[srcOffset] 复制 length 个字节到 dst[dstOffset]
    public static void memcpy(byte[] dst, byte[] src, int length, int dstOffset, int srcOffset)
    {
        // The argument order here puts the destination first, unlike Array.Copy, which throws when
        // a range runs past either array.
        Array.Copy(src, srcOffset, dst, dstOffset, length);
    }

    public static T addComponent<T>(GameObject obj) where T : Component
    {
        // An existing component is returned, so repeated calls never stack duplicates.
        T com = obj.GetComponent<T>();
        if (com == null)
        {
            com = obj.AddComponent<T>();
        }
        return com;
    }
}
