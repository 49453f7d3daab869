/*
 * One cell of the stage's background grid. It remembers its grid point and colour kind and shows
 * that colour on its back and tile sprites. It also owns a paint animation object that is used
 * while its colour changes. Init must run once after creation: it places the sprites, builds the
 * paint object and starts the state machine in INIT. ReqChangeColor stores a pending kind and a
 * delay. The CHANGE_COLOR state then waits out the delay, plays the animation and calls
 * ChangeColor, which commits the pending kind through ApplyColor.
 */
using UnityEngine;

public class BackGroundBase : MonoBehaviour
{

	/// <summary>
	/// NONE is -1, so the real colours start at 0 and NUM counts them; EffectInk sizes its texture
	/// table with that count.
	/// </summary>
	public enum KIND{
		NONE = -1,
		RED,
		GREEN,
		BLUE,
		YELLOW,
		PURPLE,
		ORANGE,
		NUM
	};
	public enum STATE{
		INIT,
		WAIT,
		CHANGE_COLOR,
		NUM
	};

	public GameObject PaintAnimPrefab;
	/// <summary>
	/// Seconds still to wait before the paint animation starts; the CHANGE_COLOR state counts it
	/// down to zero.
	/// </summary>
	public float PaintAnimTimeOffset;
	public float PaintAnimTime;
	public float PaintAnimTimeMax;

	public exSpriteAnimation PaintAnimObj;
	public exSprite PaintSpriteObj;

	public exAtlas AtlasInfo;

	private int m_PointX;
	private int m_PointY;
	private KIND m_BlockKind = KIND.NONE;
	/// <summary>
	/// Kind waiting to be applied when the paint animation ends; NONE when nothing is pending.
	/// </summary>
	private KIND m_ChangeColor = KIND.NONE;

	private exSprite m_BackSprite;
	private exSprite m_TileSprite;
	private exSprite m_GlareSprite;

    private StateManager<BackGroundBase.STATE, BackGroundBase> m_State =
               new StateManager<BackGroundBase.STATE, BackGroundBase>();

	public void Init(KIND kind,int xIndex,int yIndex,int Width,int Height)
	{
		Vector3 pos = Vector3.zero;

		GameObject obj = null;
		Transform trans = null;

		// The grid point becomes a map position, which is used below as sprite offsets while this
		// transform stays at the local origin.
		pos = Common.GetMapPosition(xIndex,yIndex,Width,Height);

		trans = this.transform.FindChild("BackSprite");
		if(trans != null) {
			m_BackSprite = trans.GetComponent<exSprite>();
		}
		trans = this.transform.FindChild("TileSprite");
		if(trans != null) {
			m_TileSprite = trans.GetComponent<exSprite>();
		}
		trans = this.transform.FindChild("GlareSprite");
		if(trans != null) {
			m_GlareSprite = trans.GetComponent<exSprite>();
		}

		// One prefab instance supplies both the animation and the sprite. Hiding PaintSpriteObj's
		// object therefore also hides the animation until the CHANGE_COLOR state shows it.
		if(PaintAnimPrefab != null) {
			obj = Instantiate(PaintAnimPrefab);
			if(obj != null) {
				PaintAnimObj = obj.GetComponent<exSpriteAnimation>();
                PaintSpriteObj = obj.GetComponent<exSprite>();
			}
		}
		if(PaintSpriteObj != null) {
            PaintSpriteObj.transform.parent = this.transform;
			PaintSpriteObj.offset = new Vector2(pos.x,pos.y);
            PaintSpriteObj.transform.localPosition = new Vector3(0,0,-2);
            PaintSpriteObj.gameObject.SetActive(false);
		}
		
		this.transform.localPosition = Vector3.zero;
		if(m_BackSprite != null) {
			m_BackSprite.offset = new Vector2(pos.x,pos.y);
            // Each layer is one step lower in z than the one before it: back at BackGroundDepth,
            // tile one less, glare two less.
            m_BackSprite.transform.localPosition = new Vector3(0, 0, GameController.GetInstance().BackGroundDepth);
        }
		if(m_TileSprite != null) {
			m_TileSprite.offset = new Vector2(pos.x,pos.y);
			m_TileSprite.transform.localPosition = new Vector3(0,0,GameController.GetInstance().BackGroundDepth - 1);
		}
		if(m_GlareSprite != null) {
			m_GlareSprite.offset = new Vector2(pos.x,pos.y);
			m_GlareSprite.transform.localPosition = new Vector3(0,0,GameController.GetInstance().BackGroundDepth - 2);
		}

		// ApplyColor reads AtlasInfo, so the atlas must be assigned before Init is called.
		this.ApplyColor(kind);
		m_PointX = xIndex;
		m_PointY = yIndex;

        // ステート登録
        m_State.AddState(BackGroundBase.STATE.INIT, typeof(BackGroundState_Init), this);
        m_State.AddState(BackGroundBase.STATE.WAIT, typeof(BackGroundState_Wait), this);
		m_State.AddState(BackGroundBase.STATE.CHANGE_COLOR, typeof(BackGroundState_ChangeColor), this);

		// The cell starts in INIT, whose update moves it on to WAIT.
		ChangeState (STATE.INIT);
	}
	public void Release()
	{
	}

	public void ChangeState(STATE state) {
        m_State.Change(state);
    }

	public bool IsState(STATE state) {
		if(state == m_State.CurrentStateNo) {
			return true;
		}
		return false;
	}

	public int GetPointX()
	{
		return m_PointX;
	}
	public int GetPointY()
	{
		return m_PointY;
	}
	public KIND GetBlockKind()
	{
		return m_BlockKind;
	}
	public void ApplyColor(KIND kind)
	{
		Color color = Color.white;
		string spriteName = string.Empty;

		m_BlockKind = kind;
		GetColor(m_BlockKind,ref color,ref spriteName,false);
		if(m_BackSprite != null) {
			m_BackSprite.SetSprite(AtlasInfo,AtlasInfo.GetIndexByName(spriteName));
		}
		if(m_TileSprite != null) {
			m_TileSprite.SetSprite(AtlasInfo,AtlasInfo.GetIndexByName(spriteName));
        }
	}
	public bool ReqChangeColor(KIND kind,int xIndex,int yIndex,float offset,float timeMax)
	{
		Color color = Color.white;
		string spriteName = string.Empty;

		// Asking for the kind the cell already has starts no animation and returns false.
		if(m_BlockKind == kind) {
			return false;
		}
        
		m_ChangeColor = kind;
		// The delay grows with the Manhattan distance from the cell that started the change, so
		// the colour spreads outward. A cell two steps away waits 0.08 × 2 = 0.16 seconds.
		this.PaintAnimTimeOffset = GetOffSetSpeed(Mathf.Abs(m_PointX - xIndex) + Mathf.Abs(m_PointY - yIndex));
		this.PaintAnimTime = 0.0f;
		this.PaintAnimTimeMax = timeMax;

		GetColor(m_ChangeColor,ref color,ref spriteName,false);
		if(PaintSpriteObj != null) {
		    PaintSpriteObj.color = color;
		}

		ChangeState(STATE.CHANGE_COLOR);
		return true;
	}
	/// <summary>
	/// This only takes effect while in CHANGE_COLOR; a call in any other state leaves the colour
	/// unchanged.
	/// </summary>
	public bool ChangeColor()
	{
		if(m_State.CurrentStateNo != STATE.CHANGE_COLOR) {
			return false;
		}
		this.ApplyColor(m_ChangeColor);
		m_ChangeColor = KIND.NONE;
		return true;
	}
	/// <summary>
	/// Returns true unless blockTouchFlag is set; the other arguments are not read.
	/// </summary>
	public bool ChangeBlockObj(KIND kind,int xIndex,int yIndex,bool blockTouchFlag,float offSetTime)
	{
		if(blockTouchFlag) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Maps a kind to its tint and sprite name; with blank set, every colour gets the plain
	/// background sprite. NONE and NUM match no branch and leave both outputs as the caller passed
	/// them.
	/// </summary>
	public static void GetColor(KIND kind,ref Color color,ref string spriteName,bool blank = false)
	{
		if(kind == KIND.RED) {
			color = Common.GetColor(253,122,112);

			if(blank == false) {
				spriteName = "block_red";
			}
			else {
				spriteName = "base_background";
			}
		}
		if(kind == KIND.GREEN) {
			color = Common.GetColor(115,228,158);
			
			if(blank == false) {
				spriteName = "block_green";
			}
			else {
				spriteName = "base_background";
			}
		}
		if(kind == KIND.BLUE) {
			color = Common.GetColor(128,192,242);
			
			if(blank == false) {
				spriteName = "block_blue";
			}
			else {
				spriteName = "base_background";
			}
		}
		if(kind == KIND.ORANGE) {
			color = Common.GetColor(253,175,111);
			
			if(blank == false) {
				spriteName = "block_orange";
			}
			else {
				spriteName = "base_background";
			}
		}
		if(kind == KIND.PURPLE) {
			color = Common.GetColor(180,143,196);
			
			if(blank == false) {
				spriteName = "block_purple";
			}
			else {
				spriteName = "base_background";
			}
		}
		if(kind == KIND.YELLOW) {
			color = Common.GetColor(254,223,99);
			
			if(blank == false) {
				spriteName = "block_yellow";
			}
			else {
				spriteName = "base_background";
			}
		}
	}
	/// <summary>
	/// Returns the delay in seconds for a cell at the given distance. The rate per step falls as
	/// the distance grows: 1 gives 0.10, 3 gives 0.18, 5 gives 0.25 and 7 gives 0.28. Distance 0
	/// gives no delay.
	/// </summary>
	public static float GetOffSetSpeed(int distance)
	{
		float rate = 1.0f;

		if(distance <= 1) {
			return 0.100f * distance * rate;
		}
		if(distance <= 2) {
			return 0.080f * distance * rate;
		}
		if(distance <= 4) {
			return 0.060f * distance * rate;
		}
		if(distance <= 5) {
			return 0.050f * distance * rate;
		}
		return 0.040f * distance * rate;
	}
}
