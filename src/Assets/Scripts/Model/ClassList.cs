/*
 * Holds a serializable table in which each entry pairs a class-name string with an integer score,
 * reached through the getter-only Param property. A separate internal helper keeps one static
 * keyword string.
 */
using UnityEngine;

//-------------------------------------
//	負担較差データ
//=====================================
internal class ClassListImporterUtil
{
	public static readonly string	KEY_WORD = "負担難易度";
}

//-------------------------------------
//	クラスデータ
//=====================================
public class ClassList : DataClassBase
{
	//-------------------------------------------
	//	クラス宣言
	//===========================================
	// 内部データクラス
	[System.Serializable]
	public class InnerClass
	{
		/// <summary>
		/// Serialized private field, so Unity stores it with the asset while other code goes
		/// through the Score property.
		/// </summary>
		[SerializeField]
		private int m_Score;

		[SerializeField]
		private string
				m_ClassName = string.Empty;
		//セッター
		public string ClassName { get{ return m_ClassName;} set{ m_ClassName = value;}}

		public int Score { get{ return m_Score;} set{ m_Score = value;}}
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
