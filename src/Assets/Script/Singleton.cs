using UnityEngine;

/// <summary>
/// シーンに一つだけ置くMonoBehaviourの基底クラス.
/// GetInstance()/Iでシーン上のインスタンスを返す(初めて見つけた時にInit()を呼ぶ).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	private static T m_Instance;

	/// <summary>
	/// インスタンスの取得. シーンに無ければnull.
	/// </summary>
	public static T GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = FindObjectOfType(typeof(T)) as T;
			if (m_Instance != null)
			{
				m_Instance.Init();
			}
		}
		return m_Instance;
	}

	/// <summary>
	/// インスタンスの取得.
	/// </summary>
	public static T I
	{
		get { return GetInstance(); }
	}

	/// <summary>
	/// インスタンスを初めて取得した時の初期化.
	/// </summary>
	protected virtual void Init()
	{
	}
}
