/*
 * Builds a lookup from each popup type to its message text and two button labels, read from the
 * XML data row by row. LoadData must run before GetAskPopupMessage, whose dictionary lookup throws
 * for a type with no loaded row.
 */
using System.Collections.Generic;

public static class AskPopupManager
{
	private static Dictionary<AskPopupType, AskPopupMessage> askPopup_dictionary = new Dictionary<AskPopupType, AskPopupMessage>();

	public static void LoadData()
	{
		askPopup_dictionary.Clear();

		int count = XmlManager.instance.GetAskPopupDataCount();

		for (int index = 0; index < count; index++)
		{
			AskPopupMessage msg = new AskPopupMessage();
			msg.text = XmlManager.instance.LoadAskPopupDataByIndex(index);
			msg.firstBtn_text = XmlManager.instance.LoadAskPopupDataByIndex(index, "FirstBtn");
			msg.secondBtn_text = XmlManager.instance.LoadAskPopupDataByIndex(index, "SecondBtn");

			// The row index is cast straight to AskPopupType, so row 0 maps to enum value 0, row 1
			// to value 1, and so on.
			askPopup_dictionary.Add((AskPopupType)index, msg);
		}
	}

	public static AskPopupMessage GetAskPopupMessage(AskPopupType type)
	{
		return askPopup_dictionary[type];
	}
}
