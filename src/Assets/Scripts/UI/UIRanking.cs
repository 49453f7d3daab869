/*
 * Ranking screen that shows one of three score lists in a scrolling grid of reusable rows. Start
 * creates RANKING_LIST_NUM hidden rows from the prefab and records the scroll panel's starting
 * offsets. OnEnter highlights the weekly tab and, once the fade-in ends, asks App.Ranking for
 * data. UpdateRanking receives the lists, fills the player's name, rank and best-score labels, and
 * shows the weekly list. The tab handlers reset the scroll position and swap which stored list
 * fills the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRanking : UIController
{
	private	const	int						RANKING_LIST_NUM = 100;
	/// <summary>
	/// Starting clip-range y and panel y, captured in Start. ResetRankingDisp restores both so a
	/// newly chosen list starts scrolled to the top.
	/// </summary>
	private			float					m_OriginalClippingCenter_y;
	private			float					m_OriginalLocalPosition_y;
	[SerializeField]	GameObject				m_RankingPanel_Prefab;
	[SerializeField]	UILabel					m_MyNameLabel;
	[SerializeField]	UILabel					m_MyRankLabel;
	[SerializeField]	UILabel					m_MyHighScoreLabel;
	private				UIDraggablePanel		m_DraggablePanel;
	private				UIRankingPanel[]		m_RankingPanelList = new UIRankingPanel[RANKING_LIST_NUM];
	private				RankingData				m_MyRankingData;
	private				List<RankingData>		m_WeeklyRankingList;
	private				List<RankingData>		m_Top100RankingList;
	private				List<RankingData>		m_MyRankingList;
	private				UIGrid					m_UIGrid;
	[SerializeField]	UIRankingTabButton		m_TopLankerButton;
	[SerializeField]	UIRankingTabButton		m_WeeklyButton;
	[SerializeField]	UIRankingTabButton		m_MyRankingButton;
	[SerializeField]	Color					m_MyScoreColor = Color.white;
	private				GameObject[]			m_MyTrackRecords = new GameObject[(int)SaveData.TRACK_RECORD.MAX_NUM];

	protected override	void	OnEnter()
	{
		m_WeeklyButton.SetActiveButton( true );
		m_MyRankingButton.SetActiveButton( false );
		m_TopLankerButton.SetActiveButton( false );

		App.UI.FadeIn( () => {OnCompleteFade();}, 1.0f );
	}

	private	void	OnCompleteFade()
	{
		App.Ranking.getData();
	}
	
	// 初期化
	private void Start()
	{
		{
			Transform grid = base.transform.FindChild( "DraggablePanel/Grid" );
			if( grid != null )
			{
				for( int i = 0; i < RANKING_LIST_NUM; i++ )
				{
					GameObject obj = NGUITools.AddChild( grid.gameObject, m_RankingPanel_Prefab );
					if( obj != null )
					{
						// Zero-padded names, Item_00 to Item_99, keep alphabetical order the same
						// as numeric order.
						obj.name	= "Item_" + i.ToString( "D2" );
						UIRankingPanel ranking_panel	= obj.GetComponent<UIRankingPanel>();
						m_RankingPanelList[i]	= ranking_panel;
					}
				}
				Transform panel = base.transform.FindChild( "DraggablePanel" );
				if( panel != null )
				{
					m_DraggablePanel	= panel.gameObject.GetComponent<UIDraggablePanel>();
					if( m_DraggablePanel != null )
					{
						m_OriginalClippingCenter_y	= m_DraggablePanel.panel.clipRange.y;
						m_OriginalLocalPosition_y	= m_DraggablePanel.transform.localPosition.y;
						if( m_DraggablePanel.verticalScrollBar != null && m_DraggablePanel.horizontalScrollBar != null )
						{
							m_DraggablePanel.UpdateScrollbars(true);
							m_DraggablePanel.verticalScrollBar.scrollValue	= 0;
						}
					}
				}
				m_UIGrid = grid.gameObject.GetComponent<UIGrid>();
				if( m_UIGrid != null )
				{
					m_UIGrid.Reposition();
				}
				// Rows start hidden and static. ChangeRankingMode clears the static flag only
				// while it changes them.
				foreach( UIRankingPanel p in m_RankingPanelList )
				{
					p.gameObject.isStatic	= true;
					NGUITools.SetActive( p.gameObject, false );
				}
			}
		}
		{
			Transform root = base.transform.FindChild( "Panel Middle/Icon" );
			if( root != null )
			{
				for( int i = 0; i < (int)SaveData.TRACK_RECORD.MAX_NUM; i++ )
				{
					// Icons are found by name, e.g. index 3 looks for "Sprite (rank_03)".
					m_MyTrackRecords[i]	= root.FindChild( "Sprite (rank_" + i.ToString("D2") + ")" ).gameObject;
					if( m_MyTrackRecords[i] != null )
					{
						NGUITools.SetActive( m_MyTrackRecords[i], false );
					}
				}
			}
		}
	}

	private	void	OnPushClose()
	{
		OnButtonPush( () => 
			{
				App.UI.FadeOut( () => 
				{
					// The state changes to the menu while the screen is faded out. The buttons
					// unlock only after the fade-in completes.
					App.State.Change( ApplicationManager.STATE.MENU );

					Close();
					App.UI.FadeIn( () => { ButtonLock = false; }, 1.0f );

				}, 1.0f );
			}
		);
	}

	/// <summary>
	/// ランキングの再表示処理.
	/// </summary>
	public	void	UpdateRanking(ref RankingData my_rank_data, List<RankingData> weekly_list, List<RankingData> top_100_list, List<RankingData> my_list, int total_count )
	{
		m_MyRankingData			= my_rank_data;	// 自分のスコアを確保
		m_WeeklyRankingList		= weekly_list;
		m_Top100RankingList		= top_100_list;
		m_MyRankingList			= my_list;
		// Turns each 0–1 colour channel into two hex digits for a markup tag. White gives
		// "[FFFFFF]", and r = 0.5 gives 127, "7F". "[-]" ends the coloured span.
		string code_r			= ((int)(m_MyScoreColor.r * 255)).ToString( "X2" );
		string code_g			= ((int)(m_MyScoreColor.g * 255)).ToString( "X2" );
		string code_b			= ((int)(m_MyScoreColor.b * 255)).ToString( "X2" );
		string code				= "[" + code_r + code_g + code_b + "]";
		m_MyNameLabel.text		= App.UI.GetCommonMessage(Message.Common_msg.NAME) + code + SaveData.SystemSaveData.UserName + "[-]";
		// Ranks 1 to 9999 are shown as numbers. A rank of 0, a negative rank, or 10000 or more
		// shows the out-of-rank text.
		if( my_rank_data.rank > 0 && my_rank_data.rank < 10000 )
		{
			m_MyRankLabel.text	= App.UI.GetCommonMessage(Message.Common_msg.RANK) + " " + code + my_rank_data.rank.ToString() + App.UI.GetCommonMessage(Message.Common_msg.RANKING_RANK) + "[-]";
		}else
		{
			m_MyRankLabel.text	= code + App.UI.GetCommonMessage(Message.Common_msg.RANKING_OUT_OF_RANK) + "[-]";
		}
		m_MyHighScoreLabel.text	= App.UI.GetCommonMessage(Message.Common_msg.BEST_SCORE) + " " + code + App.GameControl.RankingHighScore + "[-]";
		// Shows the player's track-record icon only when the saved value indexes an icon that was
		// found. This only turns an icon on and never hides one.
		if(		(int)SaveData.SystemSaveData.TrackRecord > -1
			&&	(int)SaveData.SystemSaveData.TrackRecord < (int)SaveData.TRACK_RECORD.MAX_NUM
			&&	m_MyTrackRecords[(int)SaveData.SystemSaveData.TrackRecord] != null 
		)
		{
			NGUITools.SetActive( m_MyTrackRecords[(int)SaveData.SystemSaveData.TrackRecord], true );
		}
		
		ChangeRankingMode( weekly_list );
	}

	/// <summary>
	/// ランキングの表示モードを切り替える.
	/// </summary>
	private	void	ChangeRankingMode(List<RankingData> list)
	{
		// A null list leaves the rows exactly as they were.
		if( list == null ) return;
		for( int i = 0; i < RANKING_LIST_NUM; i++ )
		{
			m_RankingPanelList[i].gameObject.isStatic	= false;
			// Rows past the list's end are hidden, and entries beyond the first RANKING_LIST_NUM
			// are not shown.
			if(	list.Count <= i)
			{
				NGUITools.SetActive( m_RankingPanelList[i].gameObject, false );
			}else
			{
				NGUITools.SetActive( m_RankingPanelList[i].gameObject, true );
				SaveData.TRACK_RECORD record	= SaveData.TRACK_RECORD.NONE;
				int t;
				// A track record that doesn't parse as an integer stays NONE, while "2" becomes
				// TRACK_RECORD value 2.
				if( int.TryParse( list[i].track_record, out t ) )
				{
					record = (SaveData.TRACK_RECORD)t;
				}
				// Any row whose name and score both equal the player's own is highlighted. Another
				// player with the same name and score would be highlighted too.
				bool is_mine	= list[i].name == m_MyRankingData.name && list[i].score == m_MyRankingData.score;	// 名前とスコアが一緒だったら自分のランキングと判定
				m_RankingPanelList[i].SetRankScore( list[i].rank, list[i].name, list[i].score, record, is_mine );
			}
		}
		// Re-lays out the grid after rows were shown or hidden, before the rows are made static
		// again.
		m_UIGrid.Reposition();
		for( int i = 0; i < RANKING_LIST_NUM; i++ )
		{
			m_RankingPanelList[i].gameObject.isStatic	= true;
		}
	}
	
	/// <summary>
	/// ランキング表示のリセット.
	/// </summary>
	private	void	ResetRankingDisp()
	{
		// All three tabs are switched off here, and each caller switches its own tab back on
		// afterwards.
		m_WeeklyButton.SetActiveButton( false );
		m_MyRankingButton.SetActiveButton( false );
		m_TopLankerButton.SetActiveButton( false );
		m_DraggablePanel.transform.localPosition	= new Vector3( m_DraggablePanel.transform.localPosition.x, m_OriginalLocalPosition_y, m_DraggablePanel.transform.localPosition.z );
		m_DraggablePanel.panel.clipRange			= new Vector4( m_DraggablePanel.panel.clipRange.x, m_OriginalClippingCenter_y, m_DraggablePanel.panel.clipRange.z, m_DraggablePanel.panel.clipRange.w );
	}
	
	/// <summary>
	/// 自分のランキングボタンが押された.
	/// </summary>
	private	void	OnPushMyRanking()
	{
		ResetRankingDisp();
		m_MyRankingButton.SetActiveButton( true );
		ChangeRankingMode( m_MyRankingList );
	}
	
	
	/// <summary>
	/// 今週のランキングボタンが押された.
	/// </summary>
	private	void	OnPushWeeklyRanking()
	{
		ResetRankingDisp();
		m_WeeklyButton.SetActiveButton( true );
		ChangeRankingMode( m_WeeklyRankingList );
	}
	
	/// <summary>
	/// トップランカーボタンが押された.
	/// </summary>
	private	void	OnPushTopRankerRanking()
	{
		ResetRankingDisp();
		m_TopLankerButton.SetActiveButton( true );
		ChangeRankingMode( m_Top100RankingList );
	}
}
