/*
 * Shared button handling for retry-style result menus. Subclasses list child paths and message
 * names as ButtonCallbackInfo values and pass them to AttachEventToButtonMessage. That method
 * points the child's UIButtonMessage at this object, so a click sends that name here. Each virtual
 * handler passes OnButtonPush a delegate that notifies GameControl and fades out for 1 second. In
 * the fade-out callback it changes state or stage, fades in, closes and clears ButtonLock.
 */
using UnityEngine;

// リトライメニューで使用する(GameOverとResult兼用)
public class UIRetryMenuBase : UIController
{
	protected struct ButtonCallbackInfo
	{
		private string m_ObjectName;	// オブジェクト名
		private string m_FunctionName;	// メッセージ名

		public ButtonCallbackInfo(string obj_name, string func_name)
		{
			m_ObjectName = obj_name;
			m_FunctionName = func_name;
		}

		public string Object_Name
		{
			get {
				return m_ObjectName;
			}
		}

		public string Function_Name
		{
			get {
			return m_FunctionName;
			}
		}
	}

	// ボタンメッセージの設定を行う
	protected void AttachEventToButtonMessage(ref ButtonCallbackInfo info)
	{
		// The struct is passed by ref but only read, so this behaves like calling the string
		// overload with its two fields.
		AttachEventToButtonMessage(info.Object_Name, info.Function_Name);
	}

	/// <summary>
	/// 文字情報から、アタッチ先を縛る形
	/// </summary>
	protected void AttachEventToButtonMessage(string button_name, string event_func_name)
	{
		Transform self_trans = transform;

		Transform button = self_trans.FindChild(button_name);
		if (button == null) {
			// つぶつぶエフェクト専用なので パネルなしであり得るみたい
			return;
		}
		UIButtonMessage button_message = button.gameObject.GetComponent<UIButtonMessage>();
		if (button_message == null) {
			// つぶつぶエフェクト専用なので UIButton なしはあり得るみたい
			return;
		}

		button_message.target = gameObject;
		// Overwrites any target or function name the prefab already had.
		button_message.functionName = event_func_name;
	}

	/// <summary>
	/// タイトルに戻るプッシュ
	/// </summary>
	protected virtual void OnPushReturnTitle()
	{
		OnButtonPush(delegate() {
			App.GameControl.SendMessage("OnRequestTitleFadeStart");
			App.UI.FadeOut(delegate() {
				App.GameControl.SendMessage("OnCompleteTitleFadeOut");
				App.UI.StageSelect.Reset();
				App.State.Change(ApplicationManager.STATE.MENU);
				App.UI.FadeIn();
				Close();
				ButtonLock = false;
			}, 1.0f);
		});
	}

	/// <summary>
	/// ステージセレクトに戻るプッシュ
	/// </summary>
	protected virtual void OnPushStageSelect()
	{
		OnButtonPush(delegate() {
			App.GameControl.SendMessage("OnRequestStageSelectFadeStart");
			App.UI.FadeOut(delegate() {
				App.GameControl.SendMessage("OnCompleteStageSelectFadeOut");
				App.UI.FadeIn();
				Close();
				ButtonLock = false;
			}, 1.0f);
		});
	}

	/// <summary>
	/// ステージセレクトに戻るプッシュ(チュートリアル用)
	/// </summary>
	protected virtual void OnPushStageSelect2()
	{
		OnButtonPush(delegate() {
			
			App.GameControl.SendMessage("OnRequestStageSelectFadeStart");
			App.UI.FadeOut(delegate() {
				App.GameControl.SendMessage("OnCompleteStageSelectFadeOut");
				App.State.Change(ApplicationManager.STATE.STAGESELECT);
				// Unlike OnPushStageSelect, this one also switches to STAGESELECT and calls
				// GameClear before fading back in.
				GameController.GetInstance().GameClear();
				App.UI.FadeIn();
				Close();
				ButtonLock = false;
			}, 1.0f);
		});
	}

	/// <summary>
	/// リトライプッシュ
	/// </summary>
	protected virtual void OnPushRetry()
	{
		OnButtonPush(delegate() {
			App.GameControl.SendMessage("OnRequestRetryFadeStart");
			App.UI.FadeOut(delegate() {
				App.GameControl.SendMessage("OnCompleteRetryFadeOut");
				App.UI.FadeIn(delegate() {
					App.GameControl.SendMessage("OnCompleteRetryFadeIn");
					// The stage reload waits for the fade-in to finish, after Close has already
					// run.
					App.GameControl.ReqChangeStage(App.GameControl.NowStageCount);
				});
				Close();
				ButtonLock = false;
			}, 1.0f);
		});
	}
}
