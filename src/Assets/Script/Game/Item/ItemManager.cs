/*
 * Builds and tracks the items placed on a stage grid. CreateStage instantiates each entry through
 * Create and stores it both in a list and in a dictionary keyed by its "x,y" cell. It then pairs
 * tunnels of the same kind. Movement code calls GetStopPosition, which walks cell by cell and uses
 * CheckMove and IsHitVacuum to decide where a moving piece halts and what it reaches. Delete and
 * Release remove items from both collections, and IsComplete treats an empty list as a cleared
 * stage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ItemManager.
/// </summary>
public class ItemManager : Singleton<ItemManager> 
{
	//削除にかかる時間
	public const float DeleteTime = 0.5f;

	//ブロック
	public GameObject	ItemPrefab;
	/// <summary>
	/// Every item made by Create is parented under this object's transform, so it must be assigned
	/// before CreateStage runs.
	/// </summary>
	public GameObject	ItemRoot;

	//リスト管理
	private List<ItemBase> m_List = new List<ItemBase>();

	//検索しやすいように辞書も
	private Dictionary<string, ItemBase> m_Dictionary = new Dictionary<string, ItemBase>();

	/// <summary>
	/// 作成.
	/// </summary>
	public ItemBase Create(string assetName, int optionParam, int xIndex, int yIndex, int Width, int Height)
	{
		ItemBase item = null;
		GameObject obj = null;

		GameObject prefab = null;
		// With star mode off, star assets are skipped and the caller gets null, so no star is
		// placed.
		if(CustomSaveData.save_field.starModeFlag == false && assetName == "A_STAR"){
			return null;
		}
		// Prefabs are looked up by asset name in GameController's ItemList; an unknown name yields
		// null.
		if ( GameController.GetInstance().ItemList.ContainsKey(assetName) ) 
		{
			prefab = GameController.GetInstance().ItemList[assetName];
		}
		
		if( prefab == null )
		{
			return null;
		}
		
		obj = GameObject.Instantiate(prefab);
		if( obj != null )
		{
			item = obj.GetComponent<ItemBase>();
		}
		
		if( item != null )
		{
			item.transform.parent = ItemRoot.transform;
			
			item.Init(optionParam, xIndex, yIndex, Width, Height);
		}
		
		return item;	
	}
	
	/// <summary>
	/// ステージ生成.
	/// </summary>
	public bool CreateStage(StageDataList stageData)
	{
		StageDataList.ItemData itemData = null; 
		ItemBase item = null;
		
		if( stageData == null )
		{
			return false;
		}
		
		for( int i=0; i<stageData.itemData.Count; ++i )
		{
			itemData = stageData.itemData[i];
		
			if( itemData != null )
			{
				item = Create(itemData.assetName, itemData.optionParam, itemData.xPosition, itemData.yPosition, stageData.stageSettingData.Width, stageData.stageSettingData.Height);
			}
			
			
			if( item != null )
			{
				m_List.Add(item);
				
				// The key is the cell as "x,y", the format GetObject and GetStopPosition also
				// build; Dictionary.Add throws if two entries share a cell.
				m_Dictionary.Add(itemData.xPosition+","+itemData.yPosition, item);
			}
		}
		
		//トンネルの紐付け
		ItemTunnel tunnel = null;
		ItemTunnel target = null;
		ItemBase baseItem = null;
		ItemBase baseItem2 = null;

		ItemBase.KIND tunnelKind = ItemBase.KIND.NONE;
		ItemBase.KIND otherKind = ItemBase.KIND.NONE;
		

		// Pairs tunnels greedily: each unlinked tunnel links both ways with the first later
		// unlinked tunnel of the same kind. With three tunnels of one kind, the first two pair and
		// the third keeps a null Output.
		for( int cnt=0; cnt<m_List.Count; ++cnt )
		{
			baseItem = m_List[cnt];
			if(baseItem.GetItemKind() != ItemBase.ITEM_KIND.TUNNEL)
					continue;

			if( baseItem != null )
			{
				tunnel = baseItem.GetComponent<ItemTunnel>();
			}
			
			if(tunnel.Output != null)
			{
				continue;	
			}
			
			tunnelKind = tunnel.GetKind();

			
			for( int cnt2=cnt+1; cnt2<m_List.Count; ++cnt2 )
			{
				baseItem2 = m_List[cnt2];
				if(baseItem2.GetItemKind() != ItemBase.ITEM_KIND.TUNNEL)
						continue;
				
				if( baseItem2 != null )
				{
					target = baseItem2.GetComponent<ItemTunnel>();
				}
				
				if(target.Output != null)
				{
					continue;	
				}
				
				otherKind = target.GetKind();
				
				if( tunnelKind == otherKind )
				{
					tunnel.Output = target;
					target.Output = tunnel;
					
					break;
				}
			}
		}
		
		
		return true;
	}
	
	/// <summary>
	/// 削除.
	/// </summary>
	public void Release()
	{
		ItemBase item = null;
		
		//リストから作ったブロックオブジェクトを根こそぎ解放する
		for( int i=0; i<m_List.Count; ++i )
		{
			item = m_List[i];
			// Each item runs its own Release before its GameObject is destroyed; both collections
			// are then emptied so a new CreateStage starts fresh.
			if( item.gameObject != null )
			{
				item.Release();
				
				GameObject.Destroy(item.gameObject);
			}
		}
		
		m_List.Clear();
		m_Dictionary.Clear();
	}
	
	/// <summary>
	/// 削除.
	/// </summary>
	public void Delete(ItemBase item)
	{
		if( item == null )
		{
			return;
		}
		
		if( m_Dictionary != null )
		{
			// Removing from both collections keeps GetObject and IsComplete consistent; deleting
			// the last item makes IsComplete return true.
			m_Dictionary.Remove(item.GetDicKey());
		}
		
		if( m_List != null )
		{
			m_List.Remove(item);
		}
		
		item.Release();
		
		GameObject.Destroy(item.gameObject);
		
	}
	
	/// <summary>
	/// 移動停止位置を求める.
	/// </summary>
	public int GetStopPosition(ItemBase nowVacuum, ref int posX, ref int posY, ref int dis, int moveX, int moveY, int width, int height, ref ItemBase getItem)
	{
		ItemBase item = null;
		// Returns 1 when the move ends on an item or vacuum, 0 when it leaves the map or finds
		// nothing. Example: from x=2 with moveX=1 and width 5, steps reach 3, 4, then 5, off the
		// map, so posX becomes 5, dis 3, result 0.
		int x = posX;
		int y = posY;
		int prevX = posX;
		int prevY = posY;
		string key = string.Empty;

		dis = 0;

		// At most ten cells are checked; if none stops the piece, dis is reset to 0 and posX/posY
		// keep their start values.
		for( int cnt=0; cnt<10; ++cnt)
		{
			prevX = x;
			prevY = y;

			x += moveX;
			y += moveY;
			dis = dis + 1;

			if (x < 0 || y < 0 || x >= width || y >= height)
			{
				posX = x;
				posY = y;

				return 0;
			}

			key = x + "," + y;

			if (m_Dictionary.ContainsKey(key) == true)
			{
				item = m_Dictionary[key];

				// An item on the cell decides first; only if CheckMove declines is the cell tested
				// against vacuum suction.
				if (CheckMove (item, x, y, prevX, prevY, ref posX, ref posY, ref getItem, ref dis) == true)
				{
					return 1;
				}
			}

			ItemVacuum vacuum = IsHitVacuum(nowVacuum, ref dis, x, y, true);
			if (vacuum != null) {
				getItem = vacuum;
				posX = x;
				posY = y;
				return 1;
			}

		}
			
		dis = 0;

		return 0;
	}
	
	/// <summary>
	/// バキュームとの当たり判定.
	/// </summary>
	public ItemVacuum IsHitVacuum(ItemBase nowVacuum, ref int dis, int posX, int posY, bool isStop)
	{
		ItemBase item = null;
		bool hitFlag = true;
		ItemVacuum vacuum = null;
		ItemVacuum getVacuum = null;
		
		// For each vacuum whose effect trail covers the cell, d is the Manhattan distance to that
		// vacuum; isStop accepts d of 1 or more, otherwise d must exceed 1. A match other than
		// nowVacuum ends the scan; with nowVacuum null the last match wins.
		for( int cnt2=0; cnt2<m_List.Count; ++cnt2 )
		{
			hitFlag = true;
			item = m_List[cnt2];
			
			if( item.GetItemKind() == ItemBase.ITEM_KIND.VACUUM )
			{
				vacuum = item.GetComponent<ItemVacuum>();
				
				if( vacuum != null &&
				   vacuum.IsHit(posX, posY) == true &&
				   hitFlag == true )
				{
					int d = Mathf.Abs(posX - vacuum.GetPositionX()) + Mathf.Abs(posY - vacuum.GetPositionY());
				
					if (d >= 1 && isStop == true)
					{
						// 当たったバキュームはおさまる
						getVacuum = vacuum;
						if(nowVacuum != null && getVacuum != null){
							if(nowVacuum.GetInstanceID() != getVacuum.GetInstanceID()){
								getVacuum = item.GetComponent<ItemVacuum>();
								break;
							}
						}
						
					}
					else if (d > 1 && isStop == false)
					{
						getVacuum = vacuum;
						if(nowVacuum != null && getVacuum != null){
							if(nowVacuum.GetInstanceID() != getVacuum.GetInstanceID()){
								getVacuum = item.GetComponent<ItemVacuum>();
								break;
							}
						}
					}
				}
			}
		}
		
		
		return getVacuum;
	}

	/// <summary>
	/// 全て吸い込んでいるか.
	/// </summary>
	public bool IsComplete()
	{
		// Items leave the list only through Delete and Release, so an empty list means none
		// remain.
		if( m_List.Count <= 0 )
		{
			return true;
		}

		return false;
	}
	
	//座標指定で値を取ってくる.
	public ItemBase GetObject(int xIndex, int yIndex)
	{
		string key = xIndex+","+yIndex;
		
		if( m_Dictionary.ContainsKey(key) == true &&
		    m_Dictionary[key].DisableFlag == false )
		{
			return m_Dictionary[key];
		}
		
		return null;
	}

	//バキュームエフェクト更新
	public bool UpdateItem()
	{
		bool ret = false;

		ItemVacuum vacuum = null;
		// Rebuilds every vacuum's effect trail; returns true when at least one vacuum exists.
		for( int cnt=0; cnt<m_List.Count; ++cnt )
		{
			if( m_List[cnt].GetItemKind() == ItemBase.ITEM_KIND.VACUUM )
			{
				vacuum = m_List[cnt].GetComponent<ItemVacuum>();
				
				if( vacuum != null )
				{
					vacuum.UpdateEffect();

					ret = true;
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// INK, TUNNEL and JUMP halt the piece on the previous cell and report the item. With
	/// NoApproachFlag it also halts there, dis drops by one and nothing is reported. Any other
	/// blocking item is reported with the piece on the item's own cell. Non-stopping or ThroughFlag
	/// items return false.
	/// </summary>
	static public bool CheckMove(ItemBase item, int nowX, int nowY, int prevX, int prevY, ref int posX, ref int posY, ref ItemBase getItem, ref int dis)
	{
		if (item == null)
		{
			return false;
		}

		if (item.IsStop (nowX, nowY) == true && item.ThroughFlag == false)
		{
			if(item.GetItemKind() == ItemBase.ITEM_KIND.INK)
			{
				// とまるだけ
				getItem = item;
				posX = prevX;
				posY = prevY;
				return true;
			}
			else if(item.GetItemKind() == ItemBase.ITEM_KIND.TUNNEL)
			{
				// とまるだけ
				getItem = item;
				posX = prevX;
				posY = prevY;
				return true;
			}
			else if(item.GetItemKind() == ItemBase.ITEM_KIND.JUMP)
			{
				// とまるだけ
				getItem = item;
				posX = prevX;
				posY = prevY;
				return true;
			}
			else
			{
				if(item.NoApproachFlag == true){
					dis -= 1;	// 近づかず離れる
					posX = prevX;
					posY = prevY;
					return true;
				}
				else {
					// 吸われる
					//被っているのでposXやposYを更新している
					getItem = item;
					posX = nowX;
					posY = nowY;
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Star入手の処理.
	/// </summary>
	public bool ApplyStar(int xPos, int yPos)
	{
		ItemStar star = null;

		ItemBase item = Singleton<ItemManager>.GetInstance().GetObject(xPos, yPos);
		if( item != null && item.DisableFlag == false){
			star = item.GetComponent<ItemStar>();
		}

		if (star != null) {

			// The sound follows the count before this pickup: STAR1 for none, STAR2 for one, STAR3
			// for two or more.
			if(GameController.GetInstance().CurrentObject.StarCount == 0){
				App.Sound.PlaySE("STAR1", -1f, 0f, false);
			}else if(GameController.GetInstance().CurrentObject.StarCount == 1){
				App.Sound.PlaySE("STAR2", -1f, 0f, false);
			}else if(GameController.GetInstance().CurrentObject.StarCount >= 2){
				App.Sound.PlaySE("STAR3", -1f, 0f, false);
			}
			star.ApplyGet ();

			return true;
		}

		return false;
	}
}
