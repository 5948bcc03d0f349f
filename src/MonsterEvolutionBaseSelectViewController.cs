/*
 * Lets the player pick a base monster for evolution from the box, which shades each cell by its
 * evolution state. Pressing an eligible cell picks one material per master slot and opens a check
 * dialog. Confirming covers the screen and runs Retry, which checks the state again, may ask for
 * confirmation when a material is not of a special category, and then posts. On success the player
 * data is updated and saved, the base, material and result assets are loaded, and the direction
 * view is pushed. isShowingCheckView links the dialog callbacks to Hide, which waits for it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MonsterEvolutionBaseSelectViewController : UIConnectionViewController {
	[SerializeField] UISubViewPrefab monsterBoxView;
	[SerializeField] UISubViewPrefab evolutionCheckView;

    [SerializeField] GameObject colliderCover;

	private MonsterBoxViewController monsterBoxViewController;
    private MonsterEvolutionCheckViewController evolutionCheckViewController;
    private MonsterEvolutionDirectionViewController evolutionDirectionViewController;
    private InventoryModel baseMonster;
    private EvolutionMaster evolutionMaster;
    private List<InventoryModel> materialMonsters;
    private bool isShowingCheckView;

	/// <summary>
	/// Loaded asset instances that are handed to the direction view.
	/// </summary>
	private GameObject    baseInstance;
	private GameObject[]  materialInstances;
	private GameObject    evolutionInstance;

    protected override void Awake() {
        monsterBoxViewController = monsterBoxView.Instance.GetComponent<MonsterBoxViewController>();
        monsterBoxViewController.ButtonUpEvent = OnPressedMonster;
        monsterBoxViewController.SortFinishedEvent = OnFinishedSortMonsterBox;

		evolutionCheckViewController = evolutionCheckView.Instance.GetComponent<MonsterEvolutionCheckViewController>();
        
        base.Awake();
    }

    public void SetMonsterEvolutionDirectionViewController(MonsterEvolutionDirectionViewController view) {
        evolutionDirectionViewController = view;
    }

    /// <summary>
    /// Only CanNotEvolution is ignored here; shortfalls such as gold still open the dialog and are
    /// reported by Retry after confirming. evolutionMaster must be assigned before
    /// GetEvolutionMaterialIds, which reads the field.
    /// </summary>
    void OnPressedMonster(int tagID, MonsterCellController monster) {
        PlayerManager.eEvolutionBaseState state = AbstractManager<PlayerManager>.GetInstance().GetEvolutionBaseState(monster.CellMonster);
        if (state == PlayerManager.eEvolutionBaseState.CanNotEvolution) {
            return;
        }
        EvolutionMaster master = AbstractManager<PlayerManager>.GetInstance().GetEvolutionMaster(monster.CellMonster.MonsterID);

		AbstractManager<SoundManager>.GetInstance().PlayDecide();

        baseMonster = monster.CellMonster;
        evolutionMaster = master;
        materialMonsters = GetEvolutionMaterialIds(evolutionMaster, baseMonster.PrimaryID);

        evolutionCheckViewController.SetEvolutionData(
            monster.CellMonster,
            master.EvolutionMonsterId,
            evolutionMaster,
            materialMonsters,
            master.Price 

        );

        evolutionCheckViewController.SetPressedPositiveButtonHandler( OnPressedCheckDialogPositiveButton );
        evolutionCheckViewController.SetPressedNegativeButtonHandler( OnPressedCheckDialogNegativeButton );
        evolutionCheckViewController.Show(null);
        isShowingCheckView = true;

    }


    void OnFinishedSortMonsterBox() {
        UnfocusMonsterIcon();
    }

    /// <summary>
    /// CanEvolution and ShortOfGold get UnfocusedDisabled, CanNotEvolution gets the darker shading,
    /// and any other state gets UnfocusedEnabled.
    /// </summary>
    void UnfocusMonsterIcon() {
        foreach(MonsterCellController cell in monsterBoxViewController.CellDictByInventoryIDs.Values) {

            PlayerManager.eEvolutionBaseState state =  AbstractManager<PlayerManager>.GetInstance().GetEvolutionBaseState(cell.CellMonster);
            switch(state) {
            case PlayerManager.eEvolutionBaseState.CanEvolution:
            case PlayerManager.eEvolutionBaseState.ShortOfGold:
                cell.UnfocusedDisabled();
                break;
            case PlayerManager.eEvolutionBaseState.CanNotEvolution:
                cell.UnfocusedEnabledDarker();
                break;
            default:
                cell.UnfocusedEnabled();
                break;
            }

        }

    }

    /// <summary>
    /// Turns on the cover, then continues into Retry once the dialog has hidden.
    /// </summary>
    void OnPressedCheckDialogPositiveButton() {
        
        colliderCover.SetActive(true);
        evolutionCheckViewController.Hide(PushEvolutionDirectionView);
    }

    /// <summary>
    /// Clears the dialog flag itself, since this method is the Hide callback.
    /// </summary>
    void PushEvolutionDirectionView() {
        OnFinishedHideCheckView();
        Retry();

    }

    /// <summary>
    /// Reads the evolutionMaster field, not its master parameter; baseMaterialId receives the
    /// base's primary ID. Slots holding 0 are skipped.
    /// </summary>
    List<InventoryModel> GetEvolutionMaterialIds(EvolutionMaster master, int baseMaterialId) {
        List<InventoryModel> ids = new List<InventoryModel>();

        List<int> masterIds = new List<int>();
        masterIds.Add(evolutionMaster.Material1);
        masterIds.Add(evolutionMaster.Material2);
        masterIds.Add(evolutionMaster.Material3);
        masterIds.Add(evolutionMaster.Material4);
        masterIds.Add(evolutionMaster.Material5); 

        for( int i = 0; i < masterIds.Count; i++) {
            if( masterIds[i] == 0 ) {
                continue;
            }
            
            int modelId = masterIds[i];
            List<InventoryModel> im = AbstractManager<PlayerManager>.GetInstance().GetUsableMaterialMonsterList( modelId );

            // After sorting, the first copy that is not the ace, not already chosen and not the
            // base is taken. A slot with no such copy adds nothing, so the list can be shorter
            // than the filled slots. Example: two slots with the same ID and copies A and B yield
            // A, then B.
            im.Sort( new InventoryModelComparer(InventoryModelComparer.eSortType.Evolution) );

            foreach(InventoryModel model in im) {
                // don't use eqiup monsters.
                if( AbstractManager<PlayerManager>.GetInstance().PlayerModel.AceMonsterPrimaryID == model.PrimaryID ) {
                    continue;
                }

                // different monster, not selected monster
                if( !ids.Contains( model ) && (baseMaterialId != model.PrimaryID) ) {

                    ids.Add( model );
                    break;
                }
            }
        }

        return ids;
    }

    /// <summary>
    /// Sends the base, the evolution master's ID and the chosen materials' primary IDs; the
    /// response goes to OnReceivedPostResult.
    /// </summary>
    void PostEvolution() {
        MonsterEvolutionPost post = new MonsterEvolutionPost();
        post.SetBaseMonsterPrimaryId( baseMonster.PrimaryID );
        post.SetMonsterEvolutionMastersId( AbstractManager<PlayerManager>.GetInstance().GetEvolutionMastersId(evolutionMaster) );
        post.SetMaterialId( materialMonsters.Select(a => a.PrimaryID).ToList() );
        post.OnReceivedResponseEvent = this.OnReceivedPostResult;
        WWWPost(post, post);
    }

    /// <summary>
    /// The base's state is read again here rather than reused from the press.
    /// </summary>
    protected override void Retry() {
        PlayerManager.eEvolutionBaseState errorState = AbstractManager<PlayerManager>.GetInstance().GetEvolutionBaseState(baseMonster);
        switch(errorState) {
        case PlayerManager.eEvolutionBaseState.CanEvolution:
            // warning of upper category
            bool hasNonSpecialMaterial = false;
            // If any material's category is not special, a confirm dialog gates the post and its
            // negative button runs Cancel; otherwise the post goes out directly.
            foreach(InventoryModel im in materialMonsters) {
                MonsterModelMaster m = PlayerManager.GetMonsterMaster(im.MonsterID);
                if( !MonsterCategory.IsSpecialCategory(m.Category) ) {
                    hasNonSpecialMaterial = true;
                    break;
                }
            }

            if( hasNonSpecialMaterial ) {
                DialogBuilder builder = new DialogBuilder();
                builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), PostEvolution);
                builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), Cancel);
                builder.SetMessage(LocalizedTextManager.GetLocalizedText("EVOLUTION_WARNING"));
                AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
            }
            else {
                PostEvolution();
            }

            break;
        case PlayerManager.eEvolutionBaseState.ShortOfBaseLevel:
            StartCoroutine(ShowErrorDialog(AbstractManager<LocalizedTextManager>.GetInstance().GetText("EVOLUTION_ERROR_LEVEL")));
            colliderCover.SetActive(false);
            break;
        case PlayerManager.eEvolutionBaseState.ShortOfGold:
            StartCoroutine(ShowErrorDialog(AbstractManager<LocalizedTextManager>.GetInstance().GetText("EVOLUTION_ERROR_GOLD")));
            colliderCover.SetActive(false);
            break;
        case PlayerManager.eEvolutionBaseState.ShortOfMaterial:
            StartCoroutine(ShowErrorDialog(AbstractManager<LocalizedTextManager>.GetInstance().GetText("EVOLUTION_ERROR_MATERIAL")));
            colliderCover.SetActive(false);
            break;
        }
    }

    /// <summary>
    /// Shows the dialog one frame after the coroutine starts; its OK button has no action.
    /// </summary>
    IEnumerator ShowErrorDialog(string message) {
        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(message);
        builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("OK_TEXT"), null);

        yield return null;

        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
    }

    protected override void Cancel() {
        colliderCover.SetActive(false);
    }


    protected override void Success(WWWReceivedBaseModel received) {
        MonsterEvolutionReceived resData = received as MonsterEvolutionReceived;

        AbstractManager<PlayerManager>.GetInstance().PlayerModel.Gold = resData.Gold;
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateInventoryMonsterList( resData.MonsterList, true );

        AbstractManager<AdManager>.GetInstance().Ltv(19);

		//save because "network error on native interval" don't actualize
		AbstractManager<PlayerManager>.GetInstance().Save();

		StartCoroutine( DirectionViewTask() );
    }

	/// <summary>
	/// Loads the base, each material in order, and then the result asset, each load waiting for the
	/// one before it.
	/// </summary>
	IEnumerator DirectionViewTask() {
		yield return StartCoroutine(MonsterAssetFactory.LoadMonsterAssetTask(
			baseMonster.MonsterID,
			(obj) => { baseInstance = obj; }
		));

		materialInstances = new GameObject[materialMonsters.Count];

		for(int i = 0; i < materialMonsters.Count; i++) {
			yield return StartCoroutine(MonsterAssetFactory.LoadMonsterAssetTask(
				materialMonsters[i].MonsterID,
				(obj) => { materialInstances[i] = obj; }
			));
		}

		yield return StartCoroutine(MonsterAssetFactory.LoadMonsterAssetTask(
			evolutionMaster.EvolutionMonsterId,
			(obj) => { evolutionInstance = obj; }
		));

		// Takes the model from the updated inventory entry with the base's primary ID; it stays
		// null if no entry matches.
		MonsterModel evolutionMonster = null;
		foreach( InventoryModel im in AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories.Values ) {
			if( im.PrimaryID == baseMonster.PrimaryID ) {
				evolutionMonster = im.Instance;
				break;
			}
		}

		evolutionDirectionViewController.SetMonstersData ( 
			baseInstance,
			evolutionInstance,
			evolutionMonster,
			materialInstances
		);
		navigationController.Push( evolutionDirectionViewController );
	}

    void OnPressedCheckDialogNegativeButton() {
        evolutionCheckViewController.Hide(OnFinishedHideCheckView);

    }

    /// <summary>
    /// Clears the cover and shows this view and the box with the same callback; ShowUpdate finishes
    /// at once.
    /// </summary>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
        colliderCover.SetActive(false);
        base.Show(finishedEvent, hashTag);
        monsterBoxViewController.Show(finishedEvent, hashTag);
    }

    protected override void ShowUpdate(float deltaTime) {
        ShowFinish();
    }


    /// <summary>
    /// Hides the check view, whose callback clears isShowingCheckView, then waits for that before
    /// hiding the box and this view.
    /// </summary>
    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
        evolutionCheckViewController.Hide(OnFinishedHideCheckView);
        StartCoroutine( WaitHideDialogView(finishedEvent) );
    }

    IEnumerator WaitHideDialogView(FinishedHideDelegate finishedEvent) {
        while( isShowingCheckView ) {
            yield return null;
        }
        monsterBoxViewController.Hide(() => HideFinish(), 0);
        base.Hide(finishedEvent, 0);
    }

    void OnFinishedHideCheckView() {
        isShowingCheckView = false;
    }
}
