using System;
using System.Globalization;
using UnityEngine;

public enum StageState
{
    Lock,
    NeedOpenEffect,
    Open,
    Clear
}

/// <summary>
/// In the order of UI_Option's languages array; each name is also a text column of the data.
/// </summary>
public enum Language
{
    Korean,
    English,
    Japanese,
    Chinese_Traditional,
    Chinese_Simplified,
    French,
    German,
    Spanish,
    Portuguese,
    Russian
}

/// <summary>
/// The player's saved data. LoadData must run first; every setter writes the save file at once.
/// </summary>
public static class UserData
{
    private static int m_coin;
    private static int m_ticket;
    private static int m_shield;
    private static int m_sherlock;
    private static int m_godHand;
    private static Language m_language;
    private static bool m_onBgm;
    private static bool m_onEffect;
    private static AttendanceData m_attendanceData;

    private static event vv_Handler coinCount_handler;
    private static event vv_Handler ticketCount_handler;

    public static int coin
    {
        get { return m_coin; }
        set
        {
            m_coin = value;
            Save("Coin", value.ToString());
            if (coinCount_handler != null)
            {
                coinCount_handler();
            }
        }
    }

    public static int ticket
    {
        get { return m_ticket; }
        set
        {
            m_ticket = value;
            Save("Ticket", value.ToString());
            if (ticketCount_handler != null)
            {
                ticketCount_handler();
            }
        }
    }

    public static int shield
    {
        get { return m_shield; }
        set
        {
            m_shield = value;
            Save("Shield", value.ToString());
        }
    }

    // Hint items.
    public static int sherlock
    {
        get { return m_sherlock; }
        set
        {
            m_sherlock = value;
            Save("Sherlock", value.ToString());
        }
    }

    public static int godHand
    {
        get { return m_godHand; }
        set
        {
            m_godHand = value;
            Save("GodHand", value.ToString());
        }
    }

    public static Language language
    {
        get { return m_language; }
        set
        {
            m_language = value;
            Save("Language", value.ToString());
        }
    }

    // A toggle is heard at once when an AudioManager is in the scene.
    public static bool onBgm
    {
        get { return m_onBgm; }
        set
        {
            m_onBgm = value;
            Save("Bgm", value.ToString());
            if (AudioManager.instance != null)
            {
                AudioManager.instance.OnBgm(value);
            }
        }
    }

    public static bool onEffect
    {
        get { return m_onEffect; }
        set
        {
            m_onEffect = value;
            Save("Effect", value.ToString());
            if (AudioManager.instance != null)
            {
                AudioManager.instance.OnEffect(value);
            }
        }
    }

    public static AttendanceData attendanceData
    {
        get { return m_attendanceData; }
        set
        {
            m_attendanceData = value;
            Save("AttendanceDay", value.attendanceDay.ToString());
            Save("LastAttendance", value.lastAttendance_dateTime.ToString("s", CultureInfo.InvariantCulture));
        }
    }

    public static void LoadData()
    {
        m_coin = int.Parse(Load("Coin"));
        m_ticket = int.Parse(Load("Ticket"));
        m_shield = int.Parse(Load("Shield"));
        m_sherlock = int.Parse(Load("Sherlock"));
        m_godHand = int.Parse(Load("GodHand"));
        m_onBgm = bool.Parse(Load("Bgm"));
        m_onEffect = bool.Parse(Load("Effect"));
        m_attendanceData.attendanceDay = int.Parse(Load("AttendanceDay"));
        m_attendanceData.lastAttendance_dateTime = DateTime.Parse(Load("LastAttendance"), CultureInfo.InvariantCulture);

        string savedLanguage = Load("Language");
        if (savedLanguage.Length == 0)
        {
            // First run: follow the system language and keep it.
            language = GetSystemLanguage();
        }
        else
        {
            m_language = (Language)Enum.Parse(typeof(Language), savedLanguage);
        }
    }

    /// <summary>
    /// register true adds the handler, false removes it.
    /// </summary>
    public static void RegisterCoinCountHandler(vv_Handler handler, bool register)
    {
        if (register)
            coinCount_handler += handler;
        else
            coinCount_handler -= handler;
    }

    public static void RegisterTicketCountHandler(vv_Handler handler, bool register)
    {
        if (register)
            ticketCount_handler += handler;
        else
            ticketCount_handler -= handler;
    }

    public static void ClearHandler()
    {
        coinCount_handler = null;
        ticketCount_handler = null;
    }

    public static StageState GetStageState(int stage)
    {
        return (StageState)Enum.Parse(typeof(StageState), XmlManager.instance.LoadSavedData(GetStagePath(stage), "State"));
    }

    public static void ChangeStageState(int stage, StageState state)
    {
        XmlManager.instance.SaveData(GetStagePath(stage), "State", state.ToString());
    }

    private static string GetStagePath(int stage)
    {
        return "StageData/Stage_" + stage.ToString("00");
    }

    private static string Load(string attribute)
    {
        return XmlManager.instance.LoadSavedData("UserData", attribute);
    }

    private static void Save(string attribute, string value)
    {
        XmlManager.instance.SaveData("UserData", attribute, value);
    }

    // Languages without a text column fall back to English.
    private static Language GetSystemLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean: return Language.Korean;
            case SystemLanguage.Japanese: return Language.Japanese;
            case SystemLanguage.ChineseTraditional: return Language.Chinese_Traditional;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified: return Language.Chinese_Simplified;
            case SystemLanguage.French: return Language.French;
            case SystemLanguage.German: return Language.German;
            case SystemLanguage.Spanish: return Language.Spanish;
            case SystemLanguage.Portuguese: return Language.Portuguese;
            case SystemLanguage.Russian: return Language.Russian;
            default: return Language.English;
        }
    }
}
