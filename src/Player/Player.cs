/*
 * Grid-based player piece: Init creates the shadow, registers one state class per STATE value with
 * the StateManager, enters INIT and then calls Clear to reset position, scale and colour for the
 * stage. In WAIT, TouchMove turns a drag into a direction. Move, ApplyMove and GetFallPosition
 * then find the stop cell from block and item hits, and ChangeMove sets the move time and picks
 * the next state. When the move ends, ApplyMoveComplete copies the target cell into the current
 * cell and chooses the next state from HitItem, or FALL when off the grid. State classes share the
 * grid coordinates, HitItem and WallHitFlag through the public members. ApplyAnim* map a direction
 * to a clip name, and ApplyAnimation mirrors right-facing clips.
 */
using UnityEngine;
using SmoothMoves;

/// <summary>
/// プレイヤークラス
/// </summary>
public class Player : MonoBehaviour
{
	public exSprite	BodySprite;							// 本体
	public exSprite	FaceSprite;							// 顔の表示
	public GameObject	ShadowPrefab;						// 影
	/// <summary>
	/// Created once from ShadowPrefab in Init, parented to the player so it follows it, and
	/// destroyed and nulled by Release.
	/// </summary>
	private exSprite	m_ShadowSprite;						// 影
	/// <summary>
	/// Fetched in Init; PlayAnim does nothing while it is null.
	/// </summary>
	private SmoothMoves.BoneAnimation m_BoneAnimation;		// アニメーション

	/// <summary>
	/// NONE means "no constraint" in CheckForceDir and "keep the current facing" in ApplyAnimIdle.
	/// </summary>
	public enum DIR
	{
		NONE,
		LEFT,
		RIGHT,
		UP,
		DOWN,
		NUM
	}

	public enum STATE
	{
		INIT,
		WAIT,					// 待機
		MOVE,					// 移動（コントローラで押している時）
		MOVE_END,				// 移動おわり
		INK_JUMP,				// インクジャンプ
		INK_IN,					// インクジャンプイン
		INK_WAIT,				// インクジャンプ待機
		FALL,					// 落ちる
		FALL_COMPLETE,			// 落下終了
		CONVAIR,				// ベルトコンベア
		JUMP,					// ワープジャンプ
		JUMP_CHECK,				// ワープジャンプチェック
		VACUUM,					// バキューム
		VACUUM_CHECK,			// バキュームチェック
		COLORBALL_CHECK,		// カラーボールチェック
		TUNNEL_IN_MOVE,			// トンネル入る
		TUNNEL_OUT,				// トンネル出る
		TRAMPOLINE_IN_MOVE,		// トランポリン入る
		TRAMPOLINE_CHECK,		// トランポリンチェック
		TRAMPOLINE_OUT,			// トランポリン出る
		CLEAR_READY,			// クリア条件チェック
		CLEAR,					// クリア
		CLEAR_WAIT,				// メニューに戻る
		NUM
	}

	/// <summary>
	/// IsState compares against its CurrentStateNo; every state must be added in Init before the
	/// first Change.
	/// </summary>
	StateManager<STATE, Player> m_State = new StateManager<STATE, Player>();	// 状態管理

	/// <summary>
	/// Order matters: the shadow must exist before Clear positions it, and the states must be
	/// registered before ChangeState(INIT). A second call reuses the existing shadow because of the
	/// null check.
	/// </summary>
	public void Init( StageDataList stageData, bool isMenu  )
	{
		// 影の生成
		if ( m_ShadowSprite == null )
		{
			var go = Instantiate(ShadowPrefab);
			if ( go != null )
			{
				m_ShadowSprite = go.GetComponent<exSprite>();
			}

			if ( m_ShadowSprite != null )
			{
				// Parenting keeps the shadow's local offset, set in Clear, relative to the player.
				m_ShadowSprite.transform.parent = transform;
			}
		}

		// アニメーションコンポーネント取得
		m_BoneAnimation = GetComponent<SmoothMoves.BoneAnimation>();

		// 各状態の登録
		m_State.AddState( STATE.INIT,	typeof( PlayerState_Init ),	this );
		m_State.AddState( STATE.WAIT,	typeof( PlayerState_Wait ),	this );
		m_State.AddState( STATE.MOVE,	typeof( PlayerState_Move ),	this );
		m_State.AddState( STATE.MOVE_END, typeof( PlayerState_MoveEnd ), this );
		m_State.AddState( STATE.INK_JUMP, typeof( PlayerState_InkJump ), this );
		m_State.AddState( STATE.INK_IN, typeof( PlayerState_InkIn ), this );
		m_State.AddState( STATE.INK_WAIT, typeof( PlayerState_InkWait ), this );
		m_State.AddState( STATE.FALL, typeof( PlayerState_Fall ), this );
		m_State.AddState( STATE.FALL_COMPLETE, typeof( PlayerState_FallComplete ), this );
		m_State.AddState( STATE.CONVAIR, typeof( PlayerState_Convair ), this );
		m_State.AddState( STATE.JUMP, typeof( PlayerState_Jump ), this );
		m_State.AddState( STATE.JUMP_CHECK, typeof( PlayerState_JumpCheck ), this );
		m_State.AddState( STATE.VACUUM, typeof( PlayerState_Vacuum ), this );
		m_State.AddState( STATE.VACUUM_CHECK, typeof( PlayerState_VacuumCheck ), this );
		m_State.AddState( STATE.COLORBALL_CHECK, typeof( PlayerState_ColorBall_Check ), this );
		m_State.AddState( STATE.TUNNEL_IN_MOVE, typeof( PlayerState_Tunnel_In_Move ), this );
		m_State.AddState( STATE.TUNNEL_OUT, typeof( PlayerState_Tunnel_Out ), this );
		m_State.AddState( STATE.TRAMPOLINE_IN_MOVE, typeof( PlayerState_Trampoline_In_Move ), this );
		m_State.AddState( STATE.TRAMPOLINE_CHECK, typeof( PlayerState_Trampoline_Check ), this );
		m_State.AddState( STATE.TRAMPOLINE_OUT, typeof( PlayerState_Trampoline_Out ), this );
		m_State.AddState( STATE.CLEAR_READY, typeof( PlayerState_Clear_Ready ), this );
		m_State.AddState( STATE.CLEAR, typeof( PlayerState_Clear ), this );
		m_State.AddState( STATE.CLEAR_WAIT, typeof( PlayerState_ClearWait ), this );

		// 各状態の管理開始
		ChangeState( STATE.INIT );

		// 初期化
		Clear( stageData.stageSettingData.PlayerPosX, stageData.stageSettingData.PlayerPosY, stageData.stageSettingData.Width, stageData.stageSettingData.Height, stageData.stageSettingData.SpaceColor, isMenu );
	}

	/// <summary>
	/// Sets both the current and the target cell to the start cell so that no target from an
	/// earlier stage is committed. When isMenu is true, m_Scale keeps its previous value (1.0 at
	/// first); otherwise it becomes 0.5. Every later ApplyAnimation call reuses m_Scale, so the
	/// zoom lasts through animations.
	/// </summary>
	public void Clear( int xIndex, int yIndex, int Width, int Height, BackGroundBase.KIND kind, bool isMenu  )
	{
		Trans = transform;
		HitItem = null;
		MoveTimeMax = 0.0f;
		WallHitFlag = false;

		// Cached for SetVisible; until Clear runs, SetVisible does nothing.
		m_Render = renderer;
		
		m_PositionX = xIndex;
		m_PositionY = yIndex;
		m_TargetPositionX = xIndex;
		m_TargetPositionY = yIndex;

		if ( ! isMenu )
		{
			// メニューじゃない場合はズームアウトしておく
			m_Scale = 0.5f;
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
		}

		Vector3 pos = Common.GetMapPosition( xIndex, yIndex, Width, Height );
		
		Trans.localPosition = new Vector3( 0, 0, GameController.GetInstance().PlayerDepth );
		// Local offset from the player origin: 32 units down and +1 in z.
		m_ShadowSprite.transform.localPosition = new Vector3( 0.0f, -32.0f, 1.0f );

		SetSpritePosition( pos );

		SetPlayerColor( kind );

		// Direction starts as DOWN, so the first stage shows d_idle; on later stages the last
		// facing is kept.
		ApplyAnimIdle( Direction );
	}

	/// <summary>
	/// After this, a new Init creates a fresh shadow because the field is null again.
	/// </summary>
	public void Release()
	{
		if ( m_ShadowSprite != null )
		{
			Destroy( m_ShadowSprite.gameObject );
			m_ShadowSprite = null;
		}
	}

	/// <summary>
	/// 画面初期位置
	/// </summary>
	public void SetSpritePosition( Vector2 pos )
	{
		if ( Trans != null )
		{
			Trans.localPosition = new Vector3( pos.x, pos.y + 15.0f, GameController.GetInstance().PlayerDepth );
		}

		if ( m_ShadowSprite != null )
		{
			m_ShadowSprite.offset = new Vector2( 0, 0 );
		}

		if ( BodySprite != null )
		{
			BodySprite.offset = new Vector2( pos.x, pos.y + 15.0f );
		}

		if ( FaceSprite != null )
		{
			FaceSprite.offset = new Vector2( pos.x, pos.y + 15.0f );
		}
	}

	/// <summary>
	/// Falls back to white when there is no body sprite; the face colour is never read.
	/// </summary>
	public Color GetSpriteColor()
	{
		if ( BodySprite != null ) { return BodySprite.color;	}

		return Color.white;
	}

	public void SetSpriteColor( Color color )
	{
		if ( BodySprite != null ) { BodySprite.color = color; }
		if ( FaceSprite != null ) { FaceSprite.color = color; }
	}

	/// <summary>
	/// 移動適応
	/// </summary>
	public bool ApplyMove( ref int dis, int moveX, int moveY, int width, int height, ref bool wallFlag )
	{
		// あたり判定側も座標が変わる場合があるので、そのトレース
		m_TargetPositionX = GetPositionX();
		m_TargetPositionY = GetPositionY();

		// 停止する座標を求める
		GetFallPosition( ref m_TargetPositionX, ref m_TargetPositionY, ref dis, moveX, moveY, width, height, ref wallFlag );

		// 移動できるかどうか（１ブロック以上移動できるか）
		if ( dis > 0 )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// プレイヤー移動
	/// </summary>
	public bool Move( DIR dir, ref int dis, int width, int height, ref bool wallFlag )
	{
		if ( dir == DIR.LEFT && ApplyMove( ref dis, -1, 0,  width, height, ref wallFlag ) )
		{
			Direction = dir;
			return true;
		}

		if ( dir == DIR.RIGHT && ApplyMove( ref dis, 1, 0, width, height, ref wallFlag ) )
		{
			Direction =dir;
			return true;
		}

		if ( dir == DIR.UP && ApplyMove( ref dis, 0, 1, width, height, ref wallFlag ) )
		{
			Direction = dir;
			return true;
		}

		if ( dir == DIR.DOWN && ApplyMove( ref dis, 0, -1, width, height, ref wallFlag ) )
		{
			Direction = dir;
			return true;
		}

		return false;
	}

	/// <summary>
	/// エディットから戻ってきたときの調整
	/// </summary>
	public bool EditorMove( ref int dis, int width, int height, DIR forceDir = DIR.NONE )
	{
		return false;
	}

	/// <summary>
	/// タッチ操作
	/// </summary>
	public bool TouchMove( Vector3 basePos, Vector3 touchPos, int width, int height, DIR forceDir = DIR.NONE )
	{
		int dis = 0;
		bool moveFlag = false;
		DIR moveDir = DIR.NONE;

		if ( ! IsState( STATE.WAIT ) )
		{
			return false;
		}

		// WallHitFlag is passed by ref, so the collision search records its wall result on the
		// player.
		if ( moveFlag == false && basePos.x - touchPos.x >= this.TouchPower
			 && CheckForceDir( forceDir, DIR.LEFT )
			 && Move( DIR.LEFT, ref dis, width, height, ref WallHitFlag )
		   )
		{
			NowVacuumObj = null;
			moveDir = DIR.LEFT;
			moveFlag = true;
		}

		if ( moveFlag == false && basePos.x - touchPos.x <= -this.TouchPower
			 && CheckForceDir( forceDir, DIR.RIGHT )
			 && Move( DIR.RIGHT, ref dis, width, height, ref WallHitFlag )
		   )
		{
			moveDir = DIR.RIGHT;
			moveFlag = true;
		}

		if ( moveFlag == false && basePos.y - touchPos.y >= this.TouchPower
			 && CheckForceDir( forceDir, DIR.DOWN )
			 && Move( DIR.DOWN, ref dis, width, height, ref WallHitFlag )
		   )
		{
			moveDir = DIR.DOWN;
			moveFlag = true;
		}

		if ( moveFlag == false && basePos.y - touchPos.y <= -this.TouchPower
			 && CheckForceDir( forceDir, DIR.UP )
			 && Move( DIR.UP, ref dis, width, height, ref WallHitFlag )
		   )
		{
			moveDir = DIR.UP;
			moveFlag = true;
		}

		// dis still holds the distance from the Move call that succeeded.
		if ( moveFlag )
		{
			ChangeMove( moveDir, dis );

			return true;
		}

		return false;
	}

	/// <summary>
	/// 各種状態への遷移
	/// </summary>
	public bool ChangeMove( DIR dir, int dis, bool flag = false )
	{
		BackGroundBase hitBack = null;

		// ブロック移動音
		App.Sound.PlaySE( "SWIPE" );

		MoveTimeMax = MoveUnitTime * dis;

		ApplyAnimWalk( dir );

		// 移動距離が１以下でオブジェクトに触れている場合はアイテム処理へ
		// トランポリンかトンネル
		if ( dis <= 1 && HitItem != null )
		{
			bool moveFlag = true;

			hitBack = Singleton<BackGroundManager>.GetInstance().GetObject( HitItem.GetPositionX(), HitItem.GetPositionY() );
			// If the background under the item has a colour other than the player's, the item is
			// ignored and a plain MOVE follows.
			if ( hitBack != null && hitBack.GetBlockKind() != GetPlayerKind() )
			{
				moveFlag = false;
			}

			if ( moveFlag )
			{
				if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.TUNNEL )
				{
					ChangeState( STATE.TUNNEL_IN_MOVE );
					return true;
				}

				if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.JUMP )
				{
					ChangeState( STATE.TRAMPOLINE_IN_MOVE );
					return true;
				}

				if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.INK )
				{
					// インク移動開始
					JumpDistance = 1;
					ChangeState( STATE.INK_JUMP );
					return true;
				}
			}
		}

		if ( ! flag ) { ChangeState ( STATE.MOVE ); }

		return false;
	}

	/// <summary>
	/// ブロックに当たるか、底に当たるかを調べて到達地点を虎下む処理
	/// </summary>
	bool GetFallPosition( ref int x, ref int y, ref int dis, int moveX, int moveY, int width, int height, ref bool wallFlag )
	{
		int itemX = x;
		int itemY = y;
		int blockX = x;
		int blockY = y;

		int itemDistance = 0;
		int blockDistance = 0;
		int itemRet = 0;
		int blockRet = 0;

		ItemBase item = null;

		dis = -1;

		// ブロックの当り判定チェック
		blockRet = Singleton<BackGroundManager>.GetInstance().GetStopPosition( GetPlayerKind(), ref blockX, ref blockY, ref blockDistance, moveX, moveY, width, height, ref wallFlag );
		if ( blockRet == 1 )
		{
			if( dis == -1 )
			{
				x = blockX;
				y = blockY;
				dis = blockDistance;
			}
			else
			{
				if( dis > blockDistance )
				{
					x = blockX;
					y = blockY;
					dis = blockDistance;
				}
			}
		}

		// アイテムの当り判定チェック
		itemRet = Singleton<ItemManager>.GetInstance().GetStopPosition( NowVacuumObj, ref itemX, ref itemY, ref itemDistance, moveX, moveY, width, height, ref item );
		if ( itemRet == 1 )
		{
			if( dis == -1 )
			{
				HitItem = item;
				x = itemX;
				y = itemY;
				dis = itemDistance;
				wallFlag = false;
			}
			else
			{
				if( dis >= itemDistance )
				{
					HitItem = item;
					x = itemX;
					y = itemY;
					dis = itemDistance;
					wallFlag = false;
				}
			}
		}

		// Example with width 8: moving right gives x = 8, moving left gives x = -1.
		// ApplyMoveComplete then sees the cell as off-grid and enters FALL.
		if ( dis == -1 )
		{
			// 当り判定ノーヒットの為、画面外処理
			if ( moveX > 0 ) x = width;
			if ( moveX < 0 ) x = -1;
			if ( moveY > 0 ) y = height;
			if ( moveY < 0 ) y = -1;

			// The distance comes from the block search even though it reported no stop.
			dis = blockDistance;

			return false;
		}
		else
		{
			return true;
		}
	}

	public bool IsState( STATE state )
	{
		if ( m_State.CurrentStateNo == state ) return true;
		else return false;
	}

	public void ChangeState( STATE state )	{ m_State.Change( state ); }

	/// <summary>
	/// Position is the committed cell and Target is the cell being moved to; ApplyMoveComplete
	/// copies Target into Position.
	/// </summary>
	public int	GetPositionX() { return m_PositionX; }
	public int	GetPositionY() { return m_PositionY; }
	public int	GetTargetPositionX() { return m_TargetPositionX; }
	public int	GetTargetPositionY() { return m_TargetPositionY; }
	public void SetPositionX( int val ) { m_PositionX = val; }
	public void SetPositionY( int val ) { m_PositionY = val; }
	public void SetTargetPositionX( int val ) { m_TargetPositionX = val; }
	public void SetTargetPositionY( int val ) { m_TargetPositionY = val; }

	/// <summary>
	/// プレイヤーの色セット
	/// </summary>
	public void SetPlayerColor( BackGroundBase.KIND kind )
	{
		if ( kind == BackGroundBase.KIND.NONE ) { return; }

		Color col = Color.white;
		string code = string.Empty;

		m_PlayerColor = kind;
		BackGroundBase.GetColor( m_PlayerColor, ref col, ref code );

		PlayerMaterial.mainTexture = ColorTexture[(int)kind];
		if ( BodySprite != null ) { BodySprite.color = col; }
	}

	/// <summary>
	/// プレイヤーの色取得
	/// </summary>
	public BackGroundBase.KIND GetPlayerKind()
	{
		return m_PlayerColor;
	}

	/// <summary>
	/// 移動成功
	/// </summary>
	public void ApplyMoveComplete( bool apply = true )
	{
		if ( apply )
		{
			SetPositionX( GetTargetPositionX() );
			SetPositionY( GetTargetPositionY() );
		}

		// 画面外の場合
		if ( GetPositionX() < 0 || GetPositionY() < 0 || GetPositionX() >= GameController.GetInstance().stageData.stageSettingData.Width || GetPositionY() >= GameController.GetInstance().stageData.stageSettingData.Height )
		{
			// 穴に落ちる
			ChangeState( STATE.FALL );
		}
		else
		{
			// あたり判定が無い場合は移動終了
			if ( HitItem == null )
			{
				// インク移動の場合は減衰しているので初期化
				MoveSpeed = 0.0f;

				// 移動終了
				ChangeState( STATE.MOVE_END );
			}
			else
			{
				if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.INK )
				{
					// インク移動開始
					JumpDistance = 1;
					ChangeState( STATE.INK_JUMP );
				}
				else if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.CONVAIR )
				{
					// ベルトコンベア
					ChangeState( STATE.CONVAIR );
				}
				else if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.JUMP )
				{
					// トランポリンで移動開始
					ChangeState( STATE.TRAMPOLINE_IN_MOVE );
				}
				else if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.VACUUM )
				{
					ChangeState( STATE.VACUUM );
				}
				else if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.COLOR_BALL )
				{
					ChangeState( STATE.COLORBALL_CHECK );
				}
				else if ( HitItem.GetItemKind() == ItemBase.ITEM_KIND.TUNNEL )
				{
					// トンネルで移動開始
					ChangeState( STATE.TUNNEL_IN_MOVE );
				}
				else
				{
					ChangeState( STATE.MOVE_END );
				}
			}
		}
	}

	public void SetVisible( bool visible )
	{
		if ( m_Render != null )
		{
			m_Render.enabled = visible;
		}
	}

	/// <summary>
	/// 待機
	/// </summary>
	public bool ChangeWait()
	{
		if ( ! IsState( Player.STATE.MOVE_END ) && ! IsState( Player.STATE.INK_WAIT ) ) { return false; }

		ChangeState( STATE.WAIT );

		return true;
	}

	/// <summary>
	/// ジャンプ台
	/// </summary>
	public bool ChangeJump( DIR dir )
	{
		Direction = dir;
		ChangeState( STATE.JUMP );

		return true;
	}

	/// <summary>
	/// トンネル
	/// </summary>
	public bool ChangeTunnel( DIR dir, int posX, int posY )
	{
		Direction = dir;
		SetPositionX( posX );
		SetPositionY( posY );
		ChangeState( STATE.TUNNEL_IN_MOVE );

		return true;
	}

	/// <summary>
	/// クリア条件ready
	/// </summary>
	public bool ChangeClearReady()
	{
		ChangeState( STATE.CLEAR_READY );

		return true;
	}

	/// <summary>
	/// クリアステート遷移
	/// </summary>
	public bool ChangeClear()
	{
		ChangeState( STATE.CLEAR );
		return true;
	}

	/// <summary>
	/// 強制移動方向チェック
	/// </summary>
	public bool CheckForceDir( DIR force, DIR dir )
	{
		if ( force == DIR.NONE ) { return true; }

		if ( force == dir ) { return true; }
	
		return false;
	}

	/// <summary>
	/// アニメーション変更
	/// </summary>
	public void ApplyAnimWalk( DIR dir )
	{
		Direction = dir;

		if ( Direction == DIR.DOWN ) { ApplyAnimation( "d_walk" ); }
		if ( Direction == DIR.UP ) { ApplyAnimation( "u_walk" ); }
		if ( Direction == DIR.LEFT ) { ApplyAnimation( "l_walk" ); }
		if ( Direction == DIR.RIGHT ) { ApplyAnimation( "r_walk" ); }
	}

	/// <summary>
	/// Passing NONE keeps the stored facing, which is how Clear replays the last direction.
	/// </summary>
	public void ApplyAnimIdle( DIR dir = DIR.NONE )
	{
		// 引数が空で無い場合は、方向変更
		if ( dir != DIR.NONE ) { Direction = dir; }

		if ( Direction == DIR.DOWN ) { ApplyAnimation( "d_idle" ); }
		if ( Direction == DIR.UP ) { ApplyAnimation( "u_idle" ); }
		if ( Direction == DIR.LEFT ) { ApplyAnimation( "l_idle" ); }
		if ( Direction == DIR.RIGHT ) { ApplyAnimation( "r_idle" ); }
	}

	public void ApplyAnimConvair( DIR dir )
	{
		Direction = dir;

		if ( Direction == DIR.DOWN ) { ApplyAnimation( "d_convair" ); }
		if ( Direction == DIR.UP ) { ApplyAnimation( "u_convair" ); }
		if ( Direction == DIR.LEFT ) { ApplyAnimation( "l_convair" ); }
		if ( Direction == DIR.RIGHT ) { ApplyAnimation( "r_convair" ); }
	}

	public void ApplyAnimJumpPaint( DIR dir )
	{
		Direction = dir;

		if ( Direction == DIR.DOWN ) { ApplyAnimation( "d_jump_paint" ); }
		if ( Direction == DIR.UP ) { ApplyAnimation( "u_jump_paint" ); }
		if ( Direction == DIR.LEFT ) { ApplyAnimation( "l_jump_paint" ); }
		if ( Direction == DIR.RIGHT ) { ApplyAnimation( "r_jump_paint" ); }
	}

	public void ApplyAnimJump( DIR dir )
	{
		Direction = dir;

		if ( Direction == DIR.DOWN ) { ApplyAnimation( "d_jump" ); }
		if ( Direction == DIR.UP ) { ApplyAnimation( "u_jump" ); }
		if ( Direction == DIR.LEFT ) { ApplyAnimation( "l_jump" ); }
		if ( Direction == DIR.RIGHT ) { ApplyAnimation( "r_jump" ); }
	}

	public void ApplyAnimTrampoline( DIR dir )
	{
		Direction = dir;

		if ( Direction == DIR.DOWN ) { ApplyAnimation( "d_jump_trampoline" ); }
		if ( Direction == DIR.UP ) { ApplyAnimation( "u_jump_trampoline" ); }
		if ( Direction == DIR.LEFT ) { ApplyAnimation( "l_jump_trampoline" ); }
		if ( Direction == DIR.RIGHT ) { ApplyAnimation( "r_jump_trampoline" ); }
	}

	public void ApplyAnimTrampolineStart( DIR dir )
	{
		Direction = dir;

		if ( Direction == DIR.DOWN ) { ApplyAnimation( "d_jump_trampoline_start" ); }
		if ( Direction == DIR.UP ) { ApplyAnimation( "u_jump_trampoline_start" ); }
		if ( Direction == DIR.LEFT ) { ApplyAnimation( "l_jump_trampoline_start" ); }
		if ( Direction == DIR.RIGHT ) { ApplyAnimation( "r_jump_trampoline_start" ); }
	}

	/// <summary>
	/// Plays one clip for every direction; only the stored facing changes.
	/// </summary>
	public void ApplyAnimVacuum( DIR dir )
	{
		Direction = dir;
		ApplyAnimation( "vaccum" );
	}

	public void ApplyAnimClear( DIR dir )
	{
		Direction = dir;

		ApplyAnimation( "clear_start" );
	}

	// フレームで使用いなアニメーション
	public void ApplyAnimation( string str )
	{
		if ( str == "d_walk" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "u_walk" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "l_walk" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "r_walk" )
		{
			Trans.localScale = new Vector3( -m_Scale, m_Scale, 1.0f );
			str = "l_walk";
			PlayAnim( str );
		}
		
		if ( str == "d_convair" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "u_convair" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "l_convair" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "r_convair" )
		{
			Trans.localScale = new Vector3( -m_Scale, m_Scale, 1.0f );
			str = "l_convair";
			PlayAnim( str );
		}

		if ( str == "d_idle" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "u_idle" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "l_idle" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "r_idle" )
		{
			Trans.localScale = new Vector3( -m_Scale, m_Scale, 1.0f );
			str = "l_idle";
			PlayAnim( str );
		}

		if ( str == "d_jump_paint" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "u_jump_paint" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "l_jump_paint" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "r_jump_paint" )
		{
			Trans.localScale = new Vector3( -m_Scale, m_Scale, 1.0f );
			str = "l_jump_paint";
			PlayAnim( str );
		}

		if ( str == "d_jump_trampoline" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "u_jump_trampoline" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "l_jump_trampoline" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "r_jump_trampoline" )
		{
			Trans.localScale = new Vector3( -m_Scale, m_Scale, 1.0f );
			str = "l_jump_trampoline";
			PlayAnim( str );
		}

		if ( str == "d_jump_trampoline_start" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "u_jump_trampoline_start" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "l_jump_trampoline_start" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "r_jump_trampoline_start" )
		{
			Trans.localScale = new Vector3( -m_Scale, m_Scale, 1.0f );
			str = "l_jump_trampoline_start";
			PlayAnim( str );
		}

		if ( str == "d_jump" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "u_jump" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "l_jump" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
		if ( str == "r_jump" )
		{
			Trans.localScale = new Vector3( -m_Scale, m_Scale, 1.0f );
			str = "l_jump";
			PlayAnim( str );
		}

		if ( str == "clear_start" )
		{
			Trans.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			PlayAnim( str );
		}
		if ( str == "clear_loop" )
		{
			Trans.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			PlayAnim( str );
		}

		if ( str == "vaccum" )
		{
			Trans.localScale = new Vector3( m_Scale, m_Scale, 1.0f );
			PlayAnim( str );
		}
	}

	/// <summary>
	/// str is not used: this returns true whenever no clip at all is playing.
	/// </summary>
	public bool IsAnimComplete( string str )
	{
		if ( m_BoneAnimation.isPlaying ) { return false; }

		return true;
	}

	/// <summary>
	/// Stop followed by StopAll leaves only the requested clip running. Returns false when no
	/// BoneAnimation was found.
	/// </summary>
	public bool PlayAnim( string str )
	{
		if ( m_BoneAnimation != null )
		{
			m_BoneAnimation.Stop();
			m_BoneAnimation.Play( str, UnityEngine.PlayMode.StopAll );

			return true;
		}

		return false;
	}

	/// <summary>
	/// 星取得エフェクト適応
	/// </summary>
	public void ApplyGetStar( int xPos, int yPos )
	{
		ItemStar item = null;
		ItemBase objPtr = Singleton<ItemManager>.GetInstance().GetObject( xPos,yPos );
		if ( objPtr != null )
		{
			if (( objPtr.GetItemKind() == ItemBase.ITEM_KIND.STAR )&&( !objPtr.DisableFlag ))
			{
				item = objPtr.GetComponent<ItemStar>();
				if ( item != null )
				{
					item.ApplyGet();
				}
			}
		}
	}

	// 移動用トランスフォーム
	public Transform	Trans = null;
	public Player.DIR Direction = DIR.DOWN;		// 方向
	/// <summary>
	/// Indexed by colour kind in SetPlayerColor.
	/// </summary>
	public Texture2D[] ColorTexture = new Texture2D[6];
	
	public Vector2 TargetPosition1 = Vector3.zero;
	public Vector2 TargetPosition2 = Vector3.zero;
	
	public float ConvairTimeMax = 0.1f;				// ベルトコンベアの移動時間
	public float JumpTimeMax = 0.5f;				// かぼちゃジャンプの移動時間
	public float TunnelTimeMax = 0.5f;				// トンネル移動時間
	public float VacuumTimeMax = 0.5f;				// バキューム移動時間
	public float InkJumpTimeMax = 0.5f;				// インクジャンプ移動時間
	public float InkInTimeMax = 0.25f;				// インク落ちる時間
	public float ColorBallTimeMax = 0.5f;			// カラーボール移動時間
	/// <summary>
	/// Set to 1 before every INK_JUMP entered from this class.
	/// </summary>
	public int JumpDistance = 1;					// 移動距離割合
	public ItemBase HitItem = null;					// 当たり判定の返り値で、当たったオブジェクト
	public float MoveTime = 0.0f;					// 移動用タイマー
	public float MoveTimeMax = 0.0f;				// 移動する時間
	/// <summary>
	/// Minimum drag along one axis, in the units of the positions given to TouchMove.
	/// </summary>
	public float TouchPower = 30.0f;
	/// <summary>
	/// Move time per cell; ChangeMove multiplies it by the distance.
	/// </summary>
	public float MoveUnitTime = 0.1f;				// 移動単位時間

	/// <summary>
	/// Filled by the block search through GetFallPosition and cleared when an item is chosen as the
	/// stop.
	/// </summary>
	public bool WallHitFlag = false;				// めりこみ防止フラグ
	public float MoveSpeed = 0;						// 移動スピード
	/// <summary>
	/// The clear state compares this against 3 in star mode.
	/// </summary>
	public int StarCount = 0;						// ゲット済みの星の数

	public const int FallIndex = 0;					// クリア模様のフォルとインデックス
	public const int SuccessIndex = 1;				// クリア模様の成功インデックス

	public Material PlayerMaterial = null;			// モデル
	/// <summary>
	/// Passed to the item search on every move.
	/// </summary>
	public ItemBase NowVacuumObj = null;			// 現在バキュームしているオブジェクト

	public bool TrampolineOutFlag = false;			// トランポリンから飛び出すフラグ
	public float TrampolineMoveTimeMax = 0.5f;		// 飛んでいく時間
	public float TrampolineOutTimeMax = 0.25f;		// 飛んでいて壁に当たって飛び出る時間

	private Renderer m_Render = null;				// 見た目の点滅用
	/// <summary>
	/// NONE until SetPlayerColor receives another kind; the block search uses this value.
	/// </summary>
	private BackGroundBase.KIND m_PlayerColor = BackGroundBase.KIND.NONE;

	// 移動座標
	public int	m_PositionX;
	public int	m_PositionY;
	private int	m_TargetPositionX;
	private int	m_TargetPositionY;

	/// <summary>
	/// 1.0 until a non-menu Clear sets 0.5; ApplyAnimation uses it for every clip except the clear
	/// clips.
	/// </summary>
	private float m_Scale = 1.0f;
}
