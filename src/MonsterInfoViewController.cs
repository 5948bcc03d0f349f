/*
 * Tab view that hosts the monster detail panel and picks which of its buttons show for each entry
 * point: an owned inventory monster, or a collection entry built from master data. Show, Hide and
 * Pop run 0.125-second black fades on the home controller's title fade, so the cast in Start must
 * yield a HomeTabController.
 */
using UnityEngine;

public class MonsterInfoViewController : UITabViewController
{
	[SerializeField] private MonsterInfoController monsterInfo;

	private HomeTabController homeController;
	private int inventoryIndex;

	private ConnectionClient avatarClient;
	
	protected override void Awake()
	{
		avatarClient = new ConnectionClient();
		base.Awake();
	}

	protected override void Start()
	{
		homeController = tabController as HomeTabController;
		base.Start();
	}

	public void SetMonsterFromInventory(int index, int level, bool isBox){
		// index is passed to the panel as an inventory primary id; the avatar, favorite and leader
		// buttons appear only when isBox is true.
		inventoryIndex = index;
		monsterInfo.SetFavoriteVisibility( isBox, isBox, isBox );
		monsterInfo.SetChangeCategoryVisibility( false, MonsterStatusCategoryController.eStatusType.BP );	// inventoryでは非表示
		monsterInfo.SetMonsterData(inventoryIndex, level);
	}

	public void SetMonster(MonsterModelMaster monster, int exp, int plus, int bp, int skillRank, int attributeLevel) {
		MonsterModel model = MonsterModel.Factory(monster, exp, plus, bp, skillRank, attributeLevel);
		monsterInfo.SetFavoriteVisibility( false, false, false );	// コレクションから見るの場合は非表示
		monsterInfo.SetChangeCategoryVisibility( false, MonsterStatusCategoryController.eStatusType.BP );	// コレクションでは非表示
		monsterInfo.SetMonsterData(model, monster, true);	// こっちでロードさせる用
	}

	/// <summary>
	/// Shows or hides the status-category switcher for collection entries. The avatar button
	/// follows the same flag, while favorite and leader stay hidden.
	/// </summary>
	public void SetMonsterFromCollection(bool visible, MonsterStatusCategoryController.eStatusType category) {
		monsterInfo.SetChangeCategoryVisibility( visible, category );
		monsterInfo.SetFavoriteVisibility( visible, false, false );
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		homeController.TitleFadeController.FadeIn( Color.black, 0.125f );
	}

	protected override void ShowUpdate(float deltaTime)
	{
		// Showing completes on the first update; the only visible transition is the fade started
		// in Show.
		ShowFinish();
		base.ShowUpdate(deltaTime);
	}

	public override void Pop()
	{
		homeController.TitleFadeController.FadeOut(Color.black, 0.125f, delegate() {
			this.gameObject.SetActive(false);
			homeController.ShowPrevView();
			homeController.TitleFadeController.FadeIn( Color.black, 0.125f );
		});
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// Requests from the panel are cancelled before hiding. HideFinish runs only in the
		// fade-out callback, so HideUpdate has nothing to do.
		monsterInfo.Cancel();
		homeController.TitleFadeController.FadeOut(Color.black ,0.125f, delegate() {
			HideFinish();
			this.gameObject.SetActive(false);
			homeController.TitleFadeController.FadeIn( Color.black, 0.125f );
		});
		base.Hide(finishedEvent, hashTag);
	}

	protected override void HideUpdate(float deltaTime)
	{
	}
}
