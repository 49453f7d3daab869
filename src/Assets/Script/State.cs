using UnityEngine;

/// <summary>
/// 状態の基底クラス.
/// 持ち主と同じGameObjectに付くMonoBehaviourで、StateManagerが現在の状態だけを有効にする.
/// (各状態のUpdateは有効な間だけエンジンから呼ばれる)
/// </summary>
public class State<T> : MonoBehaviour
{
	private T m_Owner;

	/// <summary>
	/// 状態の持ち主.
	/// </summary>
	public T Owner
	{
		get { return m_Owner; }
		set { m_Owner = value; }
	}

	/// <summary>
	/// 状態に入った時に呼ばれる.
	/// </summary>
	public virtual void OnEnter()
	{
	}

	/// <summary>
	/// 状態から抜ける時に呼ばれる.
	/// </summary>
	public virtual void OnExit()
	{
	}
}
