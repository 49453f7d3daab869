/*
 * Keeps one State<TOwner> component per state key on the owner's GameObject and enables only the
 * current one, so only that state's Update runs. AddState attaches a disabled component and
 * replaces any earlier one under the same key, destroying it. Change runs the old state's OnExit
 * and disables it, then enables the new one and calls its OnEnter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状態管理.
/// 状態ごとにState&lt;TOwner&gt;のコンポーネントを持ち主のGameObjectに付け、現在の状態だけを有効にする.
/// </summary>
public class StateManager<TState, TOwner> where TOwner : Component
{
	private Dictionary<TState, State<TOwner>>	m_States = new Dictionary<TState, State<TOwner>>();
	private State<TOwner>						m_CurrentState;
	private TState								m_CurrentStateNo;

	/// <summary>
	/// 現在の状態番号.
	/// </summary>
	public TState CurrentStateNo
	{
		get { return m_CurrentStateNo; }
	}

	/// <summary>
	/// 状態の登録. typeの状態コンポーネントを持ち主に付ける(無効のまま).
	/// </summary>
	public void AddState(TState no, Type type, TOwner owner)
	{
		State<TOwner> state = owner.gameObject.AddComponent(type) as State<TOwner>;
		if (state == null)
		{
			return;
		}
		state.Owner = owner;
		state.enabled = false;

		State<TOwner> old;
		if (m_States.TryGetValue(no, out old) && old != null)
		{
			if (old == m_CurrentState)
			{
				m_CurrentState = null;
			}
			UnityEngine.Object.Destroy(old);
		}
		m_States[no] = state;
	}

	/// <summary>
	/// 状態の変更. 今の状態のOnExit、次の状態のOnEnterを呼ぶ.
	/// 登録されていない番号(NUMなど)に変えると、どの状態も動かない.
	/// </summary>
	public void Change(TState no)
	{
		State<TOwner> prev = m_CurrentState;
		// The current state is cleared before OnExit runs, so a Change called from inside OnExit
		// does not exit the same state a second time.
		m_CurrentState = null;
		if (prev != null)
		{
			prev.OnExit();
			prev.enabled = false;
		}

		m_CurrentStateNo = no;

		State<TOwner> next;
		if (m_States.TryGetValue(no, out next) && next != null)
		{
			m_CurrentState = next;
			next.enabled = true;
			next.OnEnter();
		}
	}
}
