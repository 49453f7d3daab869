/*
 * Builds a horizontal strip of how-to pages from prefabs the first time it is entered, and pages
 * through the strip by tweening this object sideways one grid cell at a time. Each page gets a
 * previous button unless it is first, a next button unless it is last, a row of page icons when
 * there is more than one page, and a background sprite picked by its index. The buttons send their
 * messages to this object, so presses reach OnPushNextHowTo and OnPushPrevHowTo, while
 * SetCloseButtonCallbackTarget sends each page's close button to another object.
 */
using UnityEngine;

public class UIHowTo : UIController
{
	struct PanelAndPageIconPair
	{
		public UIPanel			m_Panel;			//Addする前提の親Panel
		public PageIcon[]		m_PageIcons;		//表示すべきページアイコン
	}

	[SerializeField]
	GameObject					m_HowToPanel_Prefab;				//How To Panelのプレハブ
	[SerializeField]
	GameObject					m_HowToPanel_Prefab_Landscape;				//How To Panelのプレハブ
	[SerializeField]
	GameObject					m_NextButton_Prefab;				//How To Panelにくっつける「次のページ」ボタンのプレハブ
	[SerializeField]
	GameObject					m_PrevButton_Prefab;				//How To Panelにくっつける「前のページ」ボタンのプレハブ
	[SerializeField]
	GameObject					m_PageIcon;							//How To Panelにくっつけるページアイコン（親子関係は紐付けない）
	[SerializeField]
	UIGrid						m_Grid;								//Addする前提の親Panelのグリッド
	[SerializeField]
	float						m_LandScpePageIcon_Y			= -400f;

	string						m_SpriteName					= "bg_howto";	//スプライト名

	/// <summary>
	/// Null until the first OnEnter. A slot whose prefab or UIPanel is missing keeps a null
	/// m_Panel.
	/// </summary>
	PanelAndPageIconPair[]		m_HowToPanels;		//プレハブから生成し、アタッチするHowToPanel

	//プレハブからHow To Panelを生成する（各Panelには「Close」「次へ」「前へ」ボタン、ページアイコンがくっつけられる）
	protected override void OnEnter()
	{

		if( App.GameControl.LandscapeMode )
		{
			// Landscape pages are wider, and the same cellWidth is also the paging step.
			m_Grid.cellWidth	= 1200;
		}


		//初期座標に戻す
		transform.localPosition = new Vector3( 0, transform.localPosition.y, transform.localPosition.z );

		//生成する
		if( m_HowToPanels == null )
		{

			// The build runs only once; later entries just reset x, which brings back the first
			// page.
			m_HowToPanels = new PanelAndPageIconPair[ App.GameControl.HowToPanelNum ];		//Panel配列を作成
			
			for( int num = 0; num < App.GameControl.HowToPanelNum; ++num )
			{
				//生成する
				GameObject newObject;
				
				if( App.GameControl.LandscapeMode )
				{
					newObject = Instantiate( m_HowToPanel_Prefab_Landscape );
	
				}
				else
				{
					newObject = Instantiate( m_HowToPanel_Prefab );
	
				}
				
				//生成出来たかな？
				if( newObject == null ) continue;
				
				//HowToPanel入魂
				newObject.transform.parent = m_Grid.transform;
				
				//PanelComponentをちょっと取っとく
				m_HowToPanels[num].m_Panel = newObject.GetComponent<UIPanel>();
				// A page without a UIPanel gets no buttons, icons or sprite, and is never
				// repositioned or activated here.
				if( m_HowToPanels[num].m_Panel == null ) continue;

				//Panel上に置く
				Transform prevLocator = m_HowToPanels[num].m_Panel.transform.FindChild( "PrevButtonLocator" );
				Transform nextLocator = m_HowToPanels[num].m_Panel.transform.FindChild( "NextButtonLocator" );

				//「前のページ」ボタン
				if( num != 0 )
				{
					GameObject buttonObject = Instantiate( m_PrevButton_Prefab );
					if( buttonObject != null )
					{
						buttonObject.transform.parent = prevLocator;
						buttonObject.transform.localPosition = Vector3.zero;

						UIButtonMessage buttonMessage = buttonObject.GetComponent<UIButtonMessage>();
						if( buttonMessage != null )
						{
							// Sends the button's message to this object, so OnPushPrevHowTo
							// handles it.
							buttonMessage.target = gameObject;
						}

					}
				}

				if( num != App.GameControl.HowToPanelNum - 1 )
				{
					GameObject buttonObject = Instantiate( m_NextButton_Prefab );
					if( buttonObject != null )
					{
						buttonObject.transform.parent = nextLocator;
						buttonObject.transform.localPosition = Vector3.zero;

						UIButtonMessage buttonMessage = buttonObject.GetComponent<UIButtonMessage>();
						if( buttonMessage != null )
						{
							buttonMessage.target = gameObject;
						}

					}

				}

				//Panel上に「Closeボタン」は置かれているはず


				//2つ以上なら、ページアイコンも置く
				if( App.GameControl.HowToPanelNum > 1 )
				{
					// Splits the gap between the locators into N+1 steps so that N icons fit
					// between them: with 3 pages, prev at x -300 and next at 300, delta is 150 and
					// the icons sit at -150, 0 and 150.
					Vector3 delta = ( nextLocator.localPosition - prevLocator.localPosition ) / (App.GameControl.HowToPanelNum + 1 );
					m_HowToPanels[num].m_PageIcons = new PageIcon[ App.GameControl.HowToPanelNum ];
					for( int idx = 0; idx < App.GameControl.HowToPanelNum; ++idx )
					{

						GameObject pageIconObject = NGUITools.AddChild( m_HowToPanels[num].m_Panel.gameObject , m_PageIcon );	//pageiconプレハブからpage icon生成
						if( pageIconObject == null )
						{
							continue;
						}

						m_HowToPanels[num].m_PageIcons[idx] = pageIconObject.GetComponent<PageIcon>();
						if( m_HowToPanels[num].m_PageIcons[idx] == null )
						{
							continue;
						}

						//アクティブ状況を決める
						m_HowToPanels[num].m_PageIcons[idx].SetNowPage( ( num == idx ) );

						//前後のボタン位置の間に等間隔でページアイコンを置く
						m_HowToPanels[num].m_PageIcons[idx].transform.localPosition =  prevLocator.localPosition + ( delta*(idx+1) );

						// In landscape only y is replaced by the serialized value, and the x
						// spacing is kept.
						if( App.GameControl.LandscapeMode )
						{
							m_HowToPanels[num].m_PageIcons[idx].transform.localPosition = new Vector3( m_HowToPanels[num].m_PageIcons[idx].transform.localPosition.x , m_LandScpePageIcon_Y , m_HowToPanels[num].m_PageIcons[idx].transform.localPosition.z );
						}
					}
				}

				//How To Panelに指定スプライトを設定する
				Transform sprite = newObject.transform.FindChild( "Sprite" );
				if( sprite != null )
				{
					UISprite sp = sprite.gameObject.GetComponent<UISprite>();
					if( sp != null )
					{
						// D2 pads the index to two digits, so page 3 uses bg_howto03.
						sp.spriteName = m_SpriteName + num.ToString("D2");
					}

				}	

				//初期情報を設定していく
				newObject.transform.localPosition = Vector3.zero;
				newObject.transform.localScale = Vector3.one;
				NGUITools.SetActive( newObject, true );

			}

			// Lays the pages out side by side at cellWidth spacing once every page is added.
			m_Grid.Reposition();
		}
	}


	//HowToTwoパネル移動終わったよ
	void OnCompleteMoveHowTwo()
	{
		ButtonLock = false;
	}

	//Closeボタンのコールバック先を設定する（親GameObjectから使うよ）
	public void SetCloseButtonCallbackTarget( GameObject target )
	{
		// OnEnter must have run first, since m_HowToPanels is null before then. Pages without a
		// "Button Close" child or its UIButtonMessage are skipped.
		for( int i = 0; i < m_HowToPanels.GetLength( 0 ); ++i )
		{
			if( m_HowToPanels[i].m_Panel == null ) continue;
			Transform closeButton = m_HowToPanels[i].m_Panel.transform.FindChild( "Button Close" );
			if( closeButton == null ) continue;
			UIButtonMessage buttonMessage = closeButton.gameObject.GetComponent<UIButtonMessage>();
			if( buttonMessage == null ) continue;

			buttonMessage.target = target;
		}
	}

	//次へ
	void OnPushNextHowTo()
	{
		OnButtonPush(() => {
			
			// Moving the container left by one cell puts the next page where the current one was.
			// The last page has no next button and the first has no previous button, which keeps
			// paging inside the strip.
			float x = transform.localPosition.x - m_Grid.cellWidth;
			// The tween ignores time scale, and its completion calls OnCompleteMoveHowTwo, which
			// clears ButtonLock.
			iTween.MoveTo( gameObject, iTween.Hash( "ignoretimescale", true , "x", x, "islocal", true , "oncomplete", "OnCompleteMoveHowTwo" ) );

			
		});
	}

	//前へ
	void OnPushPrevHowTo()
	{
		OnButtonPush(() => {
			
			float x = transform.localPosition.x + m_Grid.cellWidth;
			iTween.MoveTo( gameObject, iTween.Hash( "ignoretimescale", true , "x", x, "islocal", true , "oncomplete", "OnCompleteMoveHowTwo" ) );

			
		});

	}
	

}
