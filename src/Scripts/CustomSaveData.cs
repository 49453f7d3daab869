/*
 * Keeps progress in one static SaveField and passes it whole to SaveData's generic Save and Load.
 * Load replaces it only when a non-null object comes back.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CustomSaveData
{

	[System.Serializable]
	public class SaveField
	{
		public bool reviewFlag = false; // 一回でも押し込んでいるか
		public bool tutorialFlag = false; // チュートリアルやったか！
		public Dictionary<int, int> stageCleared = new Dictionary<int, int>();
		public Dictionary<int, bool> tutorials = new Dictionary<int, bool>();
		public int answerCount = 0; // 何問正解してる？
		public int timeupCount = 0; // 何問タイムオーバーしてる？
		public int hintCount = 5; // ヒントがあと何回使える？
		public int inkCount = 0;//　DAMEINKを見た回数
		public bool starModeFlag = false;	// 正打モードがオンかどうか
	}

	public const int RESULT_COUNT_MAX = 2;
	public const int COIN_MAX = 9999;

	public static SaveField save_field = new SaveField();

	public static int ClearCount(SaveField saveField, int genre)
	{
		int num = 0;
		foreach (var val in saveField.stageCleared) {
			// Stage keys are grouped by hundreds, so genre 2 covers keys 200–299; a value above 0
			// counts as cleared.
			if (val.Key >= genre * 100 && val.Key < (genre + 1) * 100) {
				if (val.Value > 0)
					num++;
			}
		}
		return num;
	}

	public static int ClearCount(SaveField saveField)
	{
		int num = 0;
		foreach (var val in saveField.stageCleared) {
			if (val.Value > 0)
				num++;
		}
		return num;
	}
	
	public static bool Save()
	{
		SaveData.Save<SaveField>(save_field);
		return true;
	}

	public static bool Load()
	{
		SaveField saveField = SaveData.Load<SaveField>();
		if (saveField != null) {
			save_field = saveField;
		}
		return true;
	}
}
