/*
 * Plays the stage-clear sequence. On entry it hides the game UI camera and tweens the player to a
 * fixed spot over 0.5 seconds. It then plays the clear sound, shows the star result panel and
 * fades the panel's backdrop from transparent to 40% black. OnExit restores the camera, the
 * player's scale and the panel.
 */
using UnityEngine;

public class GameState_Clear : State<GameController>
{
    GameObject m_GameUICamera;
    public override void OnEnter()
    {
        Owner.CurrentObject.ChangeClearReady();
        if (m_GameUICamera == null)
        {
            // Looked up once by scene path and cached for later entries.
            m_GameUICamera = GameObject.Find("/Game/GameUICamera");
        }
        m_GameUICamera.SetActive(false);
        iTween.ScaleTo(Owner.CurrentObject.gameObject, Vector3.one * 1f, 0.5f);
        iTween.MoveTo(Owner.CurrentObject.gameObject, iTween.Hash(
            "position", new Vector3(0f, -90, GameController.GetInstance().PlayerDepth), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", (System.Action)(() =>
            {
                App.Sound.PlaySE("P_YATTA");
                Owner.CurrentObject.ChangeClear();
                Owner.EffectPanel.gameObject.SetActive(true);
                Owner.EffectPanel.SetStar(Owner.CurrentObject.StarCount);
                
                App.UI.CreateResult("0", 0, false);
                exSprite bgSprite = Owner.EffectPanel.transform.FindChild("Back").GetComponent<exSprite>();
                // Only the alpha is tweened, so the backdrop stays black.
                iTween.ValueTo(bgSprite.gameObject, iTween.Hash("from", 0f, "to", 0.4f, "time", 0.5f, "onupdate", (System.Action<float>)((v) =>
                {
                    Color col = Color.black;
                    col.a = v;
                    bgSprite.color = col;
                })));
            })
        ));
    }
    public override void OnExit()
    {
        m_GameUICamera.gameObject.SetActive(true);
        Owner.CurrentObject.gameObject.transform.localScale = Vector3.one;
        Owner.EffectPanel.gameObject.SetActive(false);
    }
    void Update()
    {
    }
}
