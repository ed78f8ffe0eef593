/// <summary>
/// A type's value is its record index in AskPopupData.
/// </summary>
public enum AskPopupType
{
    quit,
    home,
    shortageTicket,
    changeLanguage,
    openHint,
    useShield,
    useHint,
    useGodHand
}

public class AskPopupMessage
{
    public string text;
    public string firstBtn_text;
    public string secondBtn_text;
}
