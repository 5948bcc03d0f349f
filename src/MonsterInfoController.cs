/*
 * Fills a monster detail panel from a monster model and its master record: rarity stars, name,
 * skill and ability texts, limit-break cap, plus value, tribe, special category and field
 * attribute, then optionally loads the monster's 3D asset under monsterParent. The int overload
 * looks an owned monster up in the player's inventory, sets the favorite toggle and then calls the
 * model overload, which records activeMonsterMaster. The avatar button and the status-category
 * switcher act on that recorded master, so SetMonsterData must have run first. Favorite and leader
 * act on inventoryMonster, which only the inventory overload sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterInfoController : MonoBehaviour
{
	[SerializeField] private GameObject monsterParent;
	[SerializeField] private tk2dButtonPhysics2D avatarButton;
	[SerializeField] private ToggleButtonController favoriteButton;
	[SerializeField] private tk2dButtonPhysics2D leaderButton;
	[SerializeField] private tk2dTextMesh tribeName;
	[SerializeField] private tk2dTextMesh monsterName;
	[SerializeField] private UISubViewPrefab monsterInfo;
	[SerializeField] private UISubViewPrefabList rareStarPrefabList;
	[SerializeField] private tk2dTextMesh abilityNameText;
	[SerializeField] private tk2dTextMesh abilityText;
	[SerializeField] private tk2dTextMesh skillNameText;
	[SerializeField] private tk2dTextMesh skillCostText;
	[SerializeField] private tk2dTextMesh skillMinCostText;
	[SerializeField] private tk2dTextMesh skillInfoText;
	[SerializeField] private tk2dTextMesh plusText;
	[SerializeField] private tk2dBaseSprite tribeSprite;
	[SerializeField] private GameObject bpRoot;
	[SerializeField] private tk2dTextMesh maxBP;
	[SerializeField] private FieldAttributeIconController fieldAttributeIcon;
	[SerializeField] private MonsterStatusCategoryController changeStatusController;
	[SerializeField] private GameObject categoryBase;
	[SerializeField] private tk2dTextMesh categoryName;

	private InventoryModel inventoryMonster;
	private GameObject monsterInstance = null;
	private MonsterDescriptionViewController monsterDescController = null;
	private ConnectionClient avatarClient = null;
	private MonsterModelMaster activeMonsterMaster = null;
	/// <summary>
	/// Sprites of the rarity star objects, index-aligned with rareStarPrefabList.InstanceList
	/// because Awake fills both in the same order; SetMonsterData recolours them through that
	/// shared index.
	/// </summary>
	private List<tk2dBaseSprite> startSpriteList = new List<tk2dBaseSprite>();

	void Awake()
	{
		avatarClient = new ConnectionClient();
		monsterDescController = monsterInfo.Instance.GetComponent<MonsterDescriptionViewController>();

		// レアリティ用sprite格納
		for(int i=0; i<rareStarPrefabList.InstanceList.Count; i++) {
			startSpriteList.Add( rareStarPrefabList.InstanceList[i].GetComponent<tk2dBaseSprite>() );
		}
	}

	void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so disabling and re-enabling the panel
		// never leaves two subscriptions. The two delegate properties are plain assignments and
		// are nulled instead.
		avatarButton.ButtonPressedEvent += OnPressedAvator;
		leaderButton.ButtonPressedEvent += OnPressedLeader;
		favoriteButton.OnToggleEvent = OnToggleFavorite;
		changeStatusController.OnPressedButtonHandler = OnChangeStatusCategory;
	}

	void OnDisable()
	{
		avatarButton.ButtonPressedEvent -= OnPressedAvator;
		leaderButton.ButtonPressedEvent -= OnPressedLeader;
		favoriteButton.OnToggleEvent = null;
		changeStatusController.OnPressedButtonHandler = null;
	}

	private void OnPressedAvator(tk2dButtonPhysics2D button) {
		OnRetrySetAvatar();
	}

	public void SetFavoriteVisibility(bool avaterVisible, bool faboriteVisible, bool leaderVisible) {
		avatarButton.gameObject.SetActive( avaterVisible );
		favoriteButton.gameObject.SetActive( faboriteVisible );
		leaderButton.gameObject.SetActive( leaderVisible );
	}
	
	/// <summary>
	/// The switcher's current type is only updated when it is shown; hiding it leaves its last type
	/// in place.
	/// </summary>
	public void SetChangeCategoryVisibility( bool visible, MonsterStatusCategoryController.eStatusType statusCategory ) {
		changeStatusController.gameObject.SetActive( visible );
		if( visible ) {
			changeStatusController.CurrentStatusType = statusCategory;
		}
	}

	private void OnChangeStatusCategory( MonsterStatusCategoryController.eStatusType type ) {
		// Builds a preview model instead of using the owned one. LevelFirst gives exp 0, plus 0
		// and BP 0. Any other type gives MaxExp and plus 300, and BP gets LimitBreakMax only for
		// the BP type. Skill rank is Rare + 1 and attribute level is the master's maximum.
		int exp = type==MonsterStatusCategoryController.eStatusType.LevelFirst ? 0 : activeMonsterMaster.PlayeredModel.MaxExp;
		int plus = type==MonsterStatusCategoryController.eStatusType.LevelFirst ? 0 : 300;
		int bp = (type==MonsterStatusCategoryController.eStatusType.BP) ? activeMonsterMaster.PlayeredModel.LimitBreakMax : 0;

		MonsterModel tmpMonsterModel = AbstractFactory<MonsterFactory>.GetInstance().BuildMonsterModel(	activeMonsterMaster.ID,
																											exp,
																											plus,
																											bp, 
																											activeMonsterMaster.Rare + 1, 
																											activeMonsterMaster.PlayeredModel.AttributeMaxLevel
																										);

		// needLoad is false, so the 3D model already shown stays in place and only the texts and
		// stars change.
		SetMonsterData( tmpMonsterModel, activeMonsterMaster, false );
	}

	private void OnSuccessSetAvatar(WWWReceivedBaseModel received)
	{
		// Local player data is changed and saved only after the server reports success.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.AvatarMonsterID = activeMonsterMaster.ID;
		AbstractManager<PlayerManager>.GetInstance().Save();

		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage( AbstractManager<LocalizedTextManager>.GetInstance().GetText("AVATAR_SET_SUCCESS") );
		builder.SetPositiveButton( LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null );
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}

	private void OnRetrySetAvatar()
	{
		// Each attempt builds a fresh post but reuses the avatarClient made in Awake, re-wiring
		// its handlers. The retry handler points back here, so a retry repeats the whole post with
		// the current activeMonsterMaster.
		SetAvatarPost setAvatarPost = new SetAvatarPost();
		setAvatarPost.SetAvatarMonsterId( activeMonsterMaster.ID );

		setAvatarPost.OnReceivedResponseEvent = avatarClient.OnReceivedPostResult;
		avatarClient.OnSuccessEvent = OnSuccessSetAvatar;
		avatarClient.OnRetryEvent  = OnRetrySetAvatar;
		avatarClient.WWWPost(setAvatarPost, setAvatarPost);
	}

	private void OnToggleFavorite(bool enable){
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		if(enable){
			// The Contains checks keep the id list free of duplicates when the toggle reports a
			// state the list already has. The player data is saved in both cases.
			if( !playerModel.FavoriteMonsterPrimaryIds.Contains(inventoryMonster.PrimaryID) )
			{
				playerModel.FavoriteMonsterPrimaryIds.Add(inventoryMonster.PrimaryID);
			}
		}else{
			if( playerModel.FavoriteMonsterPrimaryIds.Contains(inventoryMonster.PrimaryID) ){
				playerModel.FavoriteMonsterPrimaryIds.Remove(inventoryMonster.PrimaryID);
			}
		}
		AbstractManager<PlayerManager>.GetInstance().Save();
	}

	private void OnPressedLeader(tk2dButtonPhysics2D button) {
		RetrySetLeader();
	}

	private void RetrySetLeader() {
		// Unlike the avatar request, every attempt here creates its own ConnectionClient. A retry
		// re-enters this method, and a cancel runs CancelSetLeader.
		ConnectionClient connection = new ConnectionClient();
		SetLeaderPost leaderPost = new SetLeaderPost();
		leaderPost.SetLeaderPrimaryID( inventoryMonster.PrimaryID );
		leaderPost.OnReceivedResponseEvent = connection.OnReceivedPostResult;
		connection.OnSuccessEvent = SuccessSetLeader;
		connection.OnRetryEvent = RetrySetLeader;
		connection.OnCancelEvent = CancelSetLeader;
		connection.WWWPost( leaderPost, leaderPost );
	}

	private void SuccessSetLeader(WWWReceivedBaseModel r) {
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.AceMonsterPrimaryID = inventoryMonster.PrimaryID;
		AbstractManager<PlayerManager>.GetInstance().Save();

		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage( AbstractManager<LocalizedTextManager>.GetInstance().GetText("ACE_SET_SYCCESS") );
		builder.SetPositiveButton( LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null );
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}

	private void CancelSetLeader() {

	}

	public void SetMonsterData(MonsterModel monster, MonsterModelMaster monsterMaster, bool needLoad = true)
	{
		// レアリティ数の算出
		int monsterWillMaxRare = AbstractManager<PlayerManager>.GetInstance().GetWillMaxRare( monster.ID );
		// When this is zero or negative, no lit star is drawn gray.
		int rareUpMax = monsterWillMaxRare - monsterMaster.Rare;	//レアリティアップ回数の最大数
		int rareUpStarIndex = 0;	// レアリティアップに達してるsprite数となる
		// レアリティ表示オンオフ
		for(int i=0; i<rareStarPrefabList.InstanceList.Count; i++) {
			// Stars are filled from the end of the list. With 6 slots, a will-max rarity of 5 and
			// master Rare 3 (rareUpMax 2), i = 0 and 1 light slots 5 and 4 in gray, i = 2 to 4
			// light slots 3 to 1 in white, and i = 5 hides slot 0.
			int starIndex = rareStarPrefabList.InstanceList.Count - i - 1;	// 順番は反対から

			if( i < monsterWillMaxRare ) {
				rareStarPrefabList.InstanceList[starIndex].SetActive( true );

				// レアリティアップの場合はsprite色を変更
				if( rareUpStarIndex < rareUpMax) {
					startSpriteList[starIndex].color = Color.gray;
					rareUpStarIndex++;
				}else {
					startSpriteList[starIndex].color = Color.white;
				}
			}else {
				rareStarPrefabList.InstanceList[starIndex].SetActive( false );
			}
		}

		monsterName.text = monster.Name;

		monsterDescController.SetMonster( monster );

		MonsterFactory factory = AbstractFactory<MonsterFactory>.GetInstance();
		int requireExp = factory.GetNextLevelTotalExp(monster.ID,monster.Level + 1) - monster.Exp;
		int requireLevel = factory.GetNextLevelNeedExp(monster.ID,monster.Level + 1);

		string noneText = AbstractManager<LocalizedTextManager>.GetInstance().GetText("SKILL_NONE");
		SkillModelMaster skillModel = AbstractFactory<SkillFactory>.GetInstance().GetSkillMaster(monster.SkillID);
		if( skillModel != null ) {
			skillNameText.text = skillModel.Name;
			// The shown cost depends on the monster's current skill rank. The minimum cost below
			// uses Rare + 1, the same rank OnChangeStatusCategory gives its preview models.
			int currentSkillCost = MonsterSkillRankMaster.GetSkillCost(skillModel.Cost, monster.SkillRank, skillModel.SkillRank);
			skillCostText.text = currentSkillCost.ToString();
			skillMinCostText.text = MonsterSkillRankMaster.GetSkillCost(skillModel.Cost, (monsterMaster.Rare + 1), skillModel.SkillRank).ToString();	// レア度の基準は、生成時のものを使う
			skillInfoText.text = AbstractManager<MessageManager>.GetInstance().GetSkillMessage(skillModel.MessageID).Replace("<br>", string.Empty);
		}else {
			// When the skill id has no master, the name shows the localized none text and the cost
			// and description are blanked.
			skillNameText.text = noneText;
			skillCostText.text = string.Empty;
			skillInfoText.text = string.Empty;
		}

		AbilityModelMaster abilityModel = AbstractFactory<SkillFactory>.GetInstance().GetAbilityMaster(monster.AbilityID);
		if( abilityModel != null ) {
			abilityNameText.text = abilityModel.Name;
			abilityText.text = AbstractManager<MessageManager>.GetInstance().GetAbilityMessage(abilityModel.MessageID).Replace("<br>", string.Empty);
		}else {
			abilityNameText.text = noneText;
			abilityText.text = string.Empty;
		}

		// The BP block is shown only when IsLimitBreak is exactly 1, and it then displays
		// LimitBreakMax.
		if( monsterMaster.PlayeredModel.IsLimitBreak == 1 ) {
			bpRoot.SetActive( true );
			maxBP.text = monsterMaster.PlayeredModel.LimitBreakMax.ToString();
		}else {
			bpRoot.SetActive( false );
		}

		SetPlusData( monster.Plus );

		tribeName.text = monster.Tribe.GetTribeName();
		// The tribe number is zero-padded to two digits, so tribe 3 selects the sprite named
		// dui_ehp_tribe_03.
		string tribeSpriteName = string.Format("dui_ehp_tribe_{0:00}", (int)monster.Tribe.Tribe);
		tribeSprite.SetSprite(tribeSprite.GetSpriteIdByName(tribeSpriteName));

		// 特殊カテゴリー反映
		SetCategoryData( monsterMaster );

		// 属性適正反映
		SetFieldAbility( monsterMaster );

		// The old model is destroyed before the load starts. DownloadMonster again destroys
		// whatever instance exists when an asset arrives, so overlapping loads end with only the
		// last delivered object.
		if( needLoad ) {
			if( monsterInstance != null ) {
				Destroy(monsterInstance);
			}
			MonsterAssetFactory.LoadMonsterAsset(monster.ID, DownloadMonster);
		}

		// 現在セットしているマスターを記録
		activeMonsterMaster = monsterMaster;
	}

	private void SetPlusData( int plus ) {
		// Only positive values are shown, so 12 becomes "+12"; zero or negative clears the label.
		if(0 < plus) {
			plusText.text = "+" + plus;
		}else {
			plusText.text = string.Empty;
		}
	}

	private void SetCategoryData( MonsterModelMaster master ) {
		if( MonsterCategory.IsSpecialCategory( master.Category ) ) {
			categoryBase.SetActive( true );
			categoryName.text = MonsterCategory.GetName( master.Category );
		}else {
			categoryBase.SetActive( false );
		}
	}

	private void SetFieldAbility( MonsterModelMaster master ) {
		fieldAttributeIcon.SetAttribute( master.PlayeredModel.Attribute );
	}
	
	public void SetMonsterData(int primaryId, int level)
	{
		// Pending requests are cancelled and the current model is destroyed before any lookup. If
		// the player data is missing or primaryId is not in the inventory, the method returns with
		// no model shown and the texts left from the previous monster.
		Cancel();
		if( monsterInstance != null ) {
			Destroy(monsterInstance);
		}

		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;

		if(playerModel == null){
			return;
		}

		if(!playerModel.Inventories.ContainsKey(primaryId)){
			return;
		}

		inventoryMonster = playerModel.Inventories[primaryId];

		if( AbstractManager<PlayerManager>.GetInstance().PlayerModel.FavoriteMonsterPrimaryIds.Contains( primaryId ) ){
			favoriteButton.On();
		}else{
			favoriteButton.Off();
		}

		MonsterModel model = playerModel.Inventories[primaryId].Instance;
		MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster( model.ID );
		SetMonsterData( model, monsterMaster );
	}

	private void DownloadMonster(GameObject obj)
	{
		// Destroying any instance still present covers a load that completes after another load
		// has already placed its model.
		if(monsterInstance != null)
		{
			Destroy(monsterInstance);
			monsterInstance = null;
		}
		monsterInstance = obj;
		monsterInstance.AdoptedChild(monsterParent);

		monsterInstance.SetActive(true);
	}

	public void Cancel()
	{
		// Asks the shared WWWManager to cancel; MonsterInfoViewController calls this when its view
		// hides.
		WWWManager.GetInstance().Cancel();
	}
}
