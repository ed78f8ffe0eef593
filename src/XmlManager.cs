using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Lazily created singleton. Data files are read from Resources/Xml, one element per row and
/// attributes as columns. Save data lives in SaveData.xml under Application.persistentDataPath,
/// copied from the shipped template Xml/SaveData when missing; a save path is element names
/// under the root joined by '/', e.g. "HintData/Stage_01/Hint_01".
/// </summary>
public class XmlManager
{
    // singleton
    private static XmlManager _instance;
    public static XmlManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new XmlManager();
            }

            return _instance;
        }
    }

    private static readonly string SAVE_FILE_NAME = "SaveData.xml";

    private Dictionary<string, XmlDocument> data_dic = new Dictionary<string, XmlDocument>();

    // The save document is kept with the file it came from, so a new persistentDataPath loads its
    // own file.
    private XmlDocument saveData_doc;
    private string saveData_path;

    public int GetPuzzleDataCount(string table)
    {
        return GetRows("PuzzleData", table).Count;
    }

    public string LoadPuzzleDataByIndex(string table, int index, string attribute)
    {
        return LoadDataByIndex("PuzzleData", table, index, attribute);
    }

    public int GetAskPopupDataCount()
    {
        return GetRows("AskPopupData", "AskPopup").Count;
    }

    // The message in the current language, or with button "FirstBtn" or "SecondBtn" that button's
    // label, kept in the row's child element of that name.
    public string LoadAskPopupDataByIndex(int index, string button = null)
    {
        XmlElement row = (XmlElement)GetRows("AskPopupData", "AskPopup")[index];
        return (button == null ? row : row[button]).GetAttribute(UserData.language.ToString());
    }

    public int GetItemDataCount(string table)
    {
        return GetRows("ItemData", table).Count;
    }

    public string LoadItemDataByIndex(string table, int index, string attribute)
    {
        return LoadDataByIndex("ItemData", table, index, attribute);
    }

    public int GetObjDataCount()
    {
        return GetRows("ObjData", "Obj").Count;
    }

    public string LoadObjDataByIndex(int index, string attribute)
    {
        return LoadDataByIndex("ObjData", "Obj", index, attribute);
    }

    public int GetQuestDataCount()
    {
        return GetRows("QuestData", "Quest").Count;
    }

    public string LoadQuestDataByIndex(int index, string attribute)
    {
        return LoadDataByIndex("QuestData", "Quest", index, attribute);
    }

    /// <summary>
    /// The current scene's story lines in data order, in the current language. A line with an
    /// empty Stage (a story item's) belongs to every scene.
    /// </summary>
    public List<StoryData> LoadStoryDatas()
    {
        List<StoryData> storyDatas = new List<StoryData>();
        string scene_name = LoadingSceneManager.GetCurrentSceneName();
        string language = UserData.language.ToString();

        foreach (XmlElement row in GetRows("StoryData", "Story"))
        {
            string stage = row.GetAttribute("Stage");
            if (stage.Length == 0 || stage.Equals(scene_name))
            {
                StoryData storyData = new StoryData();
                storyData.tag = row.GetAttribute("Tag");
                storyData.name = row.GetAttribute("Name");
                storyData.data = row.GetAttribute(language);
                storyDatas.Add(storyData);
            }
        }

        return storyDatas;
    }

    // Counts the child elements of the element at path.
    public int GetSaveDataCount(string path)
    {
        return GetSaveNode(path).SelectNodes("*").Count;
    }

    // An absent attribute reads as string.Empty.
    public string LoadSavedData(string path, string attribute)
    {
        return GetSaveNode(path).GetAttribute(attribute);
    }

    // Writes the file at once.
    public void SaveData(string path, string attribute, string value)
    {
        GetSaveNode(path).SetAttribute(attribute, value);
        saveData_doc.Save(saveData_path);
    }

    private XmlNodeList GetRows(string file, string table)
    {
        XmlDocument doc;
        if (data_dic.TryGetValue(file, out doc) == false)
        {
            doc = new XmlDocument();
            doc.LoadXml(Resources.Load<TextAsset>("Xml/" + file).text);
            data_dic.Add(file, doc);
        }

        return doc.DocumentElement.SelectNodes(table);
    }

    // An absent attribute reads as string.Empty.
    private string LoadDataByIndex(string file, string table, int index, string attribute)
    {
        return ((XmlElement)GetRows(file, table)[index]).GetAttribute(attribute);
    }

    private XmlElement GetSaveNode(string path)
    {
        string filePath = Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
        if (saveData_doc == null || saveData_path != filePath || File.Exists(filePath) == false)
        {
            // First run: start from the template.
            if (File.Exists(filePath) == false)
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(filePath, Resources.Load<TextAsset>("Xml/SaveData").text);
            }

            saveData_doc = new XmlDocument();
            saveData_doc.Load(filePath);
            saveData_path = filePath;
        }

        return (XmlElement)saveData_doc.DocumentElement.SelectSingleNode(path);
    }
}
