/*
 * Colour ball state that moves the ball one cell in the current player direction along a
 * three-point Bezier arc. When the move ends it paints the background at the owner's target cell
 * and switches the owner to END. Leaving the state spawns an effect at the cell one step ahead.
 */
using UnityEngine;
/// <summary>
/// カラーボールキック待機.
/// </summary>
public class ItemColorBallState_Kick : State<ItemColorBall>
{
  private float m_MoveTime; //移動時間.
  private float m_MoveTimeMax; //最大移動時間.
  /// <summary>
  /// Bezier control points relative to the ball's cell origin: start, arc apex and end.
  /// </summary>
  private Vector3[] m_Position = new Vector3[3]; //位置.
  private BackGroundBase m_BackGroundBase; //背景.
  private EffectInk m_PaintEffect;//描画エフェクト
  private int m_PositionX;//位置x
  private int m_PositionY;//位置y

  /// <summary>
  /// 開始時実行.
  /// </summary>
  public override void OnEnter()
  {
    // Time runs from 0 to ColorBallTimeMax. m_PositionX/Y start at the owner's cell and are
    // stepped one cell in the kick direction below.
    m_MoveTime = 0.0f;
    m_MoveTimeMax = GameController.GetInstance ().CurrentObject.ColorBallTimeMax;
    m_PositionX = Owner.GetPositionX ();
    m_PositionY = Owner.GetPositionY ();

    //プレイヤー投げ状態にセット.
    Owner.SetPlayerToss ();
    Player.DIR direction = GameController.GetInstance ().CurrentObject.Direction;
    // Vertical kicks pull the middle control point half a block against the direction of travel
    // and end one block away. For example, DOWN uses +BlockSize.y/2 and then ends at -BlockSize.y.
    if (direction == Player.DIR.DOWN) {
      m_Position [0].x = 0.0f;
      m_Position [0].y = 0.0f;
      m_Position [1].x = 0.0f;
      m_Position [1].y = GameController.GetInstance ().BlockSize.y / 2.0f;
      m_Position [2].x = 0.0f;
      m_Position [2].y = -GameController.GetInstance ().BlockSize.y;
      m_PositionY--;
    }
    if (direction == Player.DIR.UP) {
      m_Position [0].x = 0.0f;
      m_Position [0].y = 0.0f;
      m_Position [1].x = 0.0f;
      m_Position [1].y = -GameController.GetInstance ().BlockSize.y / 2.0f;
      m_Position [2].x = 0.0f;
      m_Position [2].y = GameController.GetInstance ().BlockSize.y;
      m_PositionY++;
    }
    // Sideways kicks raise the middle point a full block, giving a hop that lands one block to the
    // left or right.
    if (direction == Player.DIR.LEFT) {
      m_Position [0].x = 0.0f;
      m_Position [0].y = 0.0f;
      m_Position [1].x = -GameController.GetInstance ().BlockSize.x / 2.0f;
      m_Position [1].y = GameController.GetInstance ().BlockSize.y;
      m_Position [2].x = -GameController.GetInstance ().BlockSize.x;
      m_Position [2].y = 0.0f;
      m_PositionX--;
    }
    if (direction == Player.DIR.RIGHT) {
      m_Position [0].x = 0.0f;
      m_Position [0].y = 0.0f;
      m_Position [1].x = GameController.GetInstance ().BlockSize.x / 2.0f;
      m_Position [1].y = GameController.GetInstance ().BlockSize.y;
      m_Position [2].x = GameController.GetInstance ().BlockSize.x;
      m_Position [2].y = 0.0f;
      m_PositionX++;
    }

  }

  /// <summary>
  /// 終了時実行.
  /// </summary>
  public override void OnExit()
  {
    // Uses the cell stepped in OnEnter: a RIGHT kick from (3,4) spawns the effect at (4,4).
    Owner.CreateEffect (m_PositionX, m_PositionY);
  }

  void Update()
  {

    //移動.
    m_MoveTime += Time.deltaTime;
    // Clamping holds the Bezier parameter at 1, so the final frame lands exactly on the end point.
    if (m_MoveTime >= m_MoveTimeMax) {
      m_MoveTime = m_MoveTimeMax;
    }
    Vector2 position = Common.Bezier (m_Position, m_MoveTime / m_MoveTimeMax);
    // The curve is an offset added to the screen position of the owner's cell, which does not
    // change during the kick.
    Vector2 org =  Common.GetMapPosition (Owner.GetPositionX (), Owner.GetPositionY (), GameController.GetInstance ().stageData.stageSettingData.Width, GameController.GetInstance ().stageData.stageSettingData.Height); 
    Owner.SpriteObj.offset = position + org;

    if (m_MoveTime >= m_MoveTimeMax) {
      App.Sound.PlaySE ("COLORBALL");
      // Painting uses the owner's target cell, not the stepped m_PositionX/Y.
      m_BackGroundBase = Singleton<BackGroundManager>.GetInstance ().GetObject (Owner.GetTargetPositionX (), Owner.GetTargetPositionY ());
      if (m_BackGroundBase != null) {
        m_BackGroundBase.ApplyColor (Owner.ItemColor);
      }
      Owner.ChangeState (ItemColorBall.STATE.END);
    }

  }

}
