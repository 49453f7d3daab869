/*
 * Jump item that places its sprite and shadow on its cell and uses iTween in PlayJumpAnim to play
 * a scale bounce.
 */
using UnityEngine;
using System;
/// <summary>
/// アイテムジャンプ.
/// </summary>
public class ItemJump : ItemBase
{

    private exSprite m_Sprite;
    int m_Count;
    float m_LocalScale = 1.0f;

    public override void Setup ()
    {
        m_Sprite = GetComponent<exSprite>();
        Vector3 org = Common.GetMapPosition (m_PositionX, m_PositionY, m_Width, m_Height);
        if (m_Sprite != null) {
            m_Sprite.offset = new Vector2 (org.x,org.y);
        }
        if (m_ShadowObject != null) {
          m_ShadowObject.offset = new Vector2 (org.x,org.y) + ShadowPosition;
        }
    }

    public void PlayJumpAnim()
    {
        m_Count = 0;
        // Stopping and re-initialising first keeps a new jump from overlapping a tween that is
        // still running.
        iTween.Stop (gameObject);
        iTween.Init (gameObject);
        // Scale is 1 + 0.3 times c. As c runs from 0 to 1 over 0.5 s with elastic easing, the
        // sprite grows to about 1.3 times its size. On completion, a 0.1 s tween takes c back to 0
        // and resets the sprite to scale one.
        iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutElastic,"oncomplete", (Action)(() => {
            iTween.Stop (gameObject);
            iTween.Init (gameObject);
            iTween.ValueTo (gameObject, iTween.Hash ("from", 1.0f, "to", 0.0f, "time", 0.1f, "oncomplete", (Action)(() => {
                m_Sprite.scale = Vector3.one;
            }), "onupdate", (Action<float>)((c) => {
                m_LocalScale = c;
                if (m_Sprite != null) {
                    m_Sprite.scale = Vector3.one + Vector3.one * 0.3f * m_LocalScale;
                }
            })));
        }), "onupdate", (Action<float>)((c) => {
            m_LocalScale = c;
            if (m_Sprite != null) {
                m_Sprite.scale = Vector3.one + Vector3.one * 0.3f * m_LocalScale;
            }
        })));
    }

    void Update ()
    {
        // Once m_Count reaches 2, stops all tweens on the object and resets the counter.
        if (m_Count >= 2) {
            iTween.Stop (gameObject);
            iTween.Init (gameObject);
            m_Count = 0;
        }
    }
}
