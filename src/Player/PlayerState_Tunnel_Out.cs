/*
 * Brings the player out of a tunnel. Entry finds the exit through the HitItem tunnel's Output,
 * snaps the player to that cell, targets the next cell ahead, makes the player visible and starts
 * it at a tiny scale. Each frame it lerps to the target at double speed and grows back to full
 * scale by the halfway point. On landing, foreign-coloured floor starts a jump; otherwise it
 * collects any star, then stops on an item, keeps walking if Owner.Move allows, or waits.
 */
using UnityEngine;

public class PlayerState_Tunnel_Out : State< Player >
{
	private float	m_MoveTime;
	private float	m_MoveTimeMax;

	private	Vector2	m_LocalScale = Vector2.one;


	public override void OnEnter()
	{
		// トンネル.
		ItemTunnel	tunnel   = null;
		ItemTunnel	tunnel_out = null;
		ItemBase	item     = Owner.HitItem;

		int x = Owner.GetPositionX();
		int y = Owner.GetPositionY();


		// アイテム側トンネルを取得.
		if( item != null )
		{
			tunnel = item.GetComponent<ItemTunnel>();
		}

		// 接続しているトンネル
		if( tunnel != null )
		{
			// インプットトンネルが新アウトトンネル.
			tunnel_out = tunnel.Output;
		}


		m_MoveTime	  = 0.0f;
		// Time advances at twice deltaTime, so the exit takes 0.35 real seconds.
		m_MoveTimeMax = 0.7f;	// 移動イージング時間決定.


		// 新しいトンネルだったら.
		if( tunnel_out != null )
		{
			// Without an Output tunnel the player leaves from its current cell instead.
			x = tunnel_out.GetPositionX();
			y = tunnel_out.GetPositionY();
		}


		// 今の座標に反映.
		Vector3 target = Common.GetMapPosition(	x,
												y,
												GameController.GetInstance().stageData.stageSettingData.Width,
												GameController.GetInstance().stageData.stageSettingData.Height );

		Owner.SetSpritePosition( target );
		Owner.SetPositionX( x );
		Owner.SetPositionY( y );


		// １つ移動する.
		Common.Move( Owner.Direction, ref x, ref y );

		// 目的地点を保存.
		Owner.SetTargetPositionX( x );
		Owner.SetTargetPositionY( y );


		// 反映させておく.
		Owner.SetVisible( true );


		// アニメーション.
		Owner.ApplyAnimJump( Owner.Direction );


		// 最初のローカルスケールを保存して.
		m_LocalScale = transform.localScale;

		// 0にしておく.
		transform.localScale = new Vector3( 0.01f, 0.01f, 1.0f );

		// トンネルから出る音.
		App.Sound.PlaySE("TUNNEL_OUT");
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		// 時間を加算.
		m_MoveTime += 2.0f * Time.deltaTime;
		if( m_MoveTime >= m_MoveTimeMax )
		{
			m_MoveTime= m_MoveTimeMax;
		}


		// 移動座標を計算
		Vector2		origin = Common.GetMapPosition(
									Owner.GetPositionX(),
									Owner.GetPositionY(),
									GameController.GetInstance().stageData.stageSettingData.Width,
									GameController.GetInstance().stageData.stageSettingData.Height );
		Vector2		target = Common.GetMapPosition(
									Owner.GetTargetPositionX(),
									Owner.GetTargetPositionY(),
									GameController.GetInstance().stageData.stageSettingData.Width,
									GameController.GetInstance().stageData.stageSettingData.Height );


		// 移動率.
		float time = m_MoveTime/m_MoveTimeMax;

		// 移動を計算.
		Owner.SetSpritePosition(
			Vector2.Lerp( origin, target, time ) );


		// 移動率.
		if( time >= 0.5f )
		{
			// Clamping makes growth finish at the midpoint: at time 0.25 the factor 0.25 / 0.5
			// gives half scale, and from 0.5 on it stays at full scale.
			time = 0.5f;
		}

		// ローカルスケールを計算.
		float	scale_x = m_LocalScale.x * ( time / 0.5f );
		float	scale_y = m_LocalScale.y * ( time / 0.5f );

		// Guards a zero factor, which only happens while time is still 0.
		if( Mathf.Abs( scale_x ) <= 0.0f )
		{
			scale_x = 0.001f;
		}
		if( Mathf.Abs( scale_y ) <= 0.0f )
		{
			scale_y = 0.001f;
		}

		// ローカルスケールを変更.
		Vector3 local_scale = transform.localScale;
		local_scale.x = scale_x;
		local_scale.y = scale_y;
		transform.localScale = local_scale;


		// 移動が終了したら.
		if( m_MoveTime >= m_MoveTimeMax )
		{
			// 座標API
			Owner.SetPositionX( Owner.GetTargetPositionX() );
			Owner.SetPositionY( Owner.GetTargetPositionY() );

			// 着地先のカラーチェック.
			BackGroundBase	ground = BackGroundManager.GetInstance().GetObject( Owner.GetPositionX(), Owner.GetPositionY() );
			if( ground != null )
			{
				// プレイヤーの色じゃない場合ジャンプ.
				if( ground.GetBlockKind() != Owner.GetPlayerKind() )
				{
					Owner.ChangeJump( Owner.Direction );

					return;
				}
			}


			// 移動先にスターが有ったら.
			if( ItemManager.GetInstance().ApplyStar(
					Owner.GetPositionX(),
					Owner.GetPositionY() ) == true )
			{
				// アイテム取得.
				Owner.StarCount++;
			}


			// 移動先にアイテムがあったら.
			ItemBase item = ItemManager.GetInstance().GetObject(
														Owner.GetPositionX(),
														Owner.GetPositionY() );
			// An item on the exit cell ends the move there and is kept in HitItem.
			if( item != null )
			{
				// アイテムを取得.
				Owner.HitItem = item;

				// 移動完了.
				Owner.ApplyMoveComplete( true );

				return;
			}
			else
			{
				// アイテムが無かった.
				Owner.HitItem = null;

				// プレイヤーを移動.
				int move_cnt = 0;
				// Owner.Move fills move_cnt, which is passed on to ChangeMove; when Owner.Move
				// returns false the code falls through to WAIT.
				if( Owner.Move(
						Owner.Direction,
						ref move_cnt,
						GameController.GetInstance().stageData.stageSettingData.Width,
						GameController.GetInstance().stageData.stageSettingData.Height,
						ref Owner.WallHitFlag ) == true )
				{
					// 変更.
					Owner.ChangeMove( Owner.Direction, move_cnt );

					return;
				}
			}


			// その場に待機.
			Owner.ChangeState( Player.STATE.WAIT );
		}
	}
}
