// The start: does Unity's part and no more. It builds, in code, the objects that the first scenes would hold,
// loads SceneLogin and steps frames until Application.Quit, or for the seconds given on the command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    static Dictionary<string, Type> types;

    /// <summary>
    /// Builds "name[:Type,Type]" with the children in spec, e.g. "txtMsg:Text btnOK:Button a/b:Image"; a path
    /// makes the missing objects on its way.
    /// </summary>
    public static GameObject Tree(string name, string spec = "")
    {
        types ??= new[] { typeof(GameObject), typeof(UnityEngine.UI.Text), typeof(PPP), typeof(UniversalMediaPlayer) }
            .SelectMany(t => t.Assembly.GetTypes()).Where(t => t.IsPublic).GroupBy(t => t.Name)
            .ToDictionary(g => g.Key, g => g.First());
        GameObject root = Part(null, name);
        foreach (string part in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            Transform parent = root.transform;
            string[] steps = part.Split('/');
            for (int i = 0; i < steps.Length - 1; i++)
            {
                parent = parent.Find(steps[i]) ?? Part(parent, steps[i]).transform;
            }
            Part(parent, steps[steps.Length - 1]);
        }
        return root;
    }

    static GameObject Part(Transform parent, string part)
    {
        string[] nameTypes = part.Split(':');
        GameObject go = new GameObject(nameTypes[0]);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        foreach (string type in nameTypes.Skip(1).SelectMany(t => t.Split(',')))
        {
            go.AddComponent(types[type]);
        }
        return go;
    }

    /// <summary>A scene that logs its name when it is built: a DialogMgr, the root and what more adds.</summary>
    public static void AddScene(string name, string root, string spec = "", Action more = null)
    {
        Player.AddScene(name, () =>
        {
            Debug.Log("scene: " + name);
            Tree("DialogMgr:DialogMgr");
            Tree(root, spec);
            more?.Invoke();
        });
    }

    /// <summary>A prefab for Resources, named after the path's last part.</summary>
    public static void AddPrefab(string path, string spec = "")
    {
        Player.AddPrefab(path, () => Tree(path.Substring(path.LastIndexOf('/') + 1), spec));
    }

    public static void Register()
    {
        AddScene("SceneLogin", "UIRootLogin:UIRootLogin", "inputAccount:InputField inputPassword:InputField " +
            "btnSignIn:Button btnQuit:Button togJiZhu:Toggle btnClearLineEnd:Button");
        AddScene("SceneLoading", "SceneLoading:SceneLoading", "SliderProgress:Slider imgJindu:Image btnBack:Button btnQuit:Button");
        AddScene("SceneSerialNumber", "SceneSerialNumber:UIRootSceneSerialNumber");
        AddPrefab(UIDialog.SingleBtnDialog, "txtMsg:Text btnOK:Button");
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : float.MaxValue;
        Scenes.Register();
        Player.LoadFirstScene("SceneLogin");
        Player.RunUntil(() => Player.quitRequested, seconds);
        return 0;
    }
}
