/*
 * Defines the data asset that lists the sounds to preload. Each entry gives a type, the key other
 * code plays it by, a path under the sound resource folders and a default volume.
 * SoundManager.Start walks Param, loading BGM entries through LoadBGM and every other type through
 * LoadSE.
 */
using UnityEngine;

//-------------------------------------
//	サウンドデータ
//=====================================
public class SoundList : DataClassBase
{
	//-------------------------------------------
	//	列挙体宣言
	//===========================================
	// サウンドタイプ
	public enum SOUND_TYPE
	{
		BGM = 0,	// BGM
		SE,			// SE

		/// <summary>
		/// MAX_NUM counts the types and is not a type itself; Start treats any non-BGM value as SE.
		/// </summary>
		MAX_NUM,
	};

	//-------------------------------------------
	//	クラス宣言
	//===========================================
	// 内部データクラス
	[System.Serializable]
	public class InnerClass
	{
		[SerializeField]
		private SOUND_TYPE
				m_SoundType;

		[SerializeField]
		private string
				m_SoundKey = string.Empty;

		[SerializeField]
		private string
				m_AssetPath = string.Empty;
		[SerializeField]
		private float	m_Volume = 1f;
		//セッター
		public SOUND_TYPE SoundType { get { return m_SoundType;} set{ m_SoundType = value;}}
		public string SoundKey { get{ return m_SoundKey;} set{ m_SoundKey = value;}}
		public string AssetPath { get{ return m_AssetPath;} set{ m_AssetPath = value;}}
		public float Volume { get{ return m_Volume;} set{ m_Volume = value;}}
	};

	//-------------------------------------------
	//	メンバー変数
	//===========================================
	// 値
    [SerializeField]
	private InnerClass[]
			m_Param;
	//-------------------------------------------
	//	プロパティ
	//===========================================
	public InnerClass[] Param { get{ return m_Param;}}
}
