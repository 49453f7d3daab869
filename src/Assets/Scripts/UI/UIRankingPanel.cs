/*
 * One row of the ranking list. SetRankScore first hides every child of the rank holder. It then
 * shows a medal sprite for ranks 1 to 3, or the rank label otherwise. It sets the name and score,
 * wrapping both in colour markup when the row is the player's own. Finally it shows at most one
 * track-record sprite.
 */
using UnityEngine;

public class UIRankingPanel : MonoBehaviour
{
	private	const	int					MAX_TRACK_RECORD_NUM	= (int)SaveData.TRACK_RECORD.MAX_NUM;
	[SerializeField]	UILabel			m_NameLabel;
	[SerializeField]	UILabel			m_ScoreLabel;
	[SerializeField]	GameObject		m_RankParentObject;
	[SerializeField]	UILabel			m_RankLabel;
	[SerializeField]	UISprite		m_TopRankSprite;
	[SerializeField]	UISprite		m_SecondRankSprite;
	[SerializeField]	UISprite		m_ThirdRankSprite;
	private				UIDragPanelContents m_DragPanelContents;
	[SerializeField]	Color			m_MyScoreColor = Color.white;
	[SerializeField]	UISprite[]		m_TrackRecords = new UISprite[MAX_TRACK_RECORD_NUM];
	
	void	Awake()
	{
		m_DragPanelContents = gameObject.GetComponent<UIDragPanelContents>();
	}

	public void SetRankScore(int rank, string name, string score, SaveData.TRACK_RECORD track_record = SaveData.TRACK_RECORD.NONE, bool mine = false )
	{
		NGUITools.SetActiveChildren( m_RankParentObject, false );
		switch( rank )
		{
		case 1:
			NGUITools.SetActive( m_TopRankSprite.gameObject, true );
			break;
		case 2:
			NGUITools.SetActive( m_SecondRankSprite.gameObject, true );
			break;
		case 3:
			NGUITools.SetActive( m_ThirdRankSprite.gameObject, true );
			break;
		default:
			NGUITools.SetActive( m_RankLabel.gameObject, true );
			// Ranks from 4 up, and also 0 or negatives, show the number followed by the localized
			// rank suffix.
			m_RankLabel.text	= rank.ToString() + App.UI.GetCommonMessage(Message.Common_msg.RANKING_RANK);
			break;
		}

		if(	mine )
		{
			string code_r			= ((int)(m_MyScoreColor.r * 255)).ToString( "X2" );
			string code_g			= ((int)(m_MyScoreColor.g * 255)).ToString( "X2" );
			string code_b			= ((int)(m_MyScoreColor.b * 255)).ToString( "X2" );
			// Each 0–1 channel times 255 becomes two hex digits, so white gives "[FFFFFF]".
			string code				= "[" + code_r + code_g + code_b + "]";
			m_NameLabel.text		= code + name + "[-]";
			m_ScoreLabel.text		= code + score + "[-]";
		}else
		{
			m_NameLabel.text		= name;
			m_ScoreLabel.text		= score;
		}
		foreach( UISprite record in m_TrackRecords )
		{
			NGUITools.SetActive( record.gameObject, false );
		}
		// NONE leaves every track-record sprite hidden. Any other value indexes m_TrackRecords
		// directly.
		if( track_record != SaveData.TRACK_RECORD.NONE )
		{
			NGUITools.SetActive( m_TrackRecords[(int)track_record].gameObject, true );
		}
	}

	public UIDragPanelContents DragPanelContents
	{
		get{ return m_DragPanelContents; }
	}
}
