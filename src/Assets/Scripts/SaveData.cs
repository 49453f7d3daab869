/*
 * Keeps one static system record (settings, play and reward counters, ranking state) and writes
 * it, with optional game-specific data, through SerializeHelper under version-tagged keys, then
 * flushes PlayerPrefs. Each save stamps the current custom-data key into the system record, and
 * Load<T> compares against it so that custom data saved under another version is rejected as null.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public static class SaveData {

	/// <summary>
	/// Lower is better except NONE: MASTER marks grand rank 1, and RankingController casts weekly
	/// ranks 1 to 10 straight to FIRST through TENTH.
	/// </summary>
	public enum TRACK_RECORD {
		NONE = -1,
		MASTER = 0,
		FIRST,
		SECOND,
		THIRD,
		FOURTH,
		FIFTH,
		SIXTH,
		SEVENTH,
		EIGHTH,
		NINTH,
		TENTH,
		MAX_NUM
	}

	/// <summary>
	/// Raising this changes the key, so data under the old key is no longer read and defaults
	/// remain.
	/// </summary>
	private const int SYSTEM_SAVEDATA_VERSION = 10;


	//! システムセーブデータ
	[System.Serializable]
	public class SystemSaveField {
		/// <summary>
		/// Key of the custom data at the last save; null until the first Save, which makes
		/// Load&lt;T&gt; return null.
		/// </summary>
		private string	m_CustomSaveDataVersion							= null;
		private bool	m_BGMEnabled									= true;		//! BGM		
		private bool	m_SEEnabled										= true;		//! SE

		private int		m_PlayCount										= 0;		//! プレイ回数
		/// <summary>
		/// 0 tells CheckInstalledPackage that no baseline has been stored yet.
		/// </summary>
		private int		m_InstalledAppCount								= 0;		//! インストールのリワード用

		public string CustomSaveDataVersion {
			get{return m_CustomSaveDataVersion;}
			set{m_CustomSaveDataVersion = value;}
		}
		
		public bool BGMEnabled {
			get{return m_BGMEnabled;}
			set{m_BGMEnabled = value;}
		}
		
		public bool SEEnabled {
			get{return m_SEEnabled;}
			set{m_SEEnabled = value;}
		}
		
		/// <summary>
		/// プレイした回数
		/// </summary>
		public int PlayCount {
			get{return m_PlayCount;}
			set{ m_PlayCount = value; }
		}
		
		/// <summary>
		/// 前回保存時インストールしていたアプリの数
		/// </summary>
		public int InstalledAppCount
		{
			get { return m_InstalledAppCount; }
			set { m_InstalledAppCount = value; }
		}


		//ランキング用

		private bool m_RegisterFlag					= false;							//ユーザー名が登録されているかどうか
		private System.DateTime m_OldPlayDate;											//前回プレイ終了日時。デイリーボーナスを付与するかの判定に使われる

		private string m_UserName = null;								//ユーザー名　英数字 + 日本語全角
		private int m_CurrentRankingPoint = 0;

		public string UserName {
			get{return m_UserName;}
			set{m_UserName = value;}
		}

		/// <summary>
		/// ランキングポイントの現在値
		/// </summary>
		public int CurrentRankingPoint {
			get{return m_CurrentRankingPoint;}
			set{m_CurrentRankingPoint = value;}
		}

		/// <summary>
		/// 達人戦績（EXTANDの時に直近の順位を足す）
		/// </summary>
		private TRACK_RECORD m_TrackRecord = TRACK_RECORD.NONE;
		public TRACK_RECORD TrackRecord {
			get{return m_TrackRecord;}
			set{m_TrackRecord = value;}
		}
        /// <summary>
		/// 登録されているかどうか
		/// </summary>
		public bool RegisterFlag {
			get{return m_RegisterFlag;}
			set{m_RegisterFlag = value;}
		}
		/// <summary>
		/// 前回プレイ日時
		/// </summary>
		public System.DateTime OldPlayDate {
			get { return m_OldPlayDate; }
			set { m_OldPlayDate = value; }
		}
		/// <summary>
		/// SNSへの投稿終了日時
		/// </summary>
		private System.DateTime m_SNSPostDate = DateTime.MinValue;
		/// <summary>
		/// SNSへの投稿終了日時
		/// </summary>
		public System.DateTime SNSPostDate {
			// MinValue means no share is waiting to be rewarded.
			get{return m_SNSPostDate;}
			set{m_SNSPostDate = value;}
		}
		/// <summary>
		/// SNSへの投稿リワード付与日時
		/// </summary>
		private System.DateTime m_SNSRewardDate = DateTime.MinValue;
		/// <summary>
		/// SNSへの投稿リワード付与日時
		/// </summary>
		public System.DateTime SNSRewardDate {
			// MinValue means no share reward was ever given.
			get{return m_SNSRewardDate;}
			set{m_SNSRewardDate = value;}
		}
	}

	/// <summary>
	/// システムセーブデータ
	/// </summary>
	private static SystemSaveField m_SystemSave = new SystemSaveField();

	public static SystemSaveField SystemSaveData {
		get {
			return m_SystemSave;
		}
		set {
			m_SystemSave = value;
		}
	}

	public static string CreateCustomSaveDataKey() {
        return "SaveData_" + Property.SAVE_VERSION.ToString();
	}

	/// <summary>
	/// With version 10 this gives "SystemSaveData_10".
	/// </summary>
	public static string CreateSystemSaveDataKey() {
		return "SystemSaveData_" + SYSTEM_SAVEDATA_VERSION.ToString();
	}

	public static void Save() {

        // The key is stamped even though no custom data is written here.
        m_SystemSave.CustomSaveDataVersion = CreateCustomSaveDataKey();
        SerializeHelper.Serialize<SystemSaveField>(CreateSystemSaveDataKey(), m_SystemSave);

        PlayerPrefs.Save();
        
	}

    public static void Save<T>(T custom_savedata) where T : class
    {
        
        m_SystemSave.CustomSaveDataVersion = CreateCustomSaveDataKey();
        SerializeHelper.Serialize<SystemSaveField>(CreateSystemSaveDataKey(), m_SystemSave);

        // 専用セーブデータを保存
        SerializeHelper.Serialize<T>(CreateCustomSaveDataKey(), custom_savedata);

        PlayerPrefs.Save();
    }

	public static void Load() {

        // システムセーブデータをロード
        var system = SerializeHelper.Deserialize<SystemSaveField>(CreateSystemSaveDataKey());
        // When nothing is stored or it cannot be read, the current record, defaults on first
        // launch, is kept.
        if (system != null)
        {
            m_SystemSave = system;
        }
		
	}

    public static T Load<T>() where T : class
    {
        // システムセーブデータをロード
        var system = SerializeHelper.Deserialize<SystemSaveField>(CreateSystemSaveDataKey());
        if (system != null)
        {
            m_SystemSave = system;
        }

        // 専用セーブデータバージョンに相違がある場合はnullを返す
        var custom_data_key = CreateCustomSaveDataKey();
        // On a fresh install the stored key is null, so this returns null and the caller must
        // create new data.
        if (SystemSaveData.CustomSaveDataVersion != custom_data_key)
        {
            if (Property.release == false)
            {
                UnityEngine.Debug.LogError("Save Data Version is Defferent");
            }

            return null;
        }

        return SerializeHelper.Deserialize<T>(custom_data_key);
	}

}
