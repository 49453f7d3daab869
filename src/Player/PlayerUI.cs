/*
 * At start, puts the assigned texture on the material and plays the title clip when a
 * BoneAnimation component is present.
 */
using UnityEngine;

public class PlayerUI : MonoBehaviour
{
	public	Texture2D	ColorTexture;
	public	Material	PlayerMaterial;		// モデル
	private SmoothMoves.BoneAnimation m_BoneAnimation;		// アニメーション

	void Start()
	{
		// アニメーションコンポーネント取得
		m_BoneAnimation = GetComponent<SmoothMoves.BoneAnimation>();

		PlayerMaterial.mainTexture = ColorTexture;
		
		if ( m_BoneAnimation != null )
		{
			m_BoneAnimation.Play( "title" );
		}
	}
}
