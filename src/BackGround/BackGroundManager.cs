/*
 * Creates, indexes and removes the grid of background cells, and spreads colour changes across
 * them. CreateStage builds one cell per grid position and keeps each cell both in a list and in a
 * dictionary keyed by the text "x,y". ChangeBackGround flood-fills from a chosen cell through
 * neighbours of the same colour using CheckChange, then asks each reached cell to repaint.
 * IsNowEffect reports whether any cell is still animating, and IsClear whether the whole grid is
 * one colour. GetStopPosition walks the grid in a straight line to find where movement stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackGroundManager : Singleton<BackGroundManager>
{
	public GameObject BackGroundPrefab;
	public GameObject BackGroundRoot;

	private List<BackGroundBase> m_List = new List<BackGroundBase>();
	/// <summary>
	/// Holds the same cells as m_List, looked up by "x,y" so grid queries avoid a list scan.
	/// </summary>
	private Dictionary<string,BackGroundBase> m_Dictionary = new Dictionary<string,BackGroundBase>();

	public BackGroundBase Create(StageDataList stageData,BackGroundBase.KIND kind,int xIndex,int yIndex)
	{
		BackGroundBase cs = null;
		GameObject obj = null;

		obj = Instantiate(BackGroundPrefab);
		if(obj == null) {
			return null;
		}
		cs = obj.GetComponent<BackGroundBase>();
		if(cs == null) {
			return null;
		}
        // BackGroundRoot must be assigned; the cell becomes its child before Init, which then
        // zeroes the cell's local position.
        cs.transform.parent = BackGroundRoot.transform;
		cs.Init(kind,xIndex,yIndex,stageData.stageSettingData.Width,stageData.stageSettingData.Height);
		m_List.Add(cs);

		// Dictionary.Add throws for a coordinate that already has a cell, so a position can only
		// be created again after Release removes it.
		m_Dictionary.Add(xIndex + "," + yIndex,cs);
		return cs;
	}
	public bool Release(BackGroundBase obj)
	{
		if(obj == null) {
			return false;
		}

		if(m_List.Contains(obj)) {
			m_List.Remove(obj);
		}
		if(m_Dictionary.ContainsKey(obj.GetPointX() + "," + obj.GetPointY())) {
			m_Dictionary.Remove(obj.GetPointX() + "," + obj.GetPointY());
		}

		Destroy(obj.gameObject);
		return true;
	}

	public void CreateStage(StageDataList stageData)
	{
		StageDataList.BlockData blockData = null;
		BackGroundBase.KIND[,] kind = null;

		if(stageData == null) {
			return;
		}

		// Cells not named in blockData stay NONE and later get the stage's SpaceColor; if two
		// entries share a position, the later one wins.
		kind = new BackGroundBase.KIND[stageData.stageSettingData.Width,stageData.stageSettingData.Height];
		for(int cntx = 0;cntx < stageData.stageSettingData.Width;cntx++) {
			for(int cnty = 0;cnty < stageData.stageSettingData.Height;cnty++) {
				kind[cntx,cnty] = BackGroundBase.KIND.NONE;
			}
		}

		for(int cnt = 0;cnt < stageData.blockData.Count;cnt++) {
			blockData = stageData.blockData[cnt];
			kind[blockData.xPosition,blockData.yPosition] = blockData.kind;
		}
		for(int cntx = 0;cntx < stageData.stageSettingData.Width;cntx++) {
			for(int cnty = 0;cnty < stageData.stageSettingData.Height;cnty++) {
				if(kind[cntx,cnty] == BackGroundBase.KIND.NONE) {
					Create(stageData,stageData.stageSettingData.SpaceColor,cntx,cnty);
				}
				else {
					Create(stageData,kind[cntx,cnty],cntx,cnty);
				}
			}
		}
	}
	public void Release()
	{
		BackGroundBase cs = null;
        for (int cnt = 0; cnt < m_List.Count; cnt++)
        {
            cs = m_List[cnt];
            if (cs != null)
            {
                Destroy(cs.gameObject);
            }
        }
        m_List.Clear();
        m_Dictionary.Clear();
	}

	public BackGroundBase GetObject(int xIndex,int yIndex)
	{
		if(!m_Dictionary.ContainsKey(xIndex + "," + yIndex)) {
			return null;
		}
		return m_Dictionary[xIndex + "," + yIndex];
	}
	public void ChangeBackGround(BackGroundBase.KIND kind,int xIndex,int yIndex,int width,int height)
	{
		BackGroundBase cs = null;
		BackGroundBase selfObj = null;

		BackGroundBase.KIND baseKind = BackGroundBase.KIND.NONE;
		int cx = 0;
		int cy = 0;
		bool[,] flagList;
		BackGroundBase[,] map;

		List<BackGroundBase> changeList;

		if(kind == BackGroundBase.KIND.NONE) {
			return;
		}
		
		// The colour under the chosen cell becomes the colour to spread from; if no cell is there
		// it stays NONE.
		selfObj = this.GetObject(xIndex,yIndex);
		if(selfObj != null) {
			baseKind = selfObj.GetBlockKind();
		}
		
		flagList = new bool[width,height];

		// Rebuilt on each call from every cell's own grid point, so width and height must cover
		// every cell's point.
		map = new BackGroundBase[width,height];
		for(int cnt = 0;cnt < m_List.Count;cnt++) {
			cs = m_List[cnt];
			if(cs != null) {
				cx = cs.GetPointX();
				cy = cs.GetPointY();

				map[cx,cy] = cs;

			}
		}
		
		changeList = new List<BackGroundBase>();
		// The starting cell is both the origin for the delays and the first cell visited. For
		// example, choosing a red cell with kind BLUE gathers the connected red region. Each of
		// those cells then waits according to its distance from the start before turning blue.
		this.CheckChange(kind,baseKind,ref changeList,ref map,ref flagList,xIndex,yIndex,xIndex,yIndex,width,height,false,0.0f);

		for(int cnt = 0;cnt < changeList.Count;cnt++) {
			// Cells already of the new kind return false here, so choosing a cell's own colour
			// changes nothing.
			changeList[cnt].ReqChangeColor(kind,xIndex,yIndex,0.00f,0.10f);
		}
	}
	/// <summary>
	/// Depth-first search over the four neighbours, where check marks visited cells. With
	/// blockTouchFlag clear, a cell of baseKind is collected and the search continues from it. A
	/// cell of any other colour is marked, and that branch ends there.
	/// </summary>
	public void CheckChange(BackGroundBase.KIND kind,BackGroundBase.KIND baseKind,ref List<BackGroundBase> list,ref BackGroundBase[,] map,ref bool[,] check,int basePosX,int basePosY,int xIndex,int yIndex,int width,int height,bool blockTouchFlag,float offSetTime)
	{
		BackGroundBase selfObj = null;
		
		if(check[xIndex,yIndex] == true) {
			return;
		}
		
		selfObj = map[xIndex,yIndex];
		if(selfObj != null) {
			if(blockTouchFlag == false) {
				check[xIndex,yIndex] = true;
			}
			if(selfObj.ChangeBlockObj(kind,basePosX,basePosY,blockTouchFlag,offSetTime) == true) {
				if(blockTouchFlag == false) {
					if(selfObj.GetBlockKind() == baseKind) {
						if(list.Contains(selfObj) == false) {
							list.Add( selfObj );
						}
					}
					else {
						return;
					}
					check[xIndex,yIndex] = true;
				}
			}
			else {
				// ChangeBlockObj refuses only when blockTouchFlag is set, and the search then
				// stops at this cell.
				if(selfObj.GetBlockKind() == baseKind) {
					if(blockTouchFlag == false) {
						if(list.Contains(selfObj) == false) {
							list.Add( selfObj );
						}
						check[xIndex,yIndex] = true;
					}
				}
				return;
			}
		}
		
		if(xIndex+1 < width) {
			CheckChange(kind,baseKind,ref list,ref map,ref check,basePosX,basePosY,xIndex+1,yIndex,width,height,blockTouchFlag,offSetTime+0.1f);
		}
		if(xIndex-1 >= 0) {
			CheckChange(kind,baseKind,ref list,ref map,ref check,basePosX,basePosY,xIndex-1,yIndex,width,height,blockTouchFlag,offSetTime+0.1f);
		}
		if(yIndex+1 < height) {
			CheckChange(kind,baseKind,ref list,ref map,ref check,basePosX,basePosY,xIndex,yIndex+1,width,height,blockTouchFlag,offSetTime+0.1f);
		}
		if(yIndex-1 >= 0) {
			CheckChange(kind,baseKind,ref list,ref map,ref check,basePosX,basePosY,xIndex,yIndex-1,width,height,blockTouchFlag,offSetTime+0.1f);
		}
	}

	/// <summary>
	/// True when every cell has the same kind, and also when there are no cells. A NONE cell seen
	/// before any coloured cell does not fix the reference kind.
	/// </summary>
	public bool IsClear()
	{
		BackGroundBase.KIND kind = BackGroundBase.KIND.NONE;
		for(int cnt = 0;cnt < m_List.Count;cnt++) {
			if(kind == BackGroundBase.KIND.NONE) {
				kind = m_List[cnt].GetBlockKind();
			}
			else {
				if(m_List[cnt].GetBlockKind() != kind) {
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Any cell not in WAIT counts as an effect in progress, whether it is still in INIT or in the
	/// middle of its paint animation.
	/// </summary>
	public bool IsNowEffect()
	{
		for(int cnt = 0;cnt < m_List.Count;cnt++) {
			if(m_List[cnt].IsState(BackGroundBase.STATE.WAIT) == false) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Steps from (posX, posY) by (moveX, moveY) at most 11 times. Leaving the grid returns 0, with
	/// posX/posY on the first outside cell and dis counting that step. Reaching a cell whose kind
	/// differs from kind returns 1, sets wallFlag, and backs posX/posY and dis up to the last cell
	/// before it. For example, starting at (2,3) and moving (1,0) where (4,3) differs gives (3,3),
	/// dis 1 and result 1. Cells missing from the dictionary are passed through. If 11 steps go by
	/// with neither event, the position is left unchanged and dis is 11.
	/// </summary>
	public int GetStopPosition(BackGroundBase.KIND kind,ref int posX,ref int posY,ref int dis,int moveX,int moveY,int width,int height,ref bool wallFlag)
	{
		int cx = posX;
		int cy = posY;
		int backX = posX;
		int backY = posY;
		int backDis = 0;
		dis = 0;

		wallFlag = false;

		for(int cnt = 0;cnt <= 10;cnt++) {
			backX = cx;
			backY = cy;
			backDis = dis;
			
			cx += moveX;
			cy += moveY;
			dis++;
			if(cx < 0 || cy < 0 || cx >= width || cy >= height) {
				posX = cx;
				posY = cy;
				return 0;
			}
			
			if(m_Dictionary.ContainsKey(cx + "," + cy)) {
				if(kind != m_Dictionary[cx + "," + cy].GetBlockKind()) {
					posX = backX;
					posY = backY;
					dis = backDis;
					wallFlag = true;
					return 1;
				}
			}
		}
		return 0;
	}
}
