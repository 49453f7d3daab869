/*
 * Holds one language's message strings in a list indexed by message id, and maps each language to
 * a short file suffix.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageData : DataClassBase {

	public enum LANGUAGE {
		JAPAN,
		ENGLISH,
		KOREAN,
		CHINESE,
		TAIWAN,
		MAX_NUM
	}

	public static	string[]	language_suffix = new string[]{ "ja","en","kr","ch","tw" };

	public static string GetCurrentSuffix(MessageData.LANGUAGE lang = MessageData.LANGUAGE.JAPAN) {
		// The enum value is used as a direct index, so the suffix order must follow the enum
		// order.
		return language_suffix[(int)lang];
	}

	public LANGUAGE			language	= LANGUAGE.JAPAN;
	public List<string>		data		= new List<string>();

	public string GetString(int id) {
		if(data == null) return string.Empty;
		// Ids at or past the end give an empty string, so with 3 entries id 3 returns empty.
		if(id >= data.Count) return string.Empty;
		return data[id];
	}

}
