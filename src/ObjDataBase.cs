using System.Collections.Generic;

/// <summary>
/// Lazily created singleton holding one message per object or item name, flagged as shown on
/// success (true) or on failure (false). GetMessage throws KeyNotFoundException for unknown names.
/// </summary>
public class ObjDataBase
{
    // singleton
    private static ObjDataBase _instance;
    public static ObjDataBase instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ObjDataBase();
            }

            return _instance;
        }
    }

    private Dictionary<string, bool> flag_dic = new Dictionary<string, bool>();
    private Dictionary<string, string> message_dic = new Dictionary<string, string>();

    public bool IsExistMessage(string name, bool b_success)
    {
        bool flag;
        return flag_dic.TryGetValue(name, out flag) && flag == b_success;
    }

    // The message in the language current at LoadData.
    public string GetMessage(string name)
    {
        return message_dic[name];
    }

    // Loads the data; runs again for each stage.
    public void LoadData()
    {
        flag_dic.Clear();
        message_dic.Clear();

        string language = UserData.language.ToString();
        for (int i = 0, count = XmlManager.instance.GetObjDataCount(); i < count; i++)
        {
            string name = XmlManager.instance.LoadObjDataByIndex(i, "Name");
            flag_dic.Add(name, bool.Parse(XmlManager.instance.LoadObjDataByIndex(i, "Flag")));
            message_dic.Add(name, XmlManager.instance.LoadObjDataByIndex(i, language));
        }
    }
}
