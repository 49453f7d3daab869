/*
 * Places a directional effect on a grid cell for an item. Init stores the cell, the grid size, the
 * owning item and a distance. SetDirection then turns and positions the effect from those values,
 * so Init has to come first.
 */
using UnityEngine;

public class EffectVacuum : EffectBase
{

	private exSprite m_Sprite;
	
	// 方向
	private Player.DIR m_Direction;
	// 位置
	private int m_PositionX;
	private int m_PositionY;

	private int m_Width;
	private int m_Height;

	private ItemVacuum m_ItemVacuum;
	private int m_Distance;

	public void Init(ItemVacuum item,int posX,int posY,int width,int height,int dis)
	{
		m_Sprite = this.GetComponent<exSprite>();
		m_PositionX = posX;
		m_PositionY = posY;
		m_Width = width;
		m_Height = height;

        m_ItemVacuum = item;
		m_Distance = dis;

		if(m_Sprite != null) {
		}
	}
	/// <summary>
	/// The effect sits half of BlockSize.y away from the cell's map position in the direction dir
	/// and is rotated to face it. Any other dir value leaves the transform as it was.
	/// </summary>
	public void SetDirection(Player.DIR dir)
	{
		Vector3 mapPos = Common.GetMapPosition(m_PositionX,m_PositionY,m_Width,m_Height);

		m_Direction = dir;
		if(m_Sprite != null) {
		}
		if(dir == Player.DIR.RIGHT) {
			// Depth is ItemDepth minus (Height - PositionY), so rows with smaller y get a smaller
			// z; with Height 8, a cell in row 2 sits at ItemDepth - 6.
			this.transform.localPosition = new Vector3(mapPos.x + GameController.GetInstance().BlockSize.y/2,mapPos.y,GameController.GetInstance().ItemDepth - (m_Height - m_PositionY));
			this.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,90.0f,0.0f));
		}
		if(dir == Player.DIR.UP) {
			this.transform.localPosition = new Vector3(mapPos.x,mapPos.y + GameController.GetInstance().BlockSize.y/2,GameController.GetInstance().ItemDepth - (m_Height - m_PositionY));
			this.transform.localRotation = Quaternion.Euler(new Vector3(270.0f,90.0f,0.0f));
		}
		if(dir == Player.DIR.LEFT) {
			this.transform.localPosition = new Vector3(mapPos.x - GameController.GetInstance().BlockSize.y/2,mapPos.y,GameController.GetInstance().ItemDepth - (m_Height - m_PositionY));
			this.transform.localRotation = Quaternion.Euler(new Vector3(180.0f,90.0f,0.0f));
		}
		if(dir == Player.DIR.DOWN) {
			this.transform.localPosition = new Vector3(mapPos.x,mapPos.y - GameController.GetInstance().BlockSize.y/2,GameController.GetInstance().ItemDepth - (m_Height - m_PositionY));
			this.transform.localRotation = Quaternion.Euler(new Vector3(90.0f,90.0f,0.0f));
		}
	}

	public int GetDistance()
	{
		return m_Distance;
	}

	public int GetPositionX()
	{
		return m_PositionX;
	}
	public int GetPositionY()
	{
		return m_PositionY;
	}
}
