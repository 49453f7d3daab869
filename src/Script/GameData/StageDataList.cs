/*
 * Data asset for one stage. It holds the layout settings, the block, arrange and item lists, and
 * two 20-entry hint direction arrays, one normal and one for star mode. Private lookups turn text
 * tags into values by searching keyword tables. Each lookup returns false without logging when its
 * table is null, and returns false with an error log when no entry matches. GetBlockKind maps
 * colour names to background kinds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// ƒXƒe[ƒWƒf[ƒ^ƒNƒ‰ƒX
/// </summary>
public class StageDataList: DataClassBase
{
	[Serializable]
	public class StageSettingData
	{
		public int WorldIdex = 0;
		public int StageIndex = 0;
		public int PlayerPosX = 0;
		public int PlayerPosY = 0;

		/// <summary>
		/// The map size defaults to the 8 by 8 constants below.
		/// </summary>
		public int Width= MAP_WIDTH;
		public int Height = MAP_HEIGHT;

		public BackGroundBase.KIND SpaceColor = BackGroundBase.KIND.NONE;
	}

	[Serializable]
	public class BlockData
	{
		public int xPosition		= 0;		
		public int yPosition		= 0;
		public BackGroundBase.KIND kind = BackGroundBase.KIND.NONE;
		
	}
	[Serializable]
	public class ItemData
	{
		public int xPosition= 0;		
		public int yPosition	=0;
		public string assetName	= string.Empty; // ƒƒCƒ“ID
		public int optionParam = 0;

	}
	
	[Serializable]
	public class ArrangeData
	{
		public int 			 paramID		= 0;		
		public float         xPosition		= 0;		
		public float         yPosition		= 0;
		/// <summary>
		/// This kind uses the class's own KIND enum, not BackGroundBase.KIND.
		/// </summary>
		public KIND			 kind			= KIND.NONE;
	}
	[Serializable]
	public class HintData
	{
		public Player.DIR dir = Player.DIR.NONE; 
	}

	
	[Serializable]
	public class StageData
	{
		public BackGroundBase.KIND kind = new BackGroundBase.KIND();
		public string keyWord		= string.Empty;
	}
	[Serializable]
	public class ItemBaseData
	{
		public string keyWord		= string.Empty;
	}
	[Serializable]
	public class HintBaseData
	{
		public Player.DIR dir		= Player.DIR.NONE;
		public string keyWord	= string.Empty;
	}
	
	public enum KIND{
		/// <summary>
		/// NONE is -1, so BLOCK, WALL and ITEM are 0 to 2 and NUM (3) is the count of real kinds.
		/// </summary>
		NONE = -1,
		BLOCK= 0,
		WALL,
		ITEM,
		NUM,
	}
	
	
	public const int MAP_WIDTH  =  8;
	public const int MAP_HEIGHT =  8;

//***********************************************************
// inspector•ÒW‰Â”\
//***********************************************************
	public StageSettingData stageSettingData = new StageSettingData();
	public List<BlockData>  blockData  = new List<BlockData>();
	public List<ArrangeData>   arrangeData  =	new List<ArrangeData>();
	public List<ItemData>   itemData          =	new List<ItemData>();

	/// <summary>
	/// The length of 20 matches HintFinger.HINT_MAX, and GetDir returns NONE for any step at or
	/// beyond it.
	/// </summary>
	public HintData[] hintData = new HintData[20];
	public HintData[] starHintData = new HintData[20];

//***********************************************************
//interalƒf[ƒ^
//***********************************************************
	private StageData[]     stageData             = null;
	private ItemBaseData[]  itemBaseData          = null;
	private HintBaseData[]  hintBaseData          = null;
	
	private string test = string.Empty;
	
 	
	private bool GetStageData(string tagName,ref BlockData block)
	{
		if(stageData ==null)
		{
			return false;
		}
		
		// The match is exact and case-sensitive. The first matching entry wins, and only its kind
		// is written into block.
		for(int i =0 ;i<stageData.Length ;++i)
		{
			if(string.Equals(stageData[i].keyWord,tagName))
			{
				block.kind = stageData[i].kind;
				return true;
			}
		}
		Debug.LogError("GetStageData " + tagName + " " +test);
		return false;
	}
	
	private bool GetItemData(string tagName,ref ItemData item)
	{
		if(itemBaseData ==null)
		{
			return false;
		}
		
		// Each entry is tried by exact match and then by prefix, so an earlier entry's prefix
		// match wins over a later exact match.
		for(int i =0 ; i<itemBaseData.Length ; ++i)
		{
			if(string.Equals(itemBaseData[i].keyWord,tagName))
			{
				item.assetName = itemBaseData[i].keyWord;
				return true;
			}

			//ŒÂ•Ê‚Ì‚â‚è•û
			string open_str = itemBaseData[i].keyWord+":S";

			// For keyword K, the tag K:S3 sets assetName to K and optionParam to 3. Only one
			// character is read, so K:S12 gives 1. K:S with nothing after it throws in Substring,
			// and a non-digit throws in int.Parse.
			if(tagName.StartsWith(open_str))
			{
				string param = tagName.Substring(open_str.Length,1);
				item.assetName = itemBaseData[i].keyWord;
				item.optionParam = int.Parse(param);
				return true;
			}
			

		}
		Debug.LogError("GetItemData " + tagName + " " + test );
		return false;
	}
	
	private bool GetHintData(string tagName,ref HintData hint)
	{
		if(hintBaseData ==null)
		{
			return false;
		}
		
		for(int i =0 ; i<hintBaseData.Length ; ++i)
		{
			// Only exact matches count here; hint tags have no option suffix.
			if(string.Equals(hintBaseData[i].keyWord,tagName))
			{
				hint.dir = hintBaseData[i].dir;
				return true;
			}
			
			
		}
		Debug.LogError("GetHintData " + tagName + " " + test );
		return false;
	}
	
	public BackGroundBase.KIND GetBlockKind(string str)
	{
		// The colour names must match exactly in upper case. Any other input, such as red, logs a
		// warning and returns NONE.
		if(string.Equals(str, "RED") == true){
			return BackGroundBase.KIND.RED;
		}
		if(string.Equals(str, "GREEN") == true){
			return BackGroundBase.KIND.GREEN;
		}
		if(string.Equals(str, "BLUE") == true){
			return BackGroundBase.KIND.BLUE;
		}
		if(string.Equals(str, "ORANGE") == true){
			return BackGroundBase.KIND.ORANGE;
		}
		if(string.Equals(str, "PURPLE") == true){
			return BackGroundBase.KIND.PURPLE;
		}
		if(string.Equals(str, "YELLOW") == true){
			return BackGroundBase.KIND.YELLOW;
		}
		Debug.LogWarning("GetBlockKind " + str);
		return BackGroundBase.KIND.NONE;
	}
}
