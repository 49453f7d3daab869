/*
 * Sets a stage button's star sprites, lock overlay, tap collider and background from a star count
 * and an open flag.
 */
using UnityEngine;

/// <summary>
/// ステージを選択するボタン
/// </summary>
public class StageButton : MonoBehaviour {
	[SerializeField]
	private UISprite starLeft;
	[SerializeField]
	private UISprite starCenter;
	[SerializeField]
	private UISprite starRight;
	[SerializeField]
	private UISprite icon;
	[SerializeField]
	private UISprite lockBtn;
	[SerializeField]
	private UILabel label;

	public static readonly string STAR_ICON = "star_yellow_small";
	public static readonly string STAR_ICON_EMPTY = "star_empty_small";

	public void SetBgSprite(string spriteName) {
		this.icon.spriteName = spriteName;
	}

	/// <summary>
	/// Rank is the stars earned, from 0 to 3; rank 2 fills the left and center stars and leaves the
	/// right one empty.
	/// </summary>
	public void SetRank(int rank, bool open) {

		// Stars show only in star mode, but their sprites are still updated below.
		if(!CustomSaveData.save_field.starModeFlag) {
			this.starRight.enabled = false;
			this.starCenter.enabled = false;
			this.starLeft.enabled = false;
		} else {
			this.starRight.enabled = true;
			this.starCenter.enabled = true;
			this.starLeft.enabled = true;
		}

		// Disabling the collider stops taps on locked stages.
		this.collider.enabled = open;
		if(open) {
			this.lockBtn.enabled = false;
		} else {
			this.lockBtn.enabled = true;
		}

		if(rank < 3) {
			this.starRight.spriteName = STAR_ICON_EMPTY;
		} else {
			this.starRight.spriteName = STAR_ICON;
		}

		if(rank < 2) {
			this.starCenter.spriteName = STAR_ICON_EMPTY;
		} else {
			this.starCenter.spriteName = STAR_ICON;
		}

		this.label.color = Color.white;

		// Only rank 0 can show the lock graphic; any earned star forces the red icon and label,
		// whatever the open flag is.
		if(rank < 1) {
			this.starLeft.spriteName = STAR_ICON_EMPTY;
			if(!open) {
				this.icon.spriteName = "button_stage_lock";
				this.label.gameObject.SetActive(false);
			} else {
				this.icon.spriteName = "button_stage_red";
				this.label.gameObject.SetActive(true);
			}
		} else {
			this.starLeft.spriteName = STAR_ICON;
			this.icon.spriteName = "button_stage_red";
			this.label.gameObject.SetActive(true);
		}

	}
}
