/// <summary>
/// タイトル(ホーム)のメインタブのインデックス. The value is the index of the tab in HomeTabController.TabPrefabs,
/// the same index as the footer buttons and the banners' jump targets use.
/// </summary>
public enum eTitleMainTabID
{
	Creation	= 2,	// モンスター(育成)
	Store		= 3,	// ショップ
	Gacha		= 4,	// ガチャ
	Scout		= 9,	// スカウト
}
