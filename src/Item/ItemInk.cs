/*
 * Ink item. Setup hides the root sprite and places the Frame and Cover child sprites and any
 * shadow over the item's cell. CreateEffectInk spawns a paint effect below the item, and
 * SetPlayerIn re-layers the parts around the player's depth.
 */
using UnityEngine;
/// <summary>
/// アイテム：カラーインク.
/// </summary>
public class ItemInk : ItemBase
{
  public float EffectTime = 0.5f;//エフェクト再生時間
  public exAtlas AtlasInfo; //適用するTextureAtlas
  public GameObject EffectInkPrefab;//描画エフェクト用プレハブ
  private EffectInk m_EffectInk;//描画エフェクト
  private exSprite m_Sprite;
  private exSprite m_FrameSprite;
  private exSprite m_CoverSprite;

  public override void Setup ()
  {
    Transform wkObj = null;
    m_Sprite = GetComponent<exSprite>();
    if (m_Sprite != null) {
      // The root sprite is hidden; only the Frame and Cover children are shown.
      m_Sprite.renderer.enabled = false; 
    }

    wkObj = this.transform.FindChild("Frame");
    if (wkObj != null) {
      m_FrameSprite = wkObj.GetComponent<exSprite>();
    }
    wkObj = this.transform.FindChild("Cover");
    if (wkObj != null) {
      m_CoverSprite = wkObj.GetComponent<exSprite>();
    }
    Vector3 org = Common.GetMapPosition (m_PositionX, m_PositionY, m_Width, m_Height);
    // Both child sprites sit 18 units above the cell's map position, with the cover 2 units lower
    // than the frame.
    org.y += 18.0f;
    if (m_FrameSprite != null) {
      m_FrameSprite.offset = new Vector2 (org.x,org.y);
    }
    if (m_CoverSprite != null) {
      m_CoverSprite.offset = new Vector2 (org.x,org.y-2.0f);
    }
    if (m_ShadowObject != null) {
      m_ShadowObject.offset = new Vector2 (org.x,org.y) + ShadowPosition;
    }

    SetKind();

  }
  
  public void SetKind ()
  {
    Color setColor = Color.white;
    string setSpriteName = string.Empty; 
    //背景初期色を取得.
    ItemBase.GetColor( Kind, ref setColor, ref setSpriteName, false );
  }
  
  
  public void CreateEffectInk(BackGroundBase.KIND kind)
  {
    EffectBase wkEffect = null;
    // Needs m_ShadowObject, so the item must have been initialised with ShadowFlag on. The effect
    // is placed one block below the shadow, at EffectDepth.
    Vector3 org = m_ShadowObject.offset;
    org.y -= GameController.GetInstance ().BlockSize.y;
    org.z = GameController.GetInstance ().EffectDepth;
    wkEffect = Singleton<EffectManager>.GetInstance().Create(EffectBase.KIND.PAINT, org);
    if (wkEffect != null) {
      m_EffectInk = wkEffect.GetComponent<EffectInk> ();
    }
    if (m_EffectInk != null) {
      m_EffectInk.Init (kind);
      m_EffectInk.transform.position = org;
    }
    
  }
  
  
  /// <summary>
  /// Overrides the base version with the same shadow cleanup.
  /// </summary>
  public override void Release ()
  {
    if (m_ShadowObject != null) {
      GameObject.Destroy (m_ShadowObject.gameObject);
      m_ShadowObject = null; 
    }
  }
  
  public void SetPlayerIn()
  {
    // Sets root z to 0 and places the frame and cover one unit either side of PlayerDepth, so the
    // player is drawn between them.
    transform.localPosition = new Vector3(OffSetPosition.x, OffSetPosition.y, 0.0f);//プレイヤーより下げる
    if (m_FrameSprite != null) {
      m_FrameSprite.transform.localPosition = new Vector3(0.0f, 0.0f, GameController.GetInstance().PlayerDepth - 1.0f);//プレイヤーより下げる
    }
    if (m_CoverSprite != null) {
      m_CoverSprite.transform.localPosition = new Vector3(0.0f, 0.0f,GameController.GetInstance().PlayerDepth + 1.0f);//プレイヤーより下げる
    }
  }
  
}
