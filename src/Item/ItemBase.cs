/*
 * Base component for a grid item. Init stores the item's cell, the grid size and a movement
 * target, sets the item's depth and can spawn a child shadow sprite. It then calls the virtual
 * Setup, so subclasses place their sprites only after those fields are ready. The other members
 * read that state, map ink kinds to background colours and sprite names, and provide virtual
 * Release and IsStop hooks that subclasses may override.
 */
using UnityEngine;

/// <summary>
/// アイテムベースクラス.
/// </summary>
public class ItemBase : MonoBehaviour
{
  /// <summary>
  /// アイテムの種類
  /// </summary>
  public enum ITEM_KIND
  {
    /// <summary>
    /// NONE is 0, so a default-initialised value means no item, and NUM ends at 8, one past the
    /// last real kind.
    /// </summary>
    NONE = 0,
    INK,
    CONVAIR,
    JUMP,
    VACUUM,
    COLOR_BALL,
    TUNNEL,
    STAR,
    NUM
  }
  /// <summary>
  /// アイテムの色
  /// </summary>
  public enum KIND : int
  {
    /// <summary>
    /// NONE is -1, so INK_RED starts at 0 and NUM ends at 25, the number of real kinds. The colour
    /// ball block lists purple before yellow, unlike the ink block, so the two blocks can't be
    /// mapped onto each other by a fixed offset.
    /// </summary>
    NONE = -1,//なし

    INK_RED,
    INK_GREEN,
    INK_BLUE,
    INK_YELLOW,
    INK_PURPLE,
    INK_ORANGE,

    GIMMICK_CONVAIR_LEFT,
    GIMMICK_CONVAIR_RIGHT,
    GIMMICK_CONVAIR_UP,
    GIMMICK_CONVAIR_DOWN,

    GIMMICK_JUMP,

    GIMMICK_VACUUM_LEFT,
    GIMMICK_VACUUM_RIGHT,
    GIMMICK_VACUUM_UP,
    GIMMICK_VACUUM_DOWN,

    GIMMICK_COLOR_BALL_RED,
    GIMMICK_COLOR_BALL_GREEN,
    GIMMICK_COLOR_BALL_BLUE,
    GIMMICK_COLOR_BALL_PURPLE,
    GIMMICK_COLOR_BALL_ORANGE,
    GIMMICK_COLOR_BALL_YELLOW,

    GIMMICK_TUNNEL_01,
    GIMMICK_TUNNEL_02,
    GIMMICK_TUNNEL_03,

    ACHIVEMENT_STAR,

    NUM,
  }
  public ITEM_KIND ItemKind;//アイテム種類
  public KIND Kind = KIND.NONE; 
  public bool UseDeleteFlag;//使い終わったら削除フラグ
  public bool SamePlayerColorFlag;//同じプレイヤーカラー用削除フラグ
  public bool NoApproachFlag;//アプローチ不可フラグ
  public bool ThroughFlag;//すり抜けフラグ
  public bool ShadowFlag;//影を有効にするか
  /// <summary>
  /// ItemStar.ApplyGet sets this to true when the star is collected.
  /// </summary>
  public bool DisableFlag;//死んでいるかどうか
  /// <summary>
  /// Becomes the x and y of the root's local position in Init; z is computed separately there.
  /// </summary>
  public Vector2 OffSetPosition = Vector2.zero;//描画位置補正
  public Vector2 ShadowPosition = Vector2.zero;//描画位置補正(影)
  public Vector2 ShadowScale = Vector2.one;//影大きさ
  public float ShadowAlpha = 0.125f;//透過度
  /// <summary>
  /// Grid cell indices, not world units. Init fills these and the target pair with the same cell,
  /// and after that only the setters change the target.
  /// </summary>
  protected int m_PositionX;//位置x
  protected int m_PositionY;//位置y
  /// <summary>
  /// Grid dimensions in cells, used by the depth formula in Init and passed to
  /// Common.GetMapPosition by subclasses.
  /// </summary>
  protected int m_Width;//幅
  protected int m_Height;//高さ
  protected int m_TargetPositionX;//移動終着地点位置x
  protected int m_TargetPositionY;//移動終着地点位置y
  protected exSprite m_ShadowObject = null;
  public GameObject ShadowPrefab;//影用プレハブ
  
  /// <summary>
  /// 初期化処理.
  /// 呼び出した時点で位置や初期化処理は行われています
  /// GetPositionXやGetPositionYで位置情報の取得も可能です
  /// </summary>
  public void Init (int optionParam, int xIndex ,int yIndex, int Width, int Height)
  {
      m_PositionX = xIndex;
      m_PositionY = yIndex;
      m_TargetPositionX = xIndex;
      m_TargetPositionY = yIndex;
      m_Width = Width;
      m_Height = Height;
      // z is ItemDepth minus an integer term that uses integer division. For width 8, height 10
      // and cell (2,3): 2 + (10-3)*8 = 58, then 58/10 = 5 and 5*8 = 40, so z = ItemDepth - 40. A
      // lower y gives a larger or equal term.
      transform.localPosition = new Vector3(OffSetPosition.x, OffSetPosition.y, GameController.GetInstance().ItemDepth-((m_PositionX + ((m_Height - m_PositionY)*m_Width))/m_Height*m_Width));
      if (ShadowFlag == true) {
          GameObject wkObj = null;
          // The shadow is created only when ShadowFlag is set; otherwise m_ShadowObject stays null
          // and subclasses skip their shadow code.
          wkObj = Instantiate (ShadowPrefab);
          if (wkObj != null)
          {
            m_ShadowObject = wkObj.GetComponent<exSprite>();
          }
          if (m_ShadowObject != null) {
            Color color = m_ShadowObject.color;
            // Only the alpha comes from ShadowAlpha; the prefab sprite's RGB is kept.
            color.a = ShadowAlpha; 
            m_ShadowObject.transform.parent = transform;
            // Parenting makes the shadow move with the item, and it sits at local z 1 relative to
            // the item.
            m_ShadowObject.transform.localPosition = new Vector3(0.0f, 0.0f,1f);
            m_ShadowObject.scale = ShadowScale;
            m_ShadowObject.color = color;
          }
      }
      // Runs last so that overrides can rely on the cell, grid size and shadow already being in
      // place.
      Setup ();
  }

  /// <summary>
  /// ディクショナリキー取得.
  /// </summary>
  /// <returns>The dic key.</returns>
  public string GetDicKey()
  {
    // Builds "x,y" from the current cell, e.g. "3,5" for cell (3,5), so items that share a cell
    // produce the same key.
    return m_PositionX + "," + m_PositionY;
  }

  /// <summary>
  /// 位置NX取得
  /// </summary>
  /// <returns>NX.</returns>
  public int GetPositionX ()
  {
    return m_PositionX;
  }
  /// <summary>
  /// 位置NY取得
  /// </summary>
  /// <returns>NY.</returns>
  public int GetPositionY ()
  {
    return m_PositionY;
  }

  /// <summary>
  /// 移動終着地点位置X設定.
  /// </summary>
  public void SetTargetPositionX (int posX)
  {
    m_TargetPositionX = posX;
  }
  
  /// <summary>
  /// 移動終着地点位置Y設定.
  /// </summary>
  public void SetTargetPositionY (int posY)
  {
    m_TargetPositionY = posY;
  }

  /// <summary>
  /// 移動終着地点位置X取得.
  /// </summary>
  /// <returns>The position x.</returns>
  public int GetTargetPositionX ()
  {
    return m_TargetPositionX;
  }

  /// <summary>
  /// 移動終着地点位置Y取得.
  /// </summary>
  /// <returns>The position y.</returns>
  public int GetTargetPositionY ()
  {
    return m_TargetPositionY;
  }

  /// <summary>
  /// アイテム取得
  /// </summary>
  /// <returns>The item kind.</returns>
  public ITEM_KIND GetItemKind ()
  {
    return ItemKind;
  }
  
  /// <summary>
  /// リソース種類取得
  /// </summary>
  /// <returns>The kind.</returns>
  public KIND GetKind ()
  {
    return Kind;
  }

  /// <summary>
  /// チェックしているブロックを削除する時の黒ブロックの種類を調べる
  /// </summary>
  /// <returns>The delete block kind.</returns>
  public BackGroundBase.KIND GetDeleteBlockKind()
  {
    // Only the six INK_ kinds map to a background colour; every other kind, including NONE and all
    // gimmicks, returns BackGroundBase.KIND.NONE.
    if (GetKind() == ItemBase.KIND.INK_RED)
    {
      return BackGroundBase.KIND.RED;
    }
    else if (GetKind() == ItemBase.KIND.INK_GREEN)
    {
      return BackGroundBase.KIND.GREEN;
    }
    else if (GetKind() == ItemBase.KIND.INK_BLUE)
    {
      return BackGroundBase.KIND.BLUE;
    }
    else if (GetKind() == ItemBase.KIND.INK_ORANGE)
    {
      return BackGroundBase.KIND.ORANGE;
    }
    else if (GetKind() == ItemBase.KIND.INK_PURPLE)
    {
      return BackGroundBase.KIND.PURPLE;
    }
    else if (GetKind() == ItemBase.KIND.INK_YELLOW)
    {
      return BackGroundBase.KIND.YELLOW;
    }
    return BackGroundBase.KIND.NONE;
  }

  /// <summary>
  /// 引数で指定した色を取得
  /// </summary>
  /// <param name="kind">色の種類.</param>
  /// <param name="color">書き込む色情報.</param>
  /// <param name="spriteName">書き込むsprite名.</param>
  /// <param name="blank">背景用sprite名を書き込む.</param>
  public static void GetColor( ItemBase.KIND kind, ref Color color, ref string spriteName ,bool blank)
  {
    // The branches are exclusive by kind, so at most one runs. For any non-ink kind neither ref
    // argument is written, and the caller keeps whatever values it passed in.
    if (kind == KIND.INK_RED) {
      color = Common.GetColor(253, 121, 111);
      // blank picks the shared background sprite instead of the colour's block sprite; the colour
      // is set either way.
      if (blank == false) {
        spriteName = "block_red"; 
      }
      else
      {
        spriteName = "base_background"; 
      }
    }
    if (kind == KIND.INK_GREEN) {
      color = Common.GetColor(115, 228, 158);
      if (blank == false) {
        spriteName = "block_green"; 
      }
      else
      {
        spriteName = "base_background"; 
      }
    }
    if (kind == KIND.INK_BLUE) {
      color = Common.GetColor(128, 192, 242);
      if (blank == false) {
        spriteName = "block_blue"; 
      }
      else
      {
        spriteName = "base_background"; 
      }
    }
    if (kind == KIND.INK_ORANGE) {
      color = Common.GetColor(253, 175, 111);
      if (blank == false) {
        spriteName = "block_orange"; 
      }
      else
      {
        spriteName = "base_background"; 
      }
    }
    if (kind == KIND.INK_PURPLE) {
      color = Common.GetColor(180, 139, 198);
      if (blank == false) {
        spriteName = "block_purple"; 
      }
      else
      {
        spriteName = "base_background"; 
      }
    }
    if (kind == KIND.INK_YELLOW) {
      color = Common.GetColor(249, 227, 90);
      if (blank == false) {
        spriteName = "block_yellow"; 
      }
      else
      {
        spriteName = "base_background"; 
      }
    }
  }
  
  /// <summary>
  /// 削除処理.
  /// </summary>
  public virtual void Release()
  {
    // Clearing the field makes a second Release do nothing.
    if (m_ShadowObject != null) {
      GameObject.Destroy (m_ShadowObject.gameObject);
      m_ShadowObject = null; 
    } 
  }
  /// <summary>
  /// セットアップ.
  /// </summary>
  public virtual void Setup()
  {
  }

  /// <summary>
  /// 渡した位置が移動したブロックなのか見る
  /// </summary>
  /// <returns><c>true</c> Stop, <c>false</c> not Stop.</returns>
  /// <param name="tempX">Temp x.</param>
  /// <param name="tempY">Temp y.</param>
  public virtual bool IsStop(int tempX, int tempY)
  {
    // Compares against the current cell only; the target cell set by SetTargetPositionX/Y is not
    // checked.
    if (tempX == m_PositionX && tempY == m_PositionY) {
      return true;
    }
    return false;
  }
}
