/*
 * When the object wakes, fills size with x by y instances of an exSprite prefab. Each instance is
 * sized to one cell, anchored at its centre and parented here at a position from
 * TilingPositionGenerator, and flipOdd mirrors alternate columns and rows. A blue gizmo outlines
 * the full size.
 */
using UnityEngine;

/// <summary>
/// 指定したサイズを、EXSprite、EXPlaneを使ってタイリングします。
/// </summary>
public class TiledEXSprite : MonoBehaviour 
{
	/// <summary>
	/// プレハブ化されたEXSprite
	/// </summary>
	[SerializeField]
	private exSprite spritePrefab;

	/// <summary>
	/// タイリングするサイズ
	/// </summary>
	[SerializeField]
	private Vector2 size;

	/// <summary>
	/// 奇数番目を反転表示
	/// </summary>
	[SerializeField]
	private bool flipOdd;
	
	/// <summary>
	/// タイルの横の数
	/// </summary>
	[SerializeField]
	private int x = 2;

	/// <summary>
	/// タイルの縦の数
	/// </summary>
	[SerializeField]
	private int y = 2;


	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		this.Generate();
	}

	/// <summary>
	/// タイリング開始
	/// </summary>
	private void Generate()
	{
		float left = -this.size.x * this.x * 0.5f;
		float top = this.size.y * this.y * 0.5f;

		float tileWidth = this.size.x / this.x;
		float tileHeight = this.size.y / this.y;

		var t = this.transform;

		var posGen = new TilingPositionGenerator();
		posGen.Initialize(new Vector2(tileWidth, tileHeight), 
						  Vector2.zero, x, y);

		// These are set on the prefab before cloning so every instance inherits the cell size. For
		// a size of 200 by 100 with x = y = 2, each cell is 100 by 50.
		this.spritePrefab.anchor = exPlane.Anchor.MidCenter;
		this.spritePrefab.customSize = true;
		this.spritePrefab.width = tileWidth;
		this.spritePrefab.height = tileHeight;

		for ( var i = 0; i < this.y; ++i )
		{
			for ( var j = 0; j < this.x; ++j )
			{
				var sprite = Object.Instantiate(this.spritePrefab);

				// With flipOdd on, the cell at column 1, row 1 gets both flips, while column 1,
				// row 0 gets only the horizontal one.
				if (this.flipOdd)
				{
					if (j % 2 == 1)
					{
						sprite.HFlip();
					}

					if (i % 2 == 1)
					{
						sprite.VFlip();
					}
				}

				sprite.transform.parent = t;
				sprite.transform.localPosition = posGen.Get(j, i, 0f);
			}
		}
	}
	
	/// <summary>
	/// 親オブジェクトのサイズを表示する
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireCube(transform.position, new Vector3(size.x, size.y, 0));
	}
}
