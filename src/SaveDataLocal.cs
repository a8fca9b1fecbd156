/*
 * Keeps one SaveData loaded from savedata.json under the persistent data path. Instance reloads
 * from disk when that path changes, and save rewrites the whole file from memory. Callers change
 * saveData directly and must call save for the changes to last.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 本地存档: Application.persistentDataPath/savedata.json
/// </summary>
public class SaveDataLocal
{
    public class SaveData
    {
        public bool isSaveLocal;
        public string strAccount;
        public string strPassword;
        public List<string> listCameraIDYuShe = new List<string>();   // 预设的摄像头
    }

    static SaveDataLocal _instance;
    public static SaveDataLocal Instance
    {
        get
        {
            // 存档目录变了就重新读
            if (_instance == null || _instance.strPath != getPath())
                _instance = new SaveDataLocal();
            return _instance;
        }
    }

    public SaveData saveData;
    string strPath;

    SaveDataLocal()
    {
        strPath = getPath();
        // A missing file gives defaults; a file without the list leaves it null, and the next line
        // replaces it.
        saveData = File.Exists(strPath) ? JsonMapper.ToObject<SaveData>(File.ReadAllText(strPath)) : new SaveData();
        if (saveData.listCameraIDYuShe == null)
            saveData.listCameraIDYuShe = new List<string>();
    }

    static string getPath()
    {
        return Path.Combine(Application.persistentDataPath, "savedata.json");
    }

    public void save()
    {
        // Creates the folder if it does not exist, so the write cannot fail for a missing
        // directory.
        Directory.CreateDirectory(Path.GetDirectoryName(strPath));
        File.WriteAllText(strPath, JsonMapper.ToJson(saveData));
    }
}
