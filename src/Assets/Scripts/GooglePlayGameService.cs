using UnityEngine;

/// <summary>
/// Google Play ゲームサービス(実績).
/// UnityのSocialで報告する.
/// </summary>
public class GooglePlayGameService : Singleton<GooglePlayGameService>
{
	/// <summary>
	/// 実績の解除.
	/// </summary>
	/// <param name="id">実績ID</param>
	/// <param name="progress">進み具合(100で解除)</param>
	public void UnlockAchievement( string id, float progress )
	{
		// Failures are only logged and never retried, so the achievement stays as it was until it
		// is reported again.
		Social.ReportProgress( id, progress, ( bool success ) => {
			if( !success )
			{
				Debug.Log( "GooglePlayGameService: UnlockAchievement failed " + id );
			}
		} );
	}

	/// <summary>
	/// 実績一覧の表示.
	/// </summary>
	public void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}
}
