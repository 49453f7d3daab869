/*
 * Collectable star. Setup layers the Star and Back sprites and the shadow, spawns a looping
 * particle and starts a bobbing motion. ApplyGet marks the star disabled, replaces the bob, adds a
 * flip and a one-shot particle, and Update then fades the star out over m_TimeMax. Release
 * destroys the shadow and both particles.
 */
using UnityEngine;
using System;
/// <summary>
/// アイテムスター.
/// </summary>
public class ItemStar : ItemBase
{
  public GameObject ParticlePrefab;//パーティクル用プレハブ
  public GameObject ParticleOneShotPrefab;//パーティクル用プレハブ
  private Transform m_Transform;//自分自身のトランスフォーム
  private exSprite m_StarSprite;//星スプライト
  private exSprite m_BackSprite;//後ろ側のスプライト
  private float m_Time;//移動時間
  private float m_TimeMax = 1.0f;//最大時間
  private bool m_Flag;//フラグ
  private GameObject m_ParticleObj;//パーティクル用のオブジェクト(取得時に消すように持っておく)
  private GameObject m_ParticleOneObj;//パーティクル用のオブジェクト(消えないように持っておく)
  Color m_Color = Color.white;
  Vector2 m_LocalScale = Vector2.one;


  public override void Setup ()
  {
    Transform wkObj = null;
    m_Transform = transform.FindChild ("Body");
    wkObj = transform.FindChild ("Body/Star");
    if (wkObj != null) {
      m_StarSprite = wkObj.GetComponent<exSprite>();
    }
    wkObj = transform.FindChild ("Body/Back");
    if (wkObj != null) {
      m_BackSprite = wkObj.GetComponent<exSprite>();
    }
    Vector3 org = Common.GetMapPosition (m_PositionX, m_PositionY, m_Width, m_Height);
    if (m_StarSprite != null) {
      // Local z values of -3, -2 and -1 fix the stacking order of star, back and shadow.
      m_StarSprite.transform.localPosition = new Vector3(0.0f, 0.0f, -3f);
      m_StarSprite.offset = new Vector2 (org.x,org.y);
      // Kept so that ApplyGet's flip can use the original scale.
      m_LocalScale = m_StarSprite.scale;
    }
    if (m_BackSprite != null) {
      m_BackSprite.transform.localPosition = new Vector3(0.0f, 0.0f,-2f);
      m_BackSprite.offset = new Vector2 (org.x,org.y);
    }
    if (m_ShadowObject != null) {
      m_ShadowObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1f);
      m_ShadowObject.offset = new Vector2 (org.x,org.y) + ShadowPosition;
      // Kept as the shadow's starting colour for the fade in Update.
      m_Color = m_ShadowObject.color;
    }

    //　パーティクル生成.
    m_ParticleObj = Instantiate (ParticlePrefab);
    if (m_ParticleObj != null) {
      m_ParticleObj.transform.parent = transform;
      org.z = 0.0f;
      m_ParticleObj.transform.localPosition = org;
    }

    iTween.Stop (m_Transform.gameObject);
    iTween.Init (m_Transform.gameObject);
    // Bobs the Body 8 units up and back in local space, taking one second each way.
    iTween.MoveTo (m_Transform.gameObject, iTween.Hash ("position", Vector3.up * 8.0f, "time", 1.0f,"islocal",true, "looptype", iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeOutQuad));

  }

  public void ApplyGet()
  {
    m_Time = 0.0f;
    m_Flag = true;
    DisableFlag = true;
    Vector3 org = Common.GetMapPosition (m_PositionX, m_PositionY, m_Width, m_Height);
    org.z = GameController.GetInstance ().EffectDepth;
    m_ParticleOneObj = Instantiate (ParticleOneShotPrefab, org, Quaternion.identity) as GameObject;
    iTween.Stop (m_Transform.gameObject);
    iTween.Init (m_Transform.gameObject);
    iTween.MoveTo (m_Transform.gameObject, iTween.Hash ("position", Vector3.up * GameController.GetInstance ().BlockSize.y, "time", m_TimeMax,"islocal",true, "looptype", iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeOutQuad));
    iTween.Stop (m_StarSprite.gameObject);
    iTween.Init (m_StarSprite.gameObject);
    // Animates the x scale from minus to plus the original width and back every 0.3 s, so the star
    // and back appear to turn.
    iTween.ValueTo (m_StarSprite.gameObject, iTween.Hash ("from", -m_LocalScale.x, "to", m_LocalScale.x, "time", 0.3f,"looptype", iTween.LoopType.pingPong, "onupdate", (Action<float>)((c) => {
      Vector3 scale = m_LocalScale;
      scale.x = c;
      if (m_StarSprite != null) {
        if (m_BackSprite != null) m_BackSprite.scale = scale;
        m_StarSprite.scale = scale;
      }
    })));
    //パーティクル削除.
    if (m_ParticleObj != null) {
      // The looping particle is removed on pickup; the one-shot particle is kept until Release.
      Destroy (m_ParticleObj);
      m_ParticleObj = null;
    }
  }


  void Update ()
  {
    Color color = Color.white; 
    if (m_Flag == true) {
      m_Time += Time.deltaTime;
      if (m_Time >= m_TimeMax) {
        m_Time = m_TimeMax;
      }
      color.a = 0.0f;
      if (m_StarSprite != null) {
        // The fade factor is m_Time / m_TimeMax. For example, 0.25 s into the 1 s fade, the star
        // and back have alpha 0.75.
        m_StarSprite.color = Color.Lerp(Color.white, color, m_Time / m_TimeMax);
      }
      if (m_BackSprite != null) {
        m_BackSprite.color = Color.Lerp(Color.white, color, m_Time / m_TimeMax);
      }
      if (m_ShadowObject != null) {
        // The shadow fades from its own colour toward transparent white; with a starting alpha of
        // 0.125, its alpha is 0.0625 halfway through.
        m_ShadowObject.color = Color.Lerp(m_Color, color, m_Time / m_TimeMax);
      }
    } 
  }

  /// <summary>
  /// 削除処理.
  /// </summary>
  public override void Release()
  {

    // Each object is nulled after it is destroyed, so a second Release destroys nothing.
    if (m_ShadowObject != null) {
      GameObject.Destroy (m_ShadowObject.gameObject);
      m_ShadowObject = null; 
    } 

    if (m_ParticleOneObj != null) {
      Destroy (m_ParticleOneObj);
      m_ParticleOneObj = null;
    }

    if (m_ParticleObj != null) {
      Destroy (m_ParticleObj);
      m_ParticleObj = null;
    }
  }


}
