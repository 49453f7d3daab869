
/// <summary>
/// ランキング1件分のデータ.
/// </summary>
public struct RankingData
{
	public int		rank;			// 順位
	public string	name;			// ユーザー名
	public string	score;			// 表示用スコア
	public string	track_record;	// 戦績
}
