/*
 * Vacuum item that lays a trail of suction-effect objects from its cell along Direction. Setup
 * places the sprite and shadow, builds the trail and starts a looping scale pulse. The trail ends
 * at the map edge, a change of background kind or another vacuum, and IsHit tests cells against
 * it. ItemManager calls UpdateEffect to rebuild the trail and Release to destroy it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//吸い取り
public class ItemVacuum : ItemBase 
{
	public GameObject GuideEffectPrefab;
	public GameObject	VacuumEffectPrefab;

	//吸い込む向き
	public Player.DIR Direction;	
	
	private exSprite	m_Sprite = null;
	
	//吸い込みエフェクト
	private List<EffectVacuum>	m_EffectList = new List<EffectVacuum>();

	/// <summary>
	/// The base scales are captured in Setup, and the pulse multiplies them by m_LocalScale so that
	/// repeated updates never compound.
	/// </summary>
	private float		m_LocalScale = 1.0f;
	private Vector2		m_SpriteScale = Vector2.one;
	private Vector2		m_ShadowScale = Vector2.one;

	public override void Setup()
	{
		m_Sprite = GetComponent<exSprite>();
		
		Vector3 Pos = Common.GetMapPosition(m_PositionX, m_PositionY, m_Width, m_Height);
	
		if( m_Sprite != null )
		{
			m_Sprite.offset = new Vector2(Pos.x,Pos.y);

			m_SpriteScale = m_Sprite.scale;
		}
		
		
		if( m_ShadowObject != null )
		{
			m_ShadowObject.offset = new Vector2(Pos.x,Pos.y) + this.ShadowPosition;

			m_ShadowScale = m_ShadowObject.scale;
		}

		UpdateEffect();

		//微妙に膨らませる
		iTween.Init(this.gameObject);
		// Loops a factor between 1.0 and 1.2 over one second, ping-pong, applied to the sprite
		// and, only when the sprite exists, to the shadow.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 1.0f,
			"to", 1.2f,
			"time", 1.0f,
			"looptype", iTween.LoopType.pingPong,
			"easetype", iTween.EaseType.easeOutQuad,
			"onupdate", (Action<float>)((c) =>
		    {
				m_LocalScale = c;

				if (m_Sprite != null)
				{
					m_Sprite.scale = m_SpriteScale * m_LocalScale;
					if (m_ShadowObject != null)
					{
						m_ShadowObject.scale = m_ShadowScale * m_LocalScale;
					}
				}
		    }
		)));
	}

	public override void Release()
	{
		ReleaseEffect();
	}

	//エフェクト情報更新
	public void UpdateEffect()
	{
		// Old effects are destroyed first so stale trail cells never linger in m_EffectList, which
		// IsHit reads.
		ReleaseEffect();
		CreateEffect();
	}
	
	/// <summary>
	/// エフェクト生成.
	/// </summary>
	private void CreateEffect()
	{
		int dis = 0;
		EffectVacuum effect = null;
		GameObject obj = null;
		int x = GetPositionX();
		int y = GetPositionY();
		int width = GameController.GetInstance().stageData.stageSettingData.Width;
		int height = GameController.GetInstance().stageData.stageSettingData.Height;
		
		BackGroundBase BG = Singleton<BackGroundManager>.GetInstance().GetObject(x, y);
		
		BackGroundBase.KIND kind = BackGroundBase.KIND.NONE;
		
		if( BG != null )
		{
			kind = BG.GetBlockKind();
		}
		
		dis = GetEffectDistance(kind, width, height);

		// One effect per covered cell, numbered 1 to dis, parented beside the vacuum rather than
		// under it.
		for( int cnt=1; cnt<=dis; ++cnt )
		{
			Common.Move(Direction, ref x, ref y);
			
			obj = GameObject.Instantiate(VacuumEffectPrefab);
			if( obj != null )
			{
				effect = obj.GetComponent<EffectVacuum>();
			}

			if( effect != null )
			{
				effect.transform.parent = this.transform.parent;
				
				effect.Init(this, x, y, width, height, cnt);
				
				effect.SetDirection(this.Direction);
				
				m_EffectList.Add(effect);
			}
		}
	}
	
	/// <summary>
	/// エフェクト削除.
	/// </summary>
	public void ReleaseEffect()
	{
		for( int cnt=0; cnt<m_EffectList.Count; ++cnt )
		{
			GameObject.Destroy(m_EffectList[cnt].gameObject);
		}
		
		m_EffectList.Clear();
	}

	/// <summary>
	/// エフェクトを出せる距離.
	/// </summary>
	public int GetEffectDistance(BackGroundBase.KIND kind, int width, int height)
	{
		BackGroundBase backGroaund = null;
		ItemBase item = null;

		int x = GetPositionX();
		int y = GetPositionY();
		
		int val = 0;
		//加算する奴の最大数を取得
		if (this.Direction == Player.DIR.LEFT || this.Direction == Player.DIR.RIGHT)
		{
			val = GameController.GetInstance().stageData.stageSettingData.Width;
		}
		else
		{
			val = GameController.GetInstance().stageData.stageSettingData.Height;
		}
		
		// Walks outward from the vacuum, counting cells until one leaves the map, has a background
		// kind different from the vacuum's own cell, or holds another vacuum. Example: if three
		// cells qualify and the fourth is off the map, it returns 3; finishing the whole loop
		// returns 0.
		for( int cnt=0; cnt<=val; ++cnt )
		{
			Common.Move(this.Direction, ref x, ref y);

			//マップからはみ出してれば抜ける
			if (x < 0 || y < 0 || x >= width || y >= height)
			{
				return cnt;
			}
			
			//背景をとる
			backGroaund = Singleton<BackGroundManager>.GetInstance().GetObject(x, y);

			//違うなら抜ける
			if (backGroaund.GetBlockKind() != kind)
			{
				return cnt;
			}
			
			//アイテムをとる
			item = Singleton<ItemManager>.GetInstance().GetObject(x, y);

			//バキュームなら抜ける
			if (item != null && item.GetItemKind() == ItemBase.ITEM_KIND.VACUUM)
			{
				return cnt;
			}
		}
		
		return 0;
	}

	/// <summary>
	/// 当たり判定.
	/// </summary>
	public bool IsHit(int posX, int posY)
	{
		EffectVacuum item;
		
		// Only the first effect on the cell is consulted; its distance must be at least 1 to count
		// as a hit.
		for (int cnt = 0; cnt < m_EffectList.Count; ++cnt)
		{
			item = m_EffectList[cnt];
			
			if (item != null && posX == item.GetPositionX() && posY == item.GetPositionY())
			{
				if(item.GetDistance() >= 1){
					return true;
				}else{
					break;
				}
			}
		}
		
		return false;
	}

	//逆の方向を持ってる
	public Player.DIR GetPowerDir()
	{
		// Returns the opposite of Direction, or NONE for any other value.
		if(this.Direction == Player.DIR.LEFT){
			return Player.DIR.RIGHT;
		}else if(this.Direction == Player.DIR.RIGHT){
			return Player.DIR.LEFT;
		}else if(this.Direction == Player.DIR.UP){
			return Player.DIR.DOWN;
		}else if(this.Direction == Player.DIR.DOWN){
			return Player.DIR.UP;
		}

		return Player.DIR.NONE;
	}

	private void Update()
	{
	}
}
