/*
 * Base component for spawned effects; KIND indexes EffectManager's prefab list.
 */
using UnityEngine;

/// <summary>
/// エフェクトベース
/// </summary>
public class EffectBase : MonoBehaviour 
{
    public enum KIND : int
    {
		PAINT = 0,
        NUM
	};
}
