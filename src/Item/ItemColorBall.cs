/*
 * A coloured ball item on the grid, driven by a four-state machine. Setup places its sprite and
 * shadow and enters WAIT. ReqKick stores a target and moves to KICK, and IsEnd reports the END
 * state. CreateEffect spawns a paint effect tinted with ItemColor, and SetPlayerToss moves the
 * ball to depths just past PlayerDepth.
 */
using UnityEngine;

public class ItemColorBall : ItemBase
{
	public exSprite SpriteObj;

	private EffectInk m_PaintEffect;
    public BackGroundBase.KIND ItemColor = BackGroundBase.KIND.NONE;

    public enum STATE
    {
		WAIT = 0,
		KICK,
		JUMP,
		END,
		NUM
	};

	private StateManager<ItemColorBall.STATE, ItemColorBall> m_State =
               new StateManager<ItemColorBall.STATE, ItemColorBall>();

	public override void Setup()
	{
		SpriteObj = GetComponent<exSprite>();

		// The position goes into sprite offsets, not the transform; the shadow uses the same point
		// shifted by ShadowPosition.
		Vector3 pos = Common.GetMapPosition(m_PositionX,m_PositionY,m_Width,m_Height);
		if(SpriteObj != null) {
			SpriteObj.offset = new Vector2(pos.x,pos.y);
		}
		
		if(m_ShadowObject != null) {
            m_ShadowObject.offset = new Vector2(pos.x, pos.y) + this.ShadowPosition;
		}

		// ステート登録
        m_State.AddState(ItemColorBall.STATE.WAIT, typeof(ItemColorBallState_Wait), this);
        m_State.AddState(ItemColorBall.STATE.KICK, typeof(ItemColorBallState_Kick), this);
        m_State.AddState(ItemColorBall.STATE.JUMP, typeof(ItemColorBallState_Jump), this);
        m_State.AddState(ItemColorBall.STATE.END, typeof(ItemColorBallState_End), this);
        m_State.Change(ItemColorBall.STATE.WAIT);
	}
	
	public void ChangeState(STATE state) {
        m_State.Change(state);
    }
	
	/// <summary>
	/// Accepted only from WAIT; a ball in any other state ignores the kick and returns false.
	/// </summary>
	public bool ReqKick(int x,int y)
	{
		if(m_State.CurrentStateNo != ItemColorBall.STATE.WAIT) {
			return false;
		}

        SetTargetPositionX(x);
        SetTargetPositionY(y);

        ChangeState(ItemColorBall.STATE.KICK);
		return true;
	}
	
    public bool IsEnd()
    {
		if(m_State.CurrentStateNo != ItemColorBall.STATE.END) {
			return false;
		}
		return true;
	}

	public void Delete()
	{
        Singleton<ItemManager>.GetInstance().Delete(this);
	}

	public void SetPlayerToss()
	{
		if(SpriteObj != null) {
			SpriteObj.transform.localPosition = new Vector3(0,0,GameController.GetInstance().PlayerDepth + 1);
		}
        
		if(m_ShadowObject != null) {
			m_ShadowObject.transform.localPosition = new Vector3(0,0,GameController.GetInstance().PlayerDepth + 2);
		}
	}

	// 塗りエフェクト追加
	public void CreateEffect(int xPos,int yPos)
	{
		// The effect is placed one BlockSize.y lower in y than the cell, at EffectDepth. ItemColor
		// must be a real colour, because EffectInk indexes its textures by it.
		Vector3 pos = Common.GetMapPosition(xPos,yPos,this.m_Width,this.m_Height);
		pos.y -= GameController.GetInstance().BlockSize.y;
		pos.z = GameController.GetInstance().EffectDepth;

		EffectBase effect = Singleton<EffectManager>.GetInstance().Create(EffectBase.KIND.PAINT,pos);
		if(effect != null) {
			m_PaintEffect = effect.GetComponent<EffectInk>();
		}
		if(m_PaintEffect != null) {
			m_PaintEffect.Init(ItemColor);
        }
	}
}
