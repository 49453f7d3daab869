/*
 * Wraps one pooled playback slot. Init clones a source prefab and takes its AudioSource, Play
 * starts a clip, and Update, called once per frame by SoundManager, advances a small state machine
 * for fade-in, play, fade-out and crossfade. A slot is free while its state is READY; Release
 * stops the source, destroys the clone and calls Clear, which resets every field so the pool can
 * hand the slot out again. The handle is the clone's instance ID, and keys are compared as exact
 * strings.
 */
using UnityEngine;

public class SoundObject {
	/// <summary>
	/// READY means free; PAUSE gets no per-frame work, so a paused slot neither fades nor ends.
	/// </summary>
	public enum STATE
	{
		READY = 0,
		FADE_IN,
		PLAY,
		FADE_OUT,
		PAUSE,
		FADE2_OUT,
		NUM,
	}
	#region メンバ変数.
	private	SoundManager.SOUND_KIND			m_SoundKind;	// サウンド種類.
	private GameObject	m_Object;
	private	AudioSource	m_AudioSource;	// サウンドスピーカー.
	private STATE		m_State;	// 現在ステート.
	private STATE		m_PrevState;// 直前ステート.
	private	float		m_Volume;	// ボリューム.
	private	float		m_VolumeMax;// ボリュームマックス.
	private	float		m_Pitch;	// ピッチ.
	private	float		m_FadeTimeMax;// フェード時間.
	private	float		m_FadeTime;	// フェード時間.
	/// <summary>
	/// Set for non-looping SE, which play through PlayOneShot and end when m_PlayTime reaches
	/// m_TimeLength rather than by isPlaying.
	/// </summary>
	private bool		m_OneShotFlag;// ワンショットフラグ
	private	float		m_PlayTime;	// 再生時間.
	private	float		m_TimeLength;// 再生全体時間.
	/// <summary>
	/// Clip that starts when a FADE2_OUT crossfade finishes.
	/// </summary>
	private AudioClip	m_Fade2Clip;
	private string		m_Key;
	#endregion

	public SoundObject()
	{
		Clear();
	}
	/// <summary>
	/// クリア.
	/// </summary>
	public void Clear() {
		// NUM is no real kind, so an idle slot never matches IsSounKind for BGM or SE.
		m_SoundKind = SoundManager.SOUND_KIND.NUM;
		
		m_Object		= null;
		m_AudioSource	= null;
		m_State			= STATE.READY;
		m_PrevState		= STATE.READY;
		m_Volume		= 0.0f;
		m_VolumeMax		= 0.0f;
		// Pitch resets to 1 here, and Play applies whatever m_Pitch holds.
		m_Pitch			= 1.0f;
		m_FadeTime		= 0.0f;
		m_FadeTimeMax	= 0.0f;
		m_OneShotFlag	= false;
		m_PlayTime		= 0.0f;
		m_TimeLength	= 0.0f;
		m_Fade2Clip		= null;
		m_Key			= string.Empty;
	}
	/// <summary>
	/// オブジェクト初期化.
	/// </summary>
	public bool Init(GameObject obj) {
	
		// Only a READY slot can be initialised; the state is not changed here, and Play moves it
		// on.
		if (m_State != STATE.READY)
		{
			return false;
		}
		if(obj == null) {
			return false;
		}
		// objをインスタンス化し、m_objにaddする.
		m_Object = Object.Instantiate(obj);
		if(m_Object == null) {
			return false;
		}
		
		// Every later method uses m_AudioSource directly, so the prefab must carry an AudioSource.
		m_AudioSource = m_Object.GetComponent<AudioSource>();

		if(m_AudioSource == null) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 解放.
	/// </summary>
	public void Release() {

		// サウンド停止.
		if(m_AudioSource != null) {
			m_AudioSource.Stop();
			m_AudioSource = null;
		}
		// m_objのオブジェクトを破棄.
		if(m_Object != null) {
			Object.Destroy(m_Object);
			m_Object = null;
		}
		
		Clear();
	}
	public void Pause( bool flg)
	{
		if ( flg == true)
		{
			if ( IsReady() == true)
			{
				return;
			}
			
			// 一時停止処理
			if ( m_AudioSource.isPlaying == true)
			{
				// The previous state is saved only when the source was actually playing; the slot
				// enters PAUSE either way.
				m_PrevState = m_State;
				m_AudioSource.Pause();
			}
			SetState( STATE.PAUSE);
		}
		else
		{
			// ポーズじゃなくなったら、復帰
			// ポーズからの復帰のみ実行する
			if ( m_State != STATE.PAUSE)
			{
				// Resuming works only from PAUSE; the state saved at pause time is restored, and
				// the saved copy is reset to READY.
				return;
			}

			// 復帰処理
			if ( m_AudioSource.isPlaying == false)
			{
				m_AudioSource.Play();
				SetState( m_PrevState);
				m_PrevState = STATE.READY;
			}
		}
		return;
	}

	/// <summary>
	/// ハンドル取得.
	/// </summary>
	public int GetHandle() {
		if(m_Object == null) {
			return 0;
		}
		// 0 means the slot has no clone.
		return m_Object.GetInstanceID();
	}
	/// <summary>
	/// 作業領域が使われていないかどうか.
	/// </summary>
	public bool IsReady() {
		if ( m_State == STATE.READY)
		{
			return true;
		}
		return false;
	}
	public bool IsSounKind( SoundManager.SOUND_KIND kind)
	{
		if ( m_SoundKind == kind)
		{
			return true;
		}
		return false;
	}
	public bool IsSoundName( string str)
	{
		if ( IsReady() == true)
		{
			return false;
		}
		if ( m_Key != str)
		{
			return false;
		}
		return true;
	}
	public bool IsPlayCheck( string str, ref float time)
	{
		if ( IsReady() == true)
		{
			return false;
		}
		
		if ( m_Key == str)
		{
			// Play time grows only for one-shot SE; other sounds report 0.
			time = GetPlayTime();
			return true;
		}

		if ( m_Fade2Clip != null)
		{
			if ( m_Key == str)
			{
				time = GetPlayTime();
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 再生時間を獲得する
	/// </summary>
	public float GetPlayTime()
	{
		return m_PlayTime;
	}

	/// <summary>
	/// サウンド再生.
	/// </summary>
	public bool Play( SoundManager.SOUND_KIND kind, string key, AudioClip clip, float fadeTime, float volume, bool loop) {

		m_SoundKind = kind;
		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		// The requested volume becomes both current and target, since fades scale against
		// m_VolumeMax.
		m_VolumeMax = volume;
		m_Volume = m_VolumeMax;
		m_Key = key;
		
		m_AudioSource.clip = clip;
		
		m_AudioSource.volume = m_Volume;
		m_AudioSource.pitch = m_Pitch;
		m_AudioSource.loop = loop;
		SetState( STATE.PLAY);

		// フェードインする場合は次のステートへ
		if ( m_FadeTime > 0.0f)
		{
			// A positive fade time starts the source silent in FADE_IN, which raises it to
			// m_VolumeMax over that many seconds.
			m_AudioSource.volume = 0.0f;
			SetState( STATE.FADE_IN);
		}

		// SEで一回だけの場合のみ
		// PlayOneShot使用
		if ( kind == SoundManager.SOUND_KIND.SE && loop == false)
		{
			// Non-looping SE track their own elapsed time against the clip length, which
			// CheckSound uses to tell when they end.
			m_OneShotFlag = true;
			m_PlayTime = 0.0f;
			m_TimeLength = clip.length;
			m_AudioSource.PlayOneShot( clip, m_Volume);
		}
		else
		{
			m_AudioSource.Play();
		}

		return true;
	}
	/// <summary>
	/// サウンドストップ.
	/// </summary>
	/// <param name="fadeTime">フェードアウト時間（０は即停止）.</param>
	public bool Stop( SoundManager.SOUND_KIND kind, float fadeTime) {
		// 再生中で、指定の種類でなければ処理しない
		if ( IsReady() == true)
		{
			return false;
		}
		if ( IsSounKind( kind) == false)
		{
			return false;
		}
		if(fadeTime <= 0.0f) {
			// A fade time of zero or less releases the slot at once.
			Release();
			return true;
		}

		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		// The fade-out starts from the current volume, so a sound caught mid fade-in fades down
		// from where it is.
		m_VolumeMax = m_Volume;
		SetState( STATE.FADE_OUT);
		return true;
	}

	public float GetVolume()
	{
		return m_AudioSource.volume;
	}

	/// <summary>
	/// SEの音量設定.
	/// </summary>
	/// <param name="volume">ボリューム.</param>
	public bool SetVolume(float volume) {
		// 再生中でなければ処理しない
		if ( IsReady() == true)
		{
			return false;
		}
		m_VolumeMax = volume;
		m_Volume = volume;
		m_AudioSource.volume = m_Volume;
		return true;
	}
	public bool SetPitch( float pitch)
	{
		// 再生中でなければ処理しない
		if ( IsReady() == true)
		{
			return false;
		}

		// Pitch is clamped, so 4.5 becomes 3 and -5 becomes -3, with a warning when debug logging
		// is on.
		if ( pitch > 3.0f)
		{
			pitch = 3.0f;
			if ( Property.debugLog)
			{
				Debug.LogWarning( "SetPitch pitch Error!!!" + pitch);
			}
		}
		if ( pitch < -3.0f)
		{
			pitch = -3.0f;
			if ( Property.debugLog)
			{
				Debug.LogWarning( "SetPitch pitch Error!!!" + pitch);
			}
		}
		m_Pitch = pitch;
		m_AudioSource.pitch = m_Pitch;
		return true;
	}
	/// <summary>
	/// 再生中のBGMをキーのサウンドにフェード
	/// </summary>
	public bool Fade2BGM( string str, AudioClip clip, float fadeTime, float volume, SoundManager.SOUND_KIND kind)
	{
		SoundManager snd = App.Sound;
		// A zero fade, or a slot already active with a different kind, is replaced outright: it is
		// released, re-cloned from that kind's source and played looping at once.
		if ( fadeTime <= 0.0f)
		{
			Release();
			Init( snd.GetAudioSource( kind));
			Play( kind, str, clip, fadeTime, volume, true);
			return true;
		}

		// 再生しているか、種類
		if ( IsReady() == false && IsSounKind( kind) == false)
		{
			Release();
			Init( snd.GetAudioSource( kind));
			Play( kind, str, clip, fadeTime, volume, true);
			return true;
		}
		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		// The fade-out scales by the new clip's volume, not the current one: with volume 0.8 over
		// 2 seconds the source is at 0.4 after 1 second. The key switches now, so CheckPlay
		// already reports the new name during the fade.
		m_VolumeMax = volume;
		m_Fade2Clip = clip;
		m_Key = str;
		SetState( STATE.FADE2_OUT);
		return true;
	}
	//--------------------------------------
	//	処理
	//======================================
	public void Update() {
		// READY and PAUSE have no case and do nothing.
		switch ( m_State) {
		case STATE.FADE_IN:
			{
				ExecFadeIn();
				break;
			}
		case STATE.PLAY:
			{
				ExecPlay();
				break;
			}
		case STATE.FADE_OUT:
			{
				ExecFadeOut();
				break;
			}
		case STATE.FADE2_OUT:
			{
				ExecFade2Out();
				break;
			}
		}
	}
	//-----------------------------------
	//	関数
	//===================================
	/// <summary>
	/// サウンド再生チェック(loop false)
	/// </summary>
	private bool CheckSound()
	{
		// ワンショットフラグがたっているならば
		// 時間チェック
		if ( m_OneShotFlag == true)
		{
			// One-shot sounds end when elapsed time reaches the clip length; looping sounds never
			// end here.
			if ( m_PlayTime >= m_TimeLength)
			{
				Release();
				return true;
			}
		}
		// ループしない音声のみ終了判定
		else if ( m_AudioSource.loop == false)
		{
			// 再生を終えている系統を消去
			if ( m_AudioSource.isPlaying == false)
			{
				// Other non-looping sounds end once the source stops on its own.
				Release();
				return true;
			}
		}
		return false;
	}
	private void ExecFadeIn() {

		// 再生チェック
		if ( CheckSound() == true)
		{
			return;
		}

		// フェードイン時間計算.
		m_FadeTime -= Time.deltaTime;

		if(m_FadeTime < 0.0f) {
			m_FadeTime = 0.0f;
		}
		// Volume ramps up linearly: with m_FadeTimeMax 1, after 0.25 seconds m_FadeTime is 0.75
		// and the volume is 0.25 of m_VolumeMax.
		float cal = ( m_FadeTimeMax - m_FadeTime) / m_FadeTimeMax;
		m_Volume = cal * m_VolumeMax;

		m_AudioSource.volume = m_Volume;

		if(m_FadeTime <= 0.0f){
			// 再生モードに移行.
			SetState( STATE.PLAY);
		}
	}
	private void ExecPlay() {

		// ワンショットならば再生時間計算
		if ( m_OneShotFlag == true)
		{
			// Elapsed time is clamped at the clip length, so the CheckSound call below releases
			// the slot on that same frame.
			m_PlayTime = m_PlayTime + Time.deltaTime;
			if ( m_PlayTime >= m_TimeLength)
			{
				m_PlayTime = m_TimeLength;
			}
		}

		// 再生チェック
		if ( CheckSound() == true)
		{
			return;
		}
	}
	private void ExecFadeOut() {

		// 再生チェック
		if ( CheckSound() == true)
		{
			return;
		}

		// フェードアウト時間計算.
		m_FadeTime -= Time.deltaTime;
		
		if(m_FadeTime < 0.0f) {
			m_FadeTime = 0.0f;
		}
		// Mirror of the fade-in ramp: with half the fade time left the volume is half of
		// m_VolumeMax, and at zero the slot is released.
		float cal = ( m_FadeTime) / m_FadeTimeMax;
		m_Volume = cal * m_VolumeMax;

		m_AudioSource.volume = m_Volume;

		if(m_FadeTime <= 0.0f){
			 Release();
		}
	}
	private void ExecFade2Out() {

		// 再生チェック
		if ( CheckSound() == true)
		{
			return;
		}

		// フェードアウト時間計算.
		m_FadeTime -= Time.deltaTime;
		
		if(m_FadeTime < 0.0f) {
			m_FadeTime = 0.0f;
		}
		float cal = ( m_FadeTime) / m_FadeTimeMax;
		m_Volume = cal * m_VolumeMax;

		m_AudioSource.volume = m_Volume;

		if(m_FadeTime <= 0.0f){
			// When the fade-out ends, the waiting clip starts looping with a fade-in of the same
			// length, so a 2 second crossfade takes 4 seconds in all.
			if ( Play( m_SoundKind, m_Key, m_Fade2Clip, m_FadeTimeMax, m_VolumeMax, true) == false)
			{
				Release();
			}
		}
	}
	/// <summary>
	/// ステートセット.
	/// </summary>
	private void SetState(STATE state) {
		m_State = state;
	}
	public void SetKind()
	{
		
	}
}
