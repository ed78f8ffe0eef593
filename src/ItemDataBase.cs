using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazily created singleton that does not depend on a scene. LoadData must run before the lookups;
/// GetItem, GetNoteData and GetDismantleData_resultItem throw KeyNotFoundException for unknown names.
/// </summary>
public class ItemDataBase
{
    // singleton
    private static ItemDataBase _instance;
    public static ItemDataBase instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ItemDataBase();
            }

            return _instance;
        }
    }

    private Dictionary<string, Item> item_dic = new Dictionary<string, Item>();
    private Dictionary<int, string> itemName_dic = new Dictionary<int, string>();
    private Dictionary<string, string> noteData_dic = new Dictionary<string, string>();
    // Key: the recipe's item names sorted and joined by ','.
    private Dictionary<string, string> combineData_dic = new Dictionary<string, string>();
    private Dictionary<string, string> dismantleData_dic = new Dictionary<string, string>();

    public bool IsExistItem(string name)
    {
        return item_dic.ContainsKey(name);
    }

    public Item GetItem(string name)
    {
        return item_dic[name];
    }

    public Sprite GetItemSprite(string name)
    {
        return Resources.Load<Sprite>("Sprites/Items/" + name);
    }

    // Ids are unique.
    public Sprite GetItemSprite(int id)
    {
        return GetItemSprite(itemName_dic[id]);
    }

    /// <summary>
    /// The result of the recipe holding exactly these names in any order, else string.Empty.
    /// </summary>
    public string GetCombineData_resultItem(string[] names)
    {
        string result;
        if (combineData_dic.TryGetValue(GetCombineKey(names), out result))
        {
            return result;
        }

        return string.Empty;
    }

    public bool IsExistDismantleData(string name)
    {
        return dismantleData_dic.ContainsKey(name);
    }

    // Comma-separated item names.
    public string GetDismantleData_resultItem(string name)
    {
        return dismantleData_dic[name];
    }

    // A Note item's text in the language current at LoadData.
    public string GetNoteData(string name)
    {
        return noteData_dic[name];
    }

    // Loads the data; runs again for each stage.
    public void LoadData()
    {
        item_dic.Clear();
        itemName_dic.Clear();
        noteData_dic.Clear();
        combineData_dic.Clear();
        dismantleData_dic.Clear();

        XmlManager xml = XmlManager.instance;
        for (int i = 0, count = xml.GetItemDataCount("Item"); i < count; i++)
        {
            Item item = new Item();
            item.id = int.Parse(xml.LoadItemDataByIndex("Item", i, "Id"));
            item.name = xml.LoadItemDataByIndex("Item", i, "Name");
            item.type = (ItemType)Enum.Parse(typeof(ItemType), xml.LoadItemDataByIndex("Item", i, "Type"));

            item_dic.Add(item.name, item);
            itemName_dic.Add(item.id, item.name);
        }

        string language = UserData.language.ToString();
        for (int i = 0, count = xml.GetItemDataCount("Note"); i < count; i++)
        {
            noteData_dic.Add(xml.LoadItemDataByIndex("Note", i, "Name"), xml.LoadItemDataByIndex("Note", i, language));
        }

        for (int i = 0, count = xml.GetItemDataCount("Combine"); i < count; i++)
        {
            string[] names = xml.LoadItemDataByIndex("Combine", i, "Items").Split(',');
            combineData_dic.Add(GetCombineKey(names), xml.LoadItemDataByIndex("Combine", i, "Result"));
        }

        for (int i = 0, count = xml.GetItemDataCount("Dismantle"); i < count; i++)
        {
            dismantleData_dic.Add(xml.LoadItemDataByIndex("Dismantle", i, "Name"), xml.LoadItemDataByIndex("Dismantle", i, "Result"));
        }
    }

    private string GetCombineKey(string[] names)
    {
        string[] sorted = (string[])names.Clone();
        Array.Sort(sorted, StringComparer.Ordinal);
        return string.Join(",", sorted);
    }
}
