/*
 * Convair item whose Setup, run at the end of ItemBase.Init, moves its sprite and any shadow to
 * its cell's map position, with the shadow shifted by ShadowPosition.
 */
using UnityEngine;
/// <summary>
/// アイテムカラーコンベア.
/// </summary>
public class ItemConvair : ItemBase
{
  public Player.DIR Direction;//取得方向
  private exSprite m_Sprite;

  public override void Setup ()
  {
    m_Sprite = GetComponent<exSprite>();
    Vector3 org = Common.GetMapPosition (m_PositionX, m_PositionY, m_Width, m_Height);
    if (m_Sprite != null) {
      m_Sprite.offset = new Vector2 (org.x,org.y);
    }
    if (m_ShadowObject != null) {
      m_ShadowObject.offset = new Vector2 (org.x,org.y) + ShadowPosition;
    }
  }


}
