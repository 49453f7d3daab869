/*
 * Runs a sound settings panel whose single ON/OFF switch turns music and sound effects on or off
 * together. Open reloads the saved settings, moves the switch and the label colours to match them,
 * and pops the panel in with a scale tween. Tapping the switch flips BGMEnabled, pauses everything
 * or restarts the menu music, gives SEEnabled the same value, redraws the switch and saves.
 */
using UnityEngine;

/// <summary>
///  サウンド設定用コントローラ
/// </summary>
public class UISound : UIController
{
	[SerializeField]
	/// <summary>
	/// スケールオブジェクト
	/// </summary>
	private GameObject m_ScaleObject = null;
	
	[SerializeField]
	/// <summary>
	/// ON表記のラベル
	/// </summary>
	private UILabel m_LabelOn = null;

	[SerializeField]
	/// <summary>
	/// OFF表記のラベル
	/// </summary>
	private UILabel m_LabelOff = null;

	[SerializeField]
	/// <summary>
	/// 有効時文字色
	/// </summary>
	private Color m_OnColor = new Color();

	[SerializeField]
	/// <summary>
	/// 無効時文字色
	/// </summary>
	private Color m_OffColor = new Color();
	
	[SerializeField]
	/// <summary>
	/// 有効時背景色
	/// </summary>
	private Color m_OnBgColor = new Color();

	[SerializeField]
	/// <summary>
	/// 無効時背景色
	/// </summary>
	private Color m_OffBgColor = new Color();
	
	[SerializeField]
	/// <summary>
	/// 背景用スプライト
	/// </summary>
	private UISprite m_BackgroundSprite = null;
	
	[SerializeField]
	/// <summary> 
	/// スイッチ用スプライト
	/// </summary>
	private UISprite m_Switch = null;
	
	/// <summary>
	/// スイッチの幅の半分
	/// </summary>
	private float m_SwitchWidthHalf;

	/// <summary>
	/// 起動処理
	/// </summary>
	void Start()
	{
		
	}
	
	/// <summary>
	/// 有効になった時
	/// </summary>
	public override void Open()
	{
		base.Open();
		SaveData.Load();
		AdjustForUI();
		
		// The grow tween starts after the UI is adjusted and goes from 10% to full size in 0.3 s.
		m_ScaleObject.transform.localScale = new Vector3( 0.1f, 0.1f, 1.0f );
		iTween.ScaleTo(m_ScaleObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "islocal", true));
	}

    /// <summary>
    /// 無効になった時
    /// </summary>
    public override void Close()
    {
        base.Close();
		// The lock is released after base.Close so that a later Open accepts input.
		ButtonLock = false;
    }

    /// <summary>
    /// 閉じるボタン押下処理
    /// </summary>
    private void OnClose()
	{
		// Closes immediately, with no shrink animation.
		Close();
	}

	/// <summary>
	/// アプリサウンドの処理
	/// </summary>
	private void OnPushSound()
	{
		// The flip comes first; the branches below write the new value again and set SEEnabled to
		// match it.
		SaveData.SystemSaveData.BGMEnabled = !SaveData.SystemSaveData.BGMEnabled;
		
		// falseの状態から進入した場合、BGMデータはすでに存在しない為
		// Unpauseは使えない
		if( SaveData.SystemSaveData.BGMEnabled == false ) {
			App.Sound.PauseAll(true);
			SaveData.SystemSaveData.BGMEnabled = false;
			SaveData.SystemSaveData.SEEnabled = false;
		} else {
			string bgmKey = App.GameControl.MenuBGM_Key;
			// Music restarts only when the game controller supplies a menu key; with an empty key
			// the flags still turn on but nothing plays.
			if( !string.IsNullOrEmpty(bgmKey) ) {
				App.Sound.PlayBGM( bgmKey, 1.0f, SoundManager.SOUND_KIND.BGM_00 );
			}
			SaveData.SystemSaveData.BGMEnabled = true;
			SaveData.SystemSaveData.SEEnabled = true;
		}
		
		AdjustForUI();
		// Saved after each toggle, so the value survives the SaveData.Load that Open performs.
		SaveData.Save();
	}
	
	/// <summary>
	/// 値に合わせてUIを調整
	/// </summary>
	private void AdjustForUI()
	{
		bool enable = SaveData.SystemSaveData.BGMEnabled;
		
		// Half the travel is the absolute value of the switch's current x, so the result is the
		// same on either side: with x = -30 this gives 30, ON moves the switch to -30 and OFF
		// moves it to +30.
		m_SwitchWidthHalf = Mathf.Abs(m_Switch.transform.localPosition.x);
		
		// ON
		if( enable ) {
			// ON fades the ON label in and the OFF label out over 0.1 s, and each tween writes the
			// colour through its onupdate callback.
			iTween.ValueTo( m_LabelOn.gameObject, iTween.Hash("from", Color.clear, "to", m_OnColor, "time", 0.1f, "onupdate", (System.Action<Color>)((c)=>m_LabelOn.color = c)));
			iTween.ValueTo( m_LabelOff.gameObject, iTween.Hash("from", m_OffColor, "to", Color.clear, "time", 0.1f, "onupdate", (System.Action<Color>)((c)=>m_LabelOff.color = c)));
			
			// The background fades from whatever colour it has now, so a toggle during a fade
			// continues from the current colour.
			iTween.ValueTo( m_BackgroundSprite.gameObject, iTween.Hash("from", m_BackgroundSprite.color, "to", m_OnBgColor, "time", 0.2f, "onupdate", (System.Action<Color>)((c)=>m_BackgroundSprite.color = c)));

			iTween.MoveTo( m_Switch.gameObject, iTween.Hash("position", new Vector3(-m_SwitchWidthHalf, 0, -1), "time", 0.2f, "islocal", true));
		}
		// OFF
		else {
			iTween.ValueTo( m_LabelOn.gameObject, iTween.Hash("from", m_OnColor, "to", Color.clear, "time", 0.1f, "onupdate", (System.Action<Color>)((c)=>m_LabelOn.color = c)));
			iTween.ValueTo( m_LabelOff.gameObject, iTween.Hash("from", Color.clear, "to", m_OffColor, "time", 0.1f, "onupdate", (System.Action<Color>)((c)=>m_LabelOff.color = c)));

			iTween.ValueTo( m_BackgroundSprite.gameObject, iTween.Hash("from", m_BackgroundSprite.color, "to", m_OffBgColor, "time", 0.2f, "onupdate", (System.Action<Color>)((c)=>m_BackgroundSprite.color = c)));
			
			iTween.MoveTo( m_Switch.gameObject, iTween.Hash("position", new Vector3(m_SwitchWidthHalf, 0, -1), "time", 0.2f, "islocal", true));
		}
	}
}
