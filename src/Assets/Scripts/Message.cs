// The message ids of the game's text data: each value indexes MessageData.data of
// Resources/Message/Common_<lang>.msg (Common_msg) and Resources/Message/Game_<lang>.msg (Game_msg),
// which list their strings in exactly this order.
namespace Message
{
	public enum Common_msg
	{
		LINE_FEED,
		NAME,
		RANK,
		RANKING_RANK,
		RANKING_OUT_OF_RANK,
		BEST_SCORE,
		RANKING_NETWORK_ERROR_TITLE,
		RANKING_NETWORK_ERROR_MESSAGE,
		RANKING_USER_NAME_ERROR_BUTTONCAPTION,
		ACHIEVEMENT_TITLE,
		ACHIEVEMENT_MESSAGE,
		ACHIEVEMENT_BUTTONCAPTION,
	}

	public enum Game_msg
	{
		GAME_TITLE,
		ANDROID_URL,
		COMMON_SNS_MSG,
		RESULT_SNS_00_MSG,
		SNS_HASH_TAG,
		REMIND,
		WORLD_01,
		WORLD_02,
		WORLD_03,
		WORLD_04,
		TUTORIAL_A_00,
		TUTORIAL_A_01,
		TUTORIAL_A_02,
		TUTORIAL_B_00,
		TUTORIAL_B_01,
		TUTORIAL_B_02,
		GIMIK_CONVAIR_BODY,
		GIMIK_JUMP_BODY,
		GIMIK_VACUUM_BODY,
		GIMIK_COLOR_BODY,
		GIMIK_TUNNEL_BODY,
		HINT_USE,
		HINT_INSTALL,
		HINT_SHARE,
		HINT_REVIEW,
		START_STARMODE,
	}
}
