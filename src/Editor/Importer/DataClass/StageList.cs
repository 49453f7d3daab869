/*
 * Serialized asset data that lists stages, each entry pairing a world index and a stage index with
 * an asset name.
 */
using UnityEngine;
using System;

public class StageList :DataClassBase
{
	[Serializable]
	public class InnerClass
	{
		public int WorldIndex = 0;
		public int StageIndex = 0;

		[SerializeField]
		private string m_StageAssetName = string.Empty;
		public string StageAssetName{ get{return m_StageAssetName;} set{m_StageAssetName = value;} }

		public int GetStagePrefix()
		{
			// World 2, stage 5 gives 205. The results stay distinct only while StageIndex is below
			// 100.
			return (WorldIndex * 100) + StageIndex;
		}
	}

	[SerializeField]
	private InnerClass[] m_Param;
	public InnerClass[] Param{ get{return m_Param;} }
	
}
