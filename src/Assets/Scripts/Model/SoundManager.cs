/*
 * Loads sound clips from Resources into key-indexed tables and plays them through a fixed pool of
 * SoundObject slots, each of which clones a source prefab to get its AudioSource. Start preloads
 * what the game's SoundList lists, and Update mirrors the native pause flag onto the AudioListener
 * and then drives every slot once per frame. Play calls take a free slot and return the clone's
 * instance ID as a handle, which later calls use to find that slot again. Music is tracked per BGM
 * channel through the last key requested, which StopBGM and PauseAll fall back on, and SaveData
 * settings gate BGM and SE playback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One loaded clip with its default volume; Load sets UniqueNumber to the key's hash code, and it
/// stays -1 otherwise.
/// </summary>
[System.Serializable]
public class SoundSetting
{
	public AudioClip Clip;
	public float Volume = 1.0f;
	public int UniqueNumber = -1;
};
//--------------------------------
//	サウンドマネージャー
//================================
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Serializable key and clip record, ordered by ID through string.CompareTo, which compares
	/// using the current culture.
	/// </summary>
	[System.Serializable]
	public class SoundKeyValuePair : System.IComparable< SoundManager.SoundKeyValuePair>
	{
		public string ID;
		public AudioClip Object;
		public float	Volume;
		public bool		Loop;
		public int		UniqueNumber;

		public SoundKeyValuePair()
		{
			ID = string.Empty;
			Object = null;
			Volume = 1.0f;
			Loop = false;
			UniqueNumber = -1;
		}

		public string GetID()
		{
			return ID;
		}
		public int CompareTo( SoundKeyValuePair other)
		{
			return ID.CompareTo( other.ID);
		}
	};
	/// <summary>
	/// サウンド種類
	/// </summary>
	public enum SOUND_KIND
	{
		BGM_00,
		BGM_01,
		BGM_02,
		BGM_03,
		MAX_BGM_NUM,

		/// <summary>
		/// SE shares the value of MAX_BGM_NUM (4), so BGM_00 to BGM_03 index the four BGM channels
		/// and SE takes the fifth entry in GetAudioSource; NUM (5) marks a slot with no kind.
		/// </summary>
		SE = MAX_BGM_NUM,
		NUM,
	}
	/// <summary>
	/// Returned by the BGM play path on failure; PlaySE returns 0 instead.
	/// </summary>
	public const int ERROR_HANDLE = -1;
	/// <summary>
	/// Number of SoundObject slots, and so the most sounds that can be active at once.
	/// </summary>
	private const int BufferSize	= 64;

#region イニスぺクター現出項目
	[SerializeField] private GameObject m_BGM00Source = null;
	[SerializeField] private GameObject m_BGM01Source = null;
	[SerializeField] private GameObject m_BGM02Source = null;
	[SerializeField] private GameObject m_BGM03Source = null;
	[SerializeField] private GameObject m_SESource = null;
#endregion
	// サウンド保存場所.
	private Dictionary< string, SoundSetting>	m_SEs = new Dictionary<string, SoundSetting>();
	private Dictionary< string, SoundSetting>	m_BGMs = new Dictionary<string, SoundSetting>();
	/// <summary>
	/// Slot pool filled in Awake; every search below scans it front to back, and a slot is free
	/// while its state is READY.
	/// </summary>
	public SoundObject[]						m_Object = new SoundObject[BufferSize];
	/// <summary>
	/// Last key requested per BGM channel, indexed by the BGM kinds; entries start null, which the
	/// lookups below treat as no sound.
	/// </summary>
	private string[] m_LastBGMName = new string[(int)SOUND_KIND.MAX_BGM_NUM];
    /// <summary>
    /// BGM用AudioSourceの取得.
    /// </summary>
    public GameObject GetAudioSource( SOUND_KIND kind)
    {
      // The array order must follow SOUND_KIND: kind 2 (BGM_02) returns m_BGM02Source and kind 4
      // (SE) returns m_SESource; a kind outside 0 to 4 throws an index error.
      GameObject[] sources = new GameObject[]{m_BGM00Source, m_BGM01Source, m_BGM02Source, m_BGM03Source, m_SESource};
	  return sources[(int)kind];
    }
	/// <summary>
	/// SE用AudioSourceの取得.
	/// </summary>
	public GameObject GetSESource()
	{
		return m_SESource;
	}
	//--------------------------------------
	//	ユニティーが持つイベント関数
	//======================================
	void Awake()
	{
		// Slots must exist before any play call or Update runs, since GetWork and Update
		// dereference every entry.
		for(int i = 0; i < m_Object.Length; i++){
			m_Object[i] = new SoundObject();
		}
	}
	void Start()
	{
		// Without a SoundList nothing is preloaded, and later plays find no setting unless LoadBGM
		// or LoadSE is called directly.
		SoundList list = App.GameControl.SoundList;
		if ( list == null)
		{
			return;
		}

		// サウンドの事前読み込み
		foreach ( SoundList.InnerClass innerClass in list.Param)
		{
			// BGM
			if ( innerClass.SoundType == SoundList.SOUND_TYPE.BGM)
			{
				LoadBGM( innerClass.SoundKey, innerClass.AssetPath, innerClass.Volume);
			}
			// SE
			else
			{
				LoadSE( innerClass.SoundKey, innerClass.AssetPath, innerClass.Volume);
			}
		}
	}
	/// <summary>
	/// AudioListener is written every frame, so a nonzero native flag pauses and mutes all audio,
	/// and any other code's changes to AudioListener.pause or volume are overwritten on the next
	/// frame.
	/// </summary>
	void Update() {
		// 音を一時停止にする
		if(Native.getSoundResume() == 0) {
			AudioListener.pause = false;
			AudioListener.volume = 1f;
		}
		else {
			AudioListener.pause = true;
			AudioListener.volume = 0.0f;
		}

		for(int i = 0; i < m_Object.Length; i++){
			m_Object[i].Update();
		}
	}
	//--------------------------------------
	//		入手関数
	//======================================
	private SoundObject GetWork() {
		// Returns the first READY slot, or null when all 64 are busy, in which case the play
		// request fails.
		for(int i = 0; i < m_Object.Length; i++) {
			if(m_Object[i].IsReady() == true) {
				return m_Object[i];
			}
		}
		return null;
	}
	private string GetBGMKey( int handle)
	{
		// Matches UniqueNumber, which Load sets to the key's hash code, so the number passed here
		// is that hash and not an instance ID from PlayBGM; the first match wins, and null comes
		// back when none matches.
		return m_BGMs.Where(entry => entry.Value.UniqueNumber == handle).Select(entry => entry.Key).FirstOrDefault();
	}
	private SoundSetting GetSoundSetting( string key, SoundManager.SOUND_KIND kind)
	{
		// A null key yields null rather than reaching the dictionary; SE looks only in the SE
		// table, and every other kind looks in the BGM table.
		if ( key == null)
		{
			return null;
		}
		if ( kind == SOUND_KIND.SE)
		{
			if ( m_SEs.ContainsKey( key) == false)
			{
				return null;
			}
			return m_SEs[ key];
		}
		if ( m_BGMs.ContainsKey( key) == false)
		{
			return null;
		}
		return m_BGMs[ key];
	}
	/// <summary>
	/// サウンド再生.
	/// </summary>
	/// <param name="key">サウンド名.</param>
	/// <param name="fadeTime">フェードタイム.</param>
	/// <param name="kind">サウンド種類(BGM or SE ...etc).</param>
	/// <returns> -1 BGM再生失敗.</returns>
	private int PlaySound(string key, SoundManager.SOUND_KIND kind, float fadeTime = 1.0f) {

		// 再生中じゃないか？
		if ( CheckPlay( key) == true)
		{
			// Any slot already holding this key, in any state except READY, blocks a second copy.
			return ERROR_HANDLE;
		}

		// サウンド作業領域取得.
		SoundObject work = GetWork();
		if(work == null) {
			return ERROR_HANDLE;
		}
		// サウンド検索.
		SoundSetting setting = GetSoundSetting( key, kind);
		if ( setting == null)
		{
			return ERROR_HANDLE;
		}
		if(setting.Clip == null){
			return ERROR_HANDLE;
		}
		// AudioSource.
		GameObject obj = GetAudioSource( kind);
		if(obj == null) {
			return ERROR_HANDLE;
		}
		// Init clones the chosen source prefab into the slot; the Play call after it always loops.
		if(work.Init(obj) == false) {
			return ERROR_HANDLE;
		}
		// サウンド再生.
		if ( work.Play( kind, key, setting.Clip, fadeTime, setting.Volume, true) == false) {
			return ERROR_HANDLE;
		}
		// The handle is the clone's instance ID, which is the value GetSoundObject later searches
		// for.
		return work.GetHandle();
	}
	/// <summary>
	/// BGM再生.
	/// </summary>
	/// <param name="str">サウンド名.</param>
	/// <param name="fadeTime">フェードタイム.</param>
	public int PlayBGM( string str, float fadeTime = 1.0f, SoundManager.SOUND_KIND kind = SOUND_KIND.BGM_00)
	{
		if ( SaveData.SystemSaveData.BGMEnabled == false)
		{
			return ERROR_HANDLE;
		}
		
		// ラストBGMを記録
		m_LastBGMName[ (int)kind] = str;

		// The name is recorded before the attempt, so StopBGM and PauseAll still target it when
		// PlaySound fails, for example because the key is already playing.
		return PlaySound( str, kind, fadeTime);
	}
	/// <summary>
	/// Starts the WaitPlay coroutine by name with the key. Stopping by name first cancels any
	/// pending request, so only the newest one remains.
	/// </summary>
	public void RetryPlayBGM( string str)
	{
		// BGM ON のみ有効
		if ( SaveData.SystemSaveData.BGMEnabled == false)
		{
			return ;
		}
		// すでにタスクがあれば削除しとく
		StopCoroutine("WaitPlay");
		
		// タスクを開始する
		StartCoroutine("WaitPlay", str);
	}

	/// <summary>
	/// BGMのフェード.
	/// </summary>
	/// <param name="uniqueNumber">指定ユニークナンバー.</param>
	/// <param name="fadeTime">フェード時間.</param>
	public bool FadeBGM( int uniqueNumber, float fadeTime = 1.0f)
	{
		// ハッシュからキー取得
		string str = GetBGMKey( uniqueNumber);

		// Always targets channel BGM_00.
		return FadeBGM( str, fadeTime, SoundManager.SOUND_KIND.BGM_00);
	}
	/// <summary>
	/// BGMのフェード.
	/// </summary>
	/// <param name="key">指定文字.</param>
	/// <param name="fadeTime">フェード時間.</param>
	public bool FadeBGM( string key, float fadeTime = 1.0f, SoundManager.SOUND_KIND kind = SOUND_KIND.BGM_00)
	{
		if ( SaveData.SystemSaveData.BGMEnabled == false)
		{
			return false;
		}

		// ラストBGMを記録
		m_LastBGMName[ (int)kind] = key;

		// 再生中、再生中とkeyが同じなら何もしない
		if ( CheckPlay( key) == true)
		{
			// A key already playing in any slot counts as done and returns false, after its name
			// has been recorded.
			return false;
		}

		SoundSetting setting = GetSoundSetting( key, kind);
		if ( setting == null)
		{
			return false;
		}
		if(setting.Clip == null){
			return false;
		}
		// 何かが鳴ってないとは思えないが、あったか？
		for ( int i = 0; i < m_Object.Length; i++) {
			// 指定したサウンド種類を探した
			if ( m_Object[ i].IsSounKind( kind) == true)
			{
				// The first slot on this channel crossfades into the new clip; an idle slot never
				// matches, because Clear sets its kind to NUM.
				return m_Object[ i].Fade2BGM( key, setting.Clip, fadeTime, setting.Volume, kind);
			}
		}

		// なかったら、再生開始
		return PlayBGM( key, fadeTime, kind) != ERROR_HANDLE;
	}
	/// <summary>
	/// BGMのストップ.
	/// </summary>
	/// <param name="key">指定文字.</param>
	/// <param name="fadeTime">フェード時間.</param>
	public bool StopBGM( string key = "", float fadeTime = 1.0f, SoundManager.SOUND_KIND kind = SOUND_KIND.BGM_00)
	{
		// キーの指定がなかったら、フェードアウトはラストのBGMを止める
		if ( key == string.Empty)
		{
			// An empty key means the channel's last recorded name, which is then forgotten, so
			// PauseAll(false) will not restart it.
			key = m_LastBGMName[ (int)kind];
			m_LastBGMName[ (int)kind] = string.Empty;
		}

		// 再生中かチェック
		if ( CheckPlay( key) == false)
		{
			// Nothing is stopped unless some slot holds the key; the search below also requires
			// the matching channel.
			return false;
		}

		// 検索・開始
		SoundSetting setting = GetSoundSetting( key, kind);
		if ( setting == null)
		{
			return false;
		}
		if(setting.Clip == null){
			return false;
		}

		// 何かが鳴ってないとは思えないが、あったか？
		for(int i = 0; i < m_Object.Length; i++){

			// 指定したサウンド種類を探した && 名前一致してるか？
			if ( m_Object[ i].IsSounKind( kind) == true
			  && m_Object[ i].IsSoundName( key) == true)
			{
				// Only the first slot with this channel and key is stopped; a fade of 0 releases
				// it at once.
				return m_Object[ i].Stop( kind, fadeTime);
			}
		}
		return false;
	}
	/// <summary>
	/// BGM・SE一時停止.
	/// </summary>
	/// <param name="key">指定文字.</param>
	/// <param name="pause">一時停止するかどうかのフラグ.</param>
	public bool PauseBGM( string key = "", bool pause = false, SoundManager.SOUND_KIND kind = SOUND_KIND.BGM_00)
	{
		if ( SaveData.SystemSaveData.BGMEnabled == false)
		{
			return false;
		}

		// 再生しているか
		if ( CheckPlay( key) == false)
		{
			// A paused slot is not READY, so it passes this check and can be resumed with pause
			// false.
			return false;
		}

		// 検索・開始
		SoundSetting setting = GetSoundSetting( key, kind);
		if ( setting == null)
		{
			return false;
		}
		if(setting.Clip == null){
			return false;
		}

		// 何かが鳴ってないとは思えないが、あったか？
		for(int i = 0; i < m_Object.Length; i++){

			// 指定したサウンド種類を探した && 名前一致してるか？
			if ( m_Object[ i].IsSounKind( kind) == true
			  && m_Object[ i].IsSoundName( key) == true)
			{
				// Pause(true) saves the running state, and Pause(false) restores it only from
				// PAUSE.
				m_Object[ i].Pause( pause);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// SE再生.
	/// </summary>
	/// <param name="key">サウンド名.</param>
	/// <param name="fadeTime">フェードタイム.</param>
	public int PlaySE( string key, float volume = -1.0f, float fadeTime = 0.0f, bool loop = false)
	{
		// SEがOFFならば、何もしない
		if ( SaveData.SystemSaveData.SEEnabled == false)
		{
			// Every failure in this method returns 0, not ERROR_HANDLE.
			return 0;
		}

		// Throttle: if the youngest copy of this key has played for less than 0.5 seconds, a
		// non-looping request is dropped. A copy started 0.3 seconds ago blocks it, while one
		// started 0.6 seconds ago lets a second, overlapping copy play. Looping SE never
		// accumulate play time, so while one plays its time stays 0 and every non-looping request
		// for that key is dropped.
		float time = 0.0f;

		// 同じslot から 0.5秒以内のSEは流さない
		if ( CheckPlay( key, ref time) == true
		  && loop == false
		  && time < 0.5f)
		{
			return 0;
		}

		// キー検索
		SoundSetting setting = GetSoundSetting( key, SoundManager.SOUND_KIND.SE);
		if ( setting == null)
		{
			return 0;
		}
		if( setting.Clip == null){
			return 0;
		}

		// 同じのを検索
		for ( int i = 0; i < m_Object.Length; i++)
		{
			SoundObject work = m_Object[ i];

			// 未登録は無視
			if ( work.IsReady() == true)
			{
				continue;
			}

			// 種類が違ったら見ない
			if ( work.IsSounKind( SOUND_KIND.SE) == false)
			{
				continue;
			}
		}

		// テーブルから作業領域取得
		SoundObject work2 = GetWork();
		// GetWork gives the first free slot, and with all slots busy the SE is skipped. The clip
		// then plays from a clone of m_SESource at the given volume, or at the stored volume when
		// volume is negative, which is the default.
		if( work2 == null) 
		{
			return 0;
		}

		// AudioSource初期化
		if ( work2.Init( m_SESource) == false)
		{
			return 0;
		}

		// サウンド再生
		if ( work2.Play( SoundManager.SOUND_KIND.SE, key, setting.Clip, fadeTime, volume < 0.0f ? setting.Volume : volume, loop) == false)
		{
			return 0;
		}

		// The handle is the clone's instance ID, for use with StopSE, SetVolume, SetPitch and
		// PauseSE.
		return work2.GetHandle();
	}
	/// <summary>
	/// SE停止.
	/// </summary>
	/// <param name="handle">再生中のハンドル.</param>
	public bool StopSE( int handle, float fade = 0.0f)
	{
		// True only reports that the handle was found; Stop does nothing to a slot whose kind is
		// not SE.
		SoundObject work = GetSoundObject( handle);
		if ( work == null)
		{
			return false;
		}
		work.Stop( SOUND_KIND.SE, fade);
		return true;
	}
	/// <summary>
	/// SEの音量設定.
	/// </summary>
	/// <param name="handle">再生中のハンドル.</param>
	/// <param name="volume">ボリューム.</param>
	public bool SetVolume( int handle, float volume)
	{
		SoundObject work = GetSoundObject( handle);
		if ( work == null)
		{
			return false;
		}
		// Sets both the current volume and the fade target, so a fade in progress continues scaled
		// to the new value.
		work.SetVolume( volume);
		return true;
	}
	public float GetVolume( int handle)
	{
		SoundObject work = GetSoundObject( handle);
		if ( work == null)
		{
			// An unknown handle reads as silent (0).
			return 0.0f;
		}
		return work.GetVolume();
	}
	/// <summary>
	/// 再生中サウンドのピッチを変更する
	/// </summary>
	public bool SetPitch( int handle, float pitch)
	{
		SoundObject obj = GetSoundObject( handle);
		if ( obj == null)
		{
			return false;
		}
		// The slot clamps the pitch to the range -3 to 3.
		obj.SetPitch( pitch);
		return true;
	}
	/// <summary>
	/// 再生中サウンドのピッチを変更する
	/// </summary>
	public bool SetPitch( string str, float pitch)
	{
		SoundObject obj = null;
		bool res = false;

		// Unlike the handle form, this changes every slot holding the key, and true means at least
		// one slot was changed.
		for ( int i = 0; i < m_Object.Length; i++)
		{
			obj = m_Object[ i];
			if ( obj == null)
			{
				continue;
			}
			if ( obj.IsSoundName( str) == true)
			{
				obj.SetPitch( pitch);
				res = true;
			}
		}
		return res;
	}
	/// <summary>
	/// SE一時停止.
	/// </summary>
	/// <param name="handle">再生中のハンドル.</param>
	/// <param name="pause">一時停止または外す.</param>
	public bool PauseSE( int handle, bool pause)
	{
		SoundObject work = GetSoundObject( handle);
		if ( work == null)
		{
			return false;
		}
		work.Pause( pause);
		return true;
	}
	public void StopSE( string str, float fade = 0.0f)
	{
		SoundObject obj = null;
		for ( int i = 0; i < m_Object.Length; i++)
		{
			obj = m_Object[ i];
			if ( obj == null)
			{
				continue;
			}
			if ( obj.IsSoundName( str) == true)
			{
				// Every slot holding the key is asked to stop, but only SE slots react.
				obj.Stop( SOUND_KIND.SE, fade);
			}
		}
	}

	/// <summary>
	/// false restarts each channel's last name at once through FadeBGM with no fade; true stops
	/// each at once through StopBGM. Because a non-empty key is passed, StopBGM leaves the recorded
	/// names in place, which lets a later false call restart them.
	/// </summary>
	public void PauseAll( bool flg)
	{
		if ( flg == false)
		{
			for ( int i = 0; i < m_LastBGMName.Length; i++)
			{
				FadeBGM( m_LastBGMName[ i], 0.0f, (SOUND_KIND)i);
			}
		}
		else
		{
			for ( int i = 0; i < m_LastBGMName.Length; i++)
			{
				StopBGM( m_LastBGMName[ i], 0.0f, (SOUND_KIND)i);
			}
		}
	}

	public void StopAll()
	{
		// Clears every recorded BGM name, so a later PauseAll(false) restarts nothing, and then
		// releases every slot at once with no fades.
		m_LastBGMName = Enumerable.Repeat( string.Empty, (int)SOUND_KIND.MAX_BGM_NUM).ToArray();

		for ( int i = 0; i < m_Object.Length; i++)
		{
			m_Object[ i].Release();
		}
	}

	// 全て停止
	public void Stop( SoundManager.SOUND_KIND kind, float fadeTime)
	{
		// Each slot ignores the call unless it is active and of this kind.
		for(int i = 0; i < m_Object.Length; i++){
			m_Object[ i].Stop( kind, fadeTime);
		}
	}

	/// <summary>
	/// 指定した文字が再生されているかチェック
	/// </summary>
	public bool CheckPlay( string str)
	{
		float time = 0.0f ;
		// True when any non-READY slot, whatever its kind or state, holds this key; time here is
		// discarded.
		for ( int i = 0; i < m_Object.Length; i++)
		{
			if ( m_Object[ i].IsPlayCheck( str, ref time) == true)
			{
				return true;
			}
		}
		return false;
	}
	public bool CheckPlay( string str, ref float time)
	{
		float calTime = 0.0f ;
		// saveTime starts at 1000, so the result is the smallest play time among matching slots:
		// copies at 0.2 and 0.7 seconds give 0.2. With no match, time is left untouched and false
		// is returned.
		float saveTime = 1000.0f;
		bool flg = false;
		for ( int i = 0; i < m_Object.Length; i++)
		{
			if ( m_Object[ i].IsPlayCheck( str, ref calTime) == true)
			{
				// 一番止まったのと比較
				if ( calTime >= saveTime)
				{
					continue;
				}
				saveTime = calTime;
				time = saveTime;
				flg = true;
			}
		}
		return flg;
	}

	/// <summary>
	/// サウンドSourceからハンドルの情報を取得.
	/// </summary>
	private SoundObject GetSoundObject(int handle) {
		for(int i = 0; i < m_Object.Length; i++){
			if ( m_Object[ i] == null)
			{
				continue;
			}
			if(m_Object[i].GetHandle() == handle){
				return m_Object[i];
			}
		}
		return null;
	}
	/// <summary>
	/// BGM読み込み.
	/// </summary>
	/// <param name="key">キー.</param>
	public bool LoadBGM( string key, string path, float volume = 1.0f)
	{
		// BGM paths get the BGM/ prefix, and Load adds Sound/ in front of that.
		return Load( key, "BGM/" + path, ref m_BGMs, volume);
	}
	public bool LoadBGM( string key)
	{
		return Load( key, "BGM/" + key, ref m_BGMs);
	}
	public bool LoadSE( string key)
	{
		// The key doubles as the file name: LoadSE("VACUUM") loads Sound/SE/VACUUM from Resources
		// at volume 1.
		return Load( key, "SE/" + key, ref m_SEs);
	}
	public bool LoadSE( string key, string path, float volume = 1.0f)
	{
		return Load( key, "SE/" + path, ref m_SEs, volume);
	}
	private bool Load( string key, string path, ref Dictionary< string, SoundSetting> buff, float volume = 1.0f)
	{
		// 読み込み処理.
		AudioClip clip = null;

		bool res = false;
		// Resources.Loadを使って読み込み開始.
		clip = (AudioClip) Resources.Load("Sound/" + path, typeof(AudioClip));

		// 取得出来なかったら false.
		if(clip == null){
			// A missing clip returns false and leaves any earlier entry for the key as it was.
			return false;
		}

		SoundSetting setting = new SoundSetting();
		setting.Clip = clip;
		setting.Volume = volume;
		setting.UniqueNumber = key.GetHashCode();
		// An existing key is overwritten, so loading a key twice keeps only the later clip and
		// volume.
		buff[ key] = setting;

		res = true;

		// 留保出来なかったら.
		if(!res){
			// 途中まで読み込み成功してたらここで解放.
			Resources.UnloadAsset(clip);
			clip = null;
			return false;
		}

		clip = null;
		return true;
	}
	/// <summary>
	/// BGM解放.
	/// </summary>
	/// <param name="str">指定文字.</param>
	public bool ReleaseBGM( string str)
	{
		// 再生中なら止める
		StopBGM( str, 0.0f, SoundManager.SOUND_KIND.BGM_00);

		// The stop above only looks at channel BGM_00.
		return Release( str, ref m_BGMs);
	}
	/// <summary>
	/// SE解放.
	/// </summary>
	/// <param name="str">指定文字.</param>
	public bool ReleaseSE( string str)
	{
		// 再生中なら止める
		StopSE( str);
		
		return Release( str, ref m_SEs);
	}
	/// <summary>
	/// 解放処理.
	/// </summary>
	/// <param name="str">指定文字.</param>
	/// <param name="buff">サウンド保存場所.</param>
	private bool Release( string str, ref Dictionary<string, SoundSetting> buff){
		// 指定.
		if(!buff.ContainsKey(str)){
			return false;
		}
		// The entry stays in the table with a null clip, so later plays of the key fail at the
		// clip check until it is loaded again.
		buff[ str].Clip = null;
		return true;
	}
};
