/*
 * Static helpers for a Unity game: picking and projection math, Bezier and Hermite curves,
 * touch-and-mouse input polling, pooled effect objects, legacy Animation helpers and grid-to-world
 * placement. Input helpers check touch 0 before the left mouse button. The raycast helpers turn a
 * screen point into a world hit point. The effect helpers share a caller-owned GameObject array in
 * which a null slot is free: CreateEffect fills the first null slot, and ReleaseEffect destroys
 * objects and nulls their slots.
 */
using UnityEngine;

public static class Common
{
	//　バイブレーション
	public static void Vibrate()
	{
	}

	/*
		使われていないアセットを解放してGCを走らせる
	*/
	public static void GarbageCollection()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/*
		レイキャストで当たったオブジェクトのうち、
		指定タグ（空なら全て）で一番手前(zが小さい)のものを返す
	*/
	public static GameObject RaycastNearObject(Camera cam, Vector3 pos, float distance, string tagStr, int layerMask)
	{
		// RaycastAll gives hits in no set order. The first loop finds any hit whose tag matches
		// (an empty tagStr matches all) and leaves count just past it. The second loop scans the
		// rest and keeps the match whose transform has the smallest world z, not the smallest hit
		// distance.
		int count = 0;
		GameObject nearObj = null;
		RaycastHit[] hits;
		Ray ray = cam.ScreenPointToRay(pos);

		hits = Physics.RaycastAll(ray, distance, layerMask);
		if (hits.Length > 0) {
			for (int i = 0; i < hits.Length; i++) {
				count++;
				if (hits[i].transform.tag == tagStr || tagStr == string.Empty) {
					nearObj = hits[i].transform.gameObject;
					break;
				}
			}
		}

		if (nearObj == null) {
			return nearObj;
		}

		for (int i = count; i < hits.Length; i++) {
			if (hits[i].transform.tag == tagStr || tagStr == string.Empty) {
				if (nearObj.transform.position.z > hits[i].transform.position.z) {
					nearObj = hits[i].transform.gameObject;
				}
			}
		}

		return nearObj;
	}

	/*
		点から線分へ下ろした垂線の足の座標
	*/
	public static Vector3 PointSegmentPosition(Vector3 pos, Vector3 seg1, Vector3 seg2)
	{
		float rate;
		Vector3 segVec = seg2 - seg1;
		Vector3 posVec = pos - seg1;

		// rate is the projection onto the segment over its squared length, so 0 is seg1 and 1 is
		// seg2. It is not clamped, so the foot may lie past either end. Example: seg
		// (0,0,0)-(2,0,0) and pos (3,1,0) give rate 6/4 = 1.5 and foot (3,0,0).
		rate = Vector3.Dot(segVec, posVec) / (segVec.x * segVec.x + segVec.y * segVec.y + segVec.z * segVec.z);
		Vector3 result = segVec * rate;
		result += seg1;

		return result;
	}

	/*
		面のどちら側に点があるか
	*/
	public static int PointPolySide(Vector3 pos1, Vector3 pos2, Vector3 normal)
	{
		float dot = 0.0f;
		Vector3 work = Vector3.zero;

		// Returns 1 when pos1 is on the normal side of the plane through pos2 or on the plane, and
		// 0 behind it.
		work = pos1 - pos2;
		dot = Vector3.Dot(work, normal);
		if (dot > 0.0f) {
			return 1;
		}
		if (dot < 0.0f) {
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Returns the distance of pos from the line through seg1 and seg2, multiplied by the segment
	/// length; it has no sign.
	/// </summary>
	public static float PointLineSideFloat(Vector3 pos, Vector3 seg1, Vector3 seg2)
	{
		Vector3 cross = Vector3.zero;
		Vector3 segVec = Vector3.zero;
		Vector3 posVec = Vector3.zero;

		segVec = seg2 - seg1;
		posVec = pos - seg1;
		cross = Vector3.Cross(segVec, posVec);

		return cross.magnitude;
	}

	public static int PointLineSide(Vector3 pos, Vector3 seg1, Vector3 seg2)
	{
		Vector3 cross = Vector3.zero;
		Vector3 segVec = Vector3.zero;
		Vector3 posVec = Vector3.zero;

		segVec = seg2 - seg1;
		posVec = pos - seg1;
		cross = Vector3.Cross(segVec, posVec);

		// Only the z of the cross product is used, so this is an XY test: 1 when pos is left of
		// seg1→seg2 or on the line. Example: seg (0,0)→(1,0) with pos (0,1) gives z = 1, so 1.
		if (cross.z >= 0.0f) {
			return 1;
		}
		if (cross.z <= 0.0f) {
			return 0;
		}
		return 1;
	}

	/*
		2直線(A-B, C-D)の交点を求める
	*/
	public static bool CalcIntersectionPoint(Vector3 posA, Vector3 posB, Vector3 posC, Vector3 posD, ref Vector3 cross)
	{
		// Uses x and y only, on infinite lines. det is zero for parallel lines, and then cross is
		// left untouched.
		float det = (posB.x - posA.x) * (posD.y - posC.y) - (posB.y - posA.y) * (posD.x - posC.x);
		if (det == 0.0f) {
			return false;
		}

		Vector3 ac = posC - posA;
		// rate is the parameter along A-B. Example: A(0,0) B(2,0) C(1,-1) D(1,1) give det 4, rate
		// 2/4 = 0.5 and cross (1,0,0).
		float rate = ((posD.y - posC.y) * ac.x - (posD.x - posC.x) * ac.y) / det;

		cross = posA + (posB - posA) * rate;
		cross.z = 0.0f;

		return true;
	}

	public static Vector3 GetWorldUpper(Vector3 pos, Vector3 center, Vector3 v1)
	{
		Vector3 start = Vector3.zero;
		Vector3 end = Vector3.zero;
		Vector3 foot = Vector3.zero;
		Vector3 upper = Vector3.zero;

		start = center;
		end = start;
		end += v1;

		// upper is the unit direction from the axis line through center along v1 out to pos.
		foot = PointSegmentPosition(pos, start, end);
		upper = pos - foot;
		upper = Vector3.Normalize(upper);

		return upper;
	}

	public static Vector3 GetWorldFoward(Vector3 upper, Vector3 center, Vector3 v1)
	{
		Vector3 end = Vector3.zero;

		end = center;
		end += v1;

		return Vector3.Cross(end - center, upper);
	}

	public static bool GetCalcUpper(Vector3 pos, Vector3 center, bool centerDisable,
			ref Vector3 ref_upper, ref Vector3 ref_forward)
	{
		Vector3 axis = Vector3.zero;
		Vector3 end = Vector3.zero;
		Vector3 upper = Vector3.up;
		Vector3 forward = Vector3.forward;

		// The axis is fixed to world X, so forward = X × upper, normalized. With centerDisable,
		// world up and forward are returned instead.
		axis.x = 1.0f;

		if (centerDisable) {
			upper = Vector3.up;
			forward = Vector3.forward;
		} else {
			upper = GetWorldUpper(pos, center, axis);
			end = center;
			end += axis;
			forward = Vector3.Cross(end - center, upper);
			forward = Vector3.Normalize(forward);
		}

		ref_upper = upper;
		ref_forward = forward;

		return true;
	}

	/// <summary>
	///   @param array  配列
	///   シャッフルする
	/// </summary>
	public static void ArrayShuffle(ref int[] array)
	{
		if (array == null)
			return;
		if (array.Length <= 1)
			return;

		for(int i = 0; i < array.Length - 1; i++){
        	// Random.Range with int arguments excludes the maximum, so i+j stays in range;
        	// swapping each slot with one at or after it is a Fisher-Yates shuffle.
        	int j = Random.Range(0,array.Length - i);
	        int t = array[i];
			array[i] = array[i + j];
			array[i + j] = t;
		}
	}

    /// <summary>
    ///  @brief  dataの中に全部１入れて0~length最大+1の中から適当に選んで検索するやつ
    ///  @param  data   データ      length長さ
    ///  @return 抽出結果
    /// </summary>
    public static int Dice(int[] data, int length)
	{
	   // Weighted pick. sum starts at 1, adding one extra unit of weight, and a length of -1 means
	   // the whole array.
	   int sum = 1;
		if (length == -1) {
			length = data.Length;	
		}
		//　最初の1は何でもない評価値部分に
		for (int i = 0; i < length; i++) {
			sum += data [i];
		}
		int dice = (int)((double)Random.Range (0.0f, 1.0f) * (double)sum);


		sum = 0;
		int last = -1;
		for (int i = 0; i < length; i++) {
			sum += data [i];
			// && binds before ||: the result is the first positive-weight entry whose running
			// total reaches dice, or else the last entry. Example: data {2,0,3} gives sum 6; dice
			// 2 picks 0, and dice 3 skips index 1 and picks 2. A length of 0 returns -1.
			if (sum >= dice && data[i] > 0 || i >= (length - 1)) {
				last = i;
				break;
			}
		}

		return last;
	}

	/*
	 	描画しているテクスチャのoffsetを動かすことで
		UVをアニメーションさせる
	*/
	public static Vector2 UVAnimation(Vector2 v1, float mag)
	{
		// Only y scrolls, and it is wrapped into 0..1. Example: 0.9 + 0.3 becomes 0.2; -0.3
		// becomes 0.7; exactly 0 becomes 1 and then 0.
		v1.y += mag * Time.deltaTime;
		if (v1.y <= 0.0f) {
			v1.y = v1.y % 1.0f;
			v1.y = 1.0f + v1.y;
		}
		
		if (v1.y >= 1.0f) {
			v1.y = v1.y % 1.0f;
		}

		return v1;
	}

	/*
		ベジェ曲線

	*/
	public static Vector3 Bezier(Vector3[] pt, float t)
	{
		Vector3 bezierPos = Vector3.zero;
		int n = pt.Length - 1;
		
		for (int i = 0; i <= n; i++) {
			// Each point is weighted by C(n,i)·t^i·(1-t)^(n-i), so t=0 gives pt[0] and t=1 gives
			// the last point. An empty array gives zero.
			bezierPos  += (pt[i] * combi(n, i) * Mathf.Pow(t, i) * Mathf.Pow(1 - t, n - i));
		}

		return bezierPos;
	}

	private static float combi(int m, int n) 
	{
	    int i;
	    int den = 1;  // 分母
	    int dom = m;  // 分子

	    // Builds C(m,n) step by step; each division is exact because a product of i consecutive
	    // integers is divisible by i!. Example: C(3,2): 3/1 = 3, then 3·2/2 = 3.
	    for (i = 1;i <= n;i++) {
	        den = den * dom / i;
	        dom--;
	    }

	    return den;
	}


	/*
		エルミート曲線
	*/
	public static Vector3 Ferguson(Vector3 sPos, Vector3 dPos, Vector3 sVel, Vector3 dVel, float time)
	{
		Vector3 pos = Vector3.zero;
		float time3 = Mathf.Pow(time, 3.0f);
		float time2 = Mathf.Pow(time, 2.0f);

		float timeP1 = time;
		float timeP0 = 1.0f;

		// Cubic Hermite basis: time 0 gives sPos and time 1 gives dPos, with sVel and dVel as the
		// end tangents.
		float val1 = (2.0f) * (time3) + (-3.0f) * (time2) + (0.0f) * (timeP1) + (1.0f) * (timeP0);
		float val2 = (-2.0f) * (time3) + (3.0f) * (time2) + (0.0f) * (timeP1) + (0.0f) * (timeP0);
		float val3 = (1.0f) * (time3) + (-2.0f) * (time2) + (1.0f) * (timeP1) + (0.0f) * (timeP0);
		float val4 = (1.0f) * (time3) + (-1.0f) * (time2) + (0.0f) * (timeP1) + (0.0f) * (timeP0);

		pos.x = val1 * sPos.x + val2 * dPos.x + val3 * sVel.x + val4 * dVel.x; 
		pos.y = val1 * sPos.y + val2 * dPos.y + val3 * sVel.y + val4 * dVel.y; 
		pos.z = val1 * sPos.z + val2 * dPos.z + val3 * sVel.z + val4 * dVel.z; 

		return pos;
	
	}

	/*
		Screenの左下を0,0とした場合に作られるScreen座標を
		画面の中心（Editerでのprojectionを使った2Dデータが
		描画される予定の位置）に切り替えます。
	*/
   public static Vector3 GetScreenPosition(Vector3 pos, float height)
	{
		Vector3 work = pos;
		// Moves the origin to the screen centre and scales so the screen height maps to height.
		// Example: on 1920×1080 with height 540, ratio 0.5 turns (1920,1080) into (480,270).
		float ratio = height / Screen.height;
		work.x -= Screen.width / 2.0f;
		work.y -= Screen.height / 2.0f;
		
		work.x *= ratio;
		work.y *= ratio;
		
		return work;
	}

	
	/*
	  指定したレイヤーマスクに渡した値でラインキャスト
	*/
	public static bool GetLinecastPoint(LayerMask layerMask, out RaycastHit raycast,
			 Vector3 start, Vector3 end)
	{
		if (!Physics.Linecast(start, end, out raycast, layerMask.value)) {
			return false;
		}
		return true;
	}

	/*
		指定したレイヤーマスクに渡した値でレイキャスト
	*/
	public static bool GetRaycastPoint(Camera cam, LayerMask layerMask, 
		ref Vector3 pos, ref TouchPhase phase, Vector2 compe)
	{
		Vector3 work = Vector3.zero;
		
		// マウス
		if (Input.touchCount > 0) {
			work = Input.GetTouch(0).position;
			phase = Input.GetTouch(0).phase;
		} else if (Input.GetMouseButtonDown(0)) {
			work = Input.mousePosition;
			phase = TouchPhase.Began;
		} else if (Input.GetMouseButtonUp(0)) {
			work = Input.mousePosition;
			phase = TouchPhase.Ended;
		} else if (Input.GetMouseButton(0)) {
			work = Input.mousePosition;
			phase = TouchPhase.Moved;
		} else {
			return false;
		}
		// compe is a pixel offset. pos is written only on a hit.
		work.x += compe.x;
		work.y += compe.y;
		
		if (!ScreenToRaycast(cam, ref work, layerMask)) {
			return false;
		}
		
		pos = work;		
		return true;
	}
	
	public static bool GetRaycastPoint2(Camera cam, LayerMask layerMask, 
			ref Vector3 pos, ref TouchPhase phase, Vector3 compe)
	{
		// pos is shifted in place, so on a miss it keeps the shifted screen value; phase is not
		// touched.
		pos.x += compe.x;
		pos.y += compe.y;
		
		if (!ScreenToRaycast(cam, ref pos, layerMask)) {
			return false;
		}
		
		return true;
	}
	
	public static bool ScreenToRaycast(Camera cam, ref Vector3 touchpos, LayerMask layerMask)
	{
		// タップした座標からRayを飛ばす
		RaycastHit hit = new RaycastHit();
		Ray ray = cam.ScreenPointToRay(touchpos);
		
		// On a hit within 4000 units, the screen position is replaced by the world hit point.
		if(Physics.Raycast(ray,out hit , 4000, layerMask.value)) {
			touchpos = hit.point;
		} else {
			return false;
		}

		return true;
	}


	/*
		Escapeキーが押し込まれていたかどうか。
	*/
	public static bool IsEscapeDown()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			return true;
		}
		return false;
	}

	public static bool IsEscapeUp()
	{
		if (Input.GetKeyUp(KeyCode.Escape)) {
			return true;
		}
		return false;
	}	


	/*
		ボタンが押されたかどうか。
	*/
	public static bool IsButtonPress()
	{
		// A touch not in Began still falls through to the mouse test.
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				return true;
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			return true;
		}
		return false;
	}
	/*
		その瞬間ではなく、ボタンが押しっぱなしかどうか
	*/
	public static bool IsButtonDown()
	{
		if (Input.touchCount > 0) {
			return true;
		}
		if (Input.GetMouseButton(0)) {
			return true;
		}

		return false;
	}

	/*
		ボタンが押された最初のタイミングで
		画面の一定割合の領域以下だったかどうか。
	*/
	public static bool IsButtonLimitPress(float height)
	{
		//　スマートフォンの場合、タップ座標を受け取る
		if (Input.touchCount > 0) {
			
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				// height is a fraction of the screen height measured from the bottom. Example: 0.2
				// on 1080 pixels accepts y below 216.
				if (Screen.height* height > touch.position.y) {
					return true;
				}
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			if (Screen.height * height > Input.mousePosition.y) {
				return true;
			}
		}
		return false;
	}

	/*	
		ボタンが押されたかどうか。座標渡してくれる
	*/
	public static bool IsButtonPress(ref Vector3 pos)
	{
		//　スマートフォンの場合、タップ座標を受け取る
		if (Input.touchCount > 0) {
			
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				pos = touch.position;
				return true;
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			pos = Input.mousePosition;
			return true;
		}
		return false;
	}

	/*	
		ボタンが押されているかどうか。座標渡してくれる
	*/
	public static bool IsButtonDown(ref Vector3 pos)
	{
		//　スマートフォンの場合、タップ座標を受け取る
		if (Input.touchCount > 0) {
			
			Touch touch = Input.GetTouch(0);
			// Began and Ended touches are excluded, unlike IsButtonDown(), which accepts any
			// touch.
			if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
				pos = touch.position;
				return true;
			}
		}
		if (Input.GetMouseButton(0)) {
			pos = Input.mousePosition;
			return true;
		}
		return false;
	}

	/*
		触られている座標を渡してくれる	
	*/
	public static bool GetTouchPosition(ref Vector3 pos)
	{
		//　スマートフォンの場合、タップ座標を受け取る
		if (Input.touchCount > 0) {
			pos = Input.GetTouch(0).position;
			return true;
		}
		if (Input.GetMouseButtonDown(0)) {
			pos = Input.mousePosition;
			return true;
		}
		if (Input.GetMouseButtonUp(0)) {
			pos = Input.mousePosition;
			return true;
		}
		if (Input.GetMouseButton(0)) {
			pos = Input.mousePosition;
			return true;
		}
		return false;
	}
	/*
		ボタンが離されたかどうか。
	*/
	public static bool IsButtonUp()
	{
		//　スマートフォンの場合、タップ座標を受け取る
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				return true;
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			return true;
		}
		return false;
	}

	/*
		オブジェクトを削除し、Nullにします。
		配列です
	*/
	public static void ReleaseEffect(ref GameObject[] obj)
	{
		for (int i = 0; i < obj.Length; i++) {
			if (obj[i] != null) {
				// Destroy is deferred, so the slot is nulled here to free it at once for
				// CreateEffect.
				Object.Destroy(obj[i]);
				obj[i] = null;
			}
		}
	}

	/*
		対象のオブジェクトのParticleを一時止めます
	*/
	public static void SetPauseEffect(bool pause, ref GameObject[] obj)
	{
		ParticleEmitter particle = null;

		for (int i = 0; i < obj.Length; i++) {
			if (obj[i] != null) {
				particle = obj[i].GetComponent<ParticleEmitter>();
				if (particle != null) {
					if (pause) {
						particle.enabled = false;
					} else {
						particle.enabled = true;
					}
				}
			}
		}
	}
	
	/*
		オブジェクトを生成します。
		生成に成功したらtrue,失敗したらfalse,
		第2引数の生成したオブジェクトを修正します。
		InstantiateでParent付けようかと思ったがここは動的に生成するか
		いつかの予定のためParentつける機能はつけておきません。
		*/

	public static bool CreateEffect(GameObject inst,ref GameObject cr,ref GameObject[] obj)
	{
		bool isSuccess = false;
		if (inst == null) {
			return false;
		}

		// Returns false with cr unchanged when no slot is null.
		for (int i = 0; i < obj.Length; i++) {
			if (obj[i] == null) {
				obj[i] = Object.Instantiate(inst);
				cr = obj[i];
			
				isSuccess = true;
				break;
			}
		}
		
		return isSuccess;
	}

	/*
		Particleの生成を要求して生成します。

	 */
	public static bool ReqParticle(GameObject particle, ref GameObject obj, Vector3 pos)
	{
	
		if (particle == null) {
			return false;
		}
		
		// 破棄
		if (obj != null) {
			// obj holds at most one instance: the old one is destroyed before a new one is placed
			// at pos.
			Object.Destroy(obj);
			obj = null;
		} 
			
		obj = Object.Instantiate(particle);
		if (obj == null) {
				return false;
		}
		obj.transform.position = pos; 

		return true;
	}

	/*
		アニメーションの初期化
	 */
	public static bool SetAnimationSettings(ref Animation anim,string animName, WrapMode mode)
	{
		AnimationClip animClip = null;

		if (anim == null) {
			return false;
		}

		animClip = anim.GetClip(animName);
		if (animClip == null) {
			return false;
		}

		animClip.wrapMode = mode;
		return true;
	}
	

	/*
		指定したアニメーションを再生
	 */
	public static bool PlayAnim(Animation anim, string animName,  ref string refName,float time)
	{
		return true;
	}

	public static bool IsAnimFinish(Animation anim, string animName)
	{
		// A missing clip or an idle component counts as finished; otherwise the clip is finished
		// once normalizedTime reaches 1.
		if (anim.GetClip(animName) == null)
			return true;

		if (! anim.isPlaying)
		 return true;

		if (anim[animName].normalizedTime >= 1.0f)
		  return true;

		return false;
	}


	public static bool SetAnimationMode(ref Animation anim, string name, 
			WrapMode mode)
	{
		AnimationClip animClip = null;
		
		animClip = anim.GetClip(name);
		if (animClip != null) {
			animClip.wrapMode = mode;
			return true;
		}
		return false;
	}

	/*
		子オブジェクトの追加
		返り値はGameObjectではなく、Comopent型がよかったかもしれんが、
		書くのがめんどくさかったので、戻り値はGameObjectにしておく
	 */
	public static GameObject AddChild(GameObject root, GameObject prefab)
	{
		var go = Object.Instantiate(prefab);
		if (go != null) {
			// Setting parent keeps the world position.
			go.transform.parent = root.transform;
		}

		return go;
	}


	/*
		transform.localPosition.xを更新します。
	 */
	public static Vector3 SetTransFormX(Vector3 pos, float val)
	{
		// Vector3 is a struct, so these helpers return an edited copy that the caller must assign
		// back.
		pos.x = val;
		return pos;
	}

	public static Vector3 SetTransFormY(Vector3 pos, float val)
	{
		pos.y = val;
		return pos;
	}

	public static Vector3 SetTransFormZ(Vector3 pos, float val)
	{
		pos.z = val;
		return pos;
	}

	public static Vector3 AddPositionFormX(Vector3 pos, float val)
	{
		pos.x += val;
		return pos;
	}

	public static Vector3 AddPositionFormY(Vector3 pos, float val)
	{
		pos.y += val;
		return pos;
	}

	public static Vector3 AddPositionFormZ(Vector3 pos, float val)
	{
		pos.z += val;
		return pos;
	}

	public static void SetPositionY(Transform trans,float val)
	{
		Vector3 work = trans.localPosition;
		work.y = val;
		trans.localPosition = work;
	}

	

	public static Color GetColor(int red,int green,int blue)
	{
		Color col = Color.white;
		col.r = red / 255.0f;
		col.g = green / 255.0f;
		col.b = blue / 255.0f;
		col.a = 1.0f;

		return col;
	}

	/*
		3D座標系の場所を与える
	*/
	public static Vector3 GetMapPosition(int PosX, int PosY, int Width, int Height, float depth = 0.0f)
	{
		Vector3 pos = Vector3.zero;

		// Centres a Width×Height grid on the origin, with each cell at its middle. Example: Width
		// 4 and block size 1 put PosX 0 at -1.5 and PosX 3 at 1.5.
		pos.x = PosX * GameController.GetInstance().BlockSize.x 
					- (Width / 2.0f)* GameController.GetInstance().BlockSize.x + GameController.GetInstance().BlockSize.x / 2.0f;
		pos.y = PosY * GameController.GetInstance().BlockSize.y 
					- (Height / 2.0f)* GameController.GetInstance().BlockSize.y+ GameController.GetInstance().BlockSize.y / 2.0f;
		pos.z = depth;

		return pos;
	}

	/*
		方向さえ与えてあれば、向かい合った場所にオブジェクトを
		いどういする処理

	*/
	public static void Move(Player.DIR dir, ref int posX, ref int posY, int dis = 1)
	{
		// UP raises posY, as higher PosY is higher in GetMapPosition.
		if (dir == Player.DIR.LEFT) {
				posX = posX - dis;
		}
		if (dir == Player.DIR.RIGHT) {
				posX = posX + dis;
		}
		if (dir == Player.DIR.UP) {
				posY = posY + dis;
		}
		if (dir == Player.DIR.DOWN) {
				posY = posY - dis;
		}

		return ;
	}
}
