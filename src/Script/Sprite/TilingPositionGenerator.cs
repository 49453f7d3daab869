using UnityEngine;

/// <summary>
/// 原点を中心に並べたタイルの位置を計算する(行は上から).
/// </summary>
public class TilingPositionGenerator
{
	private Vector2	m_TileSize;
	private Vector2	m_Offset;
	private int		m_X;
	private int		m_Y;

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="tileSize">タイル1枚の大きさ</param>
	/// <param name="offset">全体のずらし</param>
	/// <param name="x">横の数</param>
	/// <param name="y">縦の数</param>
	public void Initialize( Vector2 tileSize, Vector2 offset, int x, int y )
	{
		m_TileSize	= tileSize;
		m_Offset	= offset;
		m_X			= x;
		m_Y			= y;
	}

	/// <summary>
	/// 左からj番目、上からi番目のタイルの中心.
	/// </summary>
	public Vector3 Get( int j, int i, float z )
	{
		float px = m_Offset.x + ( j - ( m_X - 1 ) * 0.5f ) * m_TileSize.x;
		float py = m_Offset.y + ( ( m_Y - 1 ) * 0.5f - i ) * m_TileSize.y;
		return new Vector3( px, py, z );
	}
}
