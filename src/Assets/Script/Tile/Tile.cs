/*
 * Builds a grid mesh for this object when it wakes. It lays out x by y vertices with a
 * TilingPositionGenerator, adds two triangles per cell, and takes UVs from the corners of a
 * referenced exSprite's mesh so that neighbouring vertices alternate corners. The result goes into
 * the MeshFilter's shared mesh and is drawn with the sprite's material.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class Tile : MonoBehaviour {
	[SerializeField]
	private exSprite sprite;
	
	[SerializeField]
	private Vector2 size;
	
	[SerializeField]
	private int x;

	[SerializeField]
	private int y;
	
	private Mesh mesh;
	private TilingPositionGenerator posGen = new TilingPositionGenerator();
	
	private void CreateMesh()
	{
		//スプライトをメッシュ化
		var meshFilter = GetComponent<MeshFilter>();
		this.mesh = meshFilter.sharedMesh;
		if (mesh == null) 
		{
			mesh = new Mesh();
		}
		// 編集するので、DynamicFlagをOn
		mesh.MarkDynamic();
		meshFilter.sharedMesh = mesh;

		posGen.Initialize( new Vector2( size.x / x , size.y / y ) , Vector2.zero , x , y );
		
		// Meshを作成
		// 今回はQuadを置いてシェーダーを当て込む
		Vector3[] vertices = new Vector3[ x * y ];
		// 上から順番にClip座標を作成する
		for ( int i = 0 ; i < y ; ++i )
		{
			for ( int j = 0 ; j < x ; ++j )
			{
				// Vertices are stored row by row: row i, column j lands at i * x + j, so for x = 3
				// the second row starts at index 3.
				vertices[ i * x + j ] = posGen.Get( j , i , z: 0.0f );
			}
		}
		mesh.vertices = vertices;
		
		// index (二重ポリゴン対策)
		int[] indices = new int[ ( x - 1 ) * ( y - 1 ) * 2 * 3 ];
		int n = 0;
		// Each of the (x - 1) * (y - 1) cells adds two triangles of three indices each. For x = 3
		// and y = 2 that is 2 cells and 12 indices, the first cell giving 0,1,3 and 3,1,4.
		for ( int i = 0 ; i < y-1 ;  ++i )
		{
			for ( int j = 0 ; j < x-1 ; ++j )
			{
				indices[n] = i * x + j;
				indices[n+1] = i * x + (j+1);
				indices[n+2] = (i+1) * x + j;
				n += 3;
				indices[n] = (i+1) * x + j;
				indices[n+1] = i * x +(j+1);
				indices[n+2] = (i+1) * x + (j+1);
				n += 3;
			}
		}
		mesh.triangles = indices;
		
		// UV
		var uv0 = this.sprite.meshFilter.sharedMesh.uv;
		foreach ( var i in uv0 )
		{
			Debug.Log( i );
		}
		var uv = new Vector2[ x * y ];
		int m = 0;
		// 偶数の場合
		if ( x % 2 == 0 )
		{
			for ( int i = 0 ; i < y ; ++i )
			{
				for (int j = 0 ; j < x ; j += 2 )
				{
					// Even rows alternate sprite UV corners 0 and 1 along the row, while odd rows
					// use 3 and 2.
					if ( ( i & 0x01 ) == 0 )
					{
						uv[m] = uv0[0];
						uv[m+1] = uv0[1];
					}
					else 
					{
						uv[m] = uv0[3];
						uv[m+1] = uv0[2];
					}
					m += 2;
				}
			}
		}
		// 奇数の場合
		else
		{
			for ( int i = 0 ; i < y ; ++i )
			{
				// With an odd x the last column has no partner, so only the first corner is
				// written. For x = 3, row 0 gets corners 0, 1, 0, and m still advances by exactly
				// x per row.
				for ( int j = 0 ; j < x ; j += 2 ) 
				{
					if ( ( i & 0x01 ) == 0 )
					{
						uv[m] = uv0[0];
						++m;
						if ( j + 1 < x )
						{
							uv[m] = uv0[1];
							++m;
						}
					}
					else
					{
						uv[m] = uv0[3];
						++m;
						if ( j + 1 < x )
						{
							uv[m] = uv0[2];
							++m;
						}
					}
				}
			}
		}
		
		mesh.uv = uv;
		
		// Materialを設定
		this.renderer.sharedMaterial = this.sprite.renderer.sharedMaterial;
	}
	
	private void Awake()
	{
		this.CreateMesh();
	}
}
