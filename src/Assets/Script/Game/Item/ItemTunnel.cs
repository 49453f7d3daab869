/*
 * Tunnel item whose Setup places its sprite and shadow at its grid cell's map position; Output
 * holds the partner tunnel that ItemManager links.
 */
using UnityEngine;

public class ItemTunnel : ItemBase 
{
	//紐付いてるオブジェクト
	public ItemTunnel Output;
	
	private exSprite m_Sprite = null;
	
	public override void Setup()
	{
		m_Sprite = GetComponent<exSprite>();
		
		Vector3 Pos = Common.GetMapPosition(m_PositionX, m_PositionY, m_Width, m_Height);
	
		if( m_Sprite != null )
		{
			m_Sprite.offset = new Vector2(Pos.x,Pos.y);
		}
		
		if( m_ShadowObject != null )
		{
			m_ShadowObject.offset = new Vector2(Pos.x,Pos.y) + this.ShadowPosition;
		}
		
	}
}
