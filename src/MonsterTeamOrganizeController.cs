/*
 * Edits one four-member team. The player first presses either a team slot or a monster in the box
 * view; a second press then swaps two slots or places the box monster into a slot. Selection state
 * lives in two Optionals, and the team-slot selection is checked before the box selection, so each
 * press takes one path. After each change, box cells are dimmed or marked as joined to match the
 * slot contents. SetTeamIndex must run before the view is shown; on Hide, any change posts the
 * deck through Retry, and Success writes the slot IDs back to the saved team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonsterTeamOrganizeController : UIConnectionViewController
{
    [SerializeField]
    private UISubViewPrefab monsterBoxView;

    [SerializeField]
    private MonsterTeamSlotController[] teamMembers;

    [SerializeField]
    private tk2dTextMesh teamName;

    [SerializeField]
    private HelpButtonController helpButton;

    /// <summary>
    /// Used both as an index into the player's TeamList and as the value compared with each team's
    /// ID in IsJoinedAnyTeam.
    /// </summary>
    private int teamNumber;

    /// <summary>
    /// Slot index waiting for a second press; it is set by a first slot press or by SetSelectIndex,
    /// and cleared once a swap or placement completes.
    /// </summary>
    private Optional<int> teamSelectedIndex = new Optional<int>();

    /// <summary>
    /// Despite the name, this holds a monster's PrimaryID, which is the key of the box cell
    /// dictionary, not a list position.
    /// </summary>
    private Optional<int> boxSelectedInventoryIndex = new Optional<int>();

    private MonsterBoxViewController monsterBoxViewController;

    /// <summary>
    /// Set by any swap or placement and reset on every Show; Hide reads it to choose between
    /// posting the deck and closing directly.
    /// </summary>
    private bool isChangedTeamInfo;

    private UITabViewController parentTabViewController;

    protected override void Awake()
    {
        this.monsterBoxViewController = this.monsterBoxView.Instance.GetComponent<MonsterBoxViewController>();
        // Box callbacks are wired before base.Awake so that press and sort events from the box
        // view reach this controller.
        this.monsterBoxViewController.ButtonUpEvent = new Action<int, MonsterCellController>(this.OnPressedMonster);
        this.monsterBoxViewController.SortFinishedEvent = new Action(this.OnFinishedSortMonsterBox);
        base.Awake();
    }

    protected override void Start()
    {
        // Kept so that ShowMonsterInfo can open the info view against this parent tab.
        this.parentTabViewController = this.gameObject.GetComponentInParent<UITabViewController>();
        MonsterTeamSlotController[] array = this.teamMembers;
        for (int i = 0; i < array.Length; i++)
        {
            MonsterTeamSlotController monsterTeamSlotController = array[i];
            monsterTeamSlotController.OnPressedButton = new Action<int>(this.OnPressedTeamButton);
            monsterTeamSlotController.OnLongPressdButton = new Action<MonsterModel>(this.ShowMonsterInfo);
        }
        base.Start();
    }

    private void ShowMonsterInfo(MonsterModel monster)
    {
        TitleManager instance = AbstractManager<TitleManager>.GetInstance();
        if (instance != null && instance.MainTabController != null)
        {
            instance.MainTabController.ShowMonsterInfo(this.parentTabViewController, monster.InventoryID, monster.Level, false);
        }
    }

    private void OnFinishedSortMonsterBox()
    {
        this.UnfocusMonsterIcon();
    }

    private void UnfocusMonsterIcon()
    {
        // Monsters currently sitting in a slot get the enabled unfocused state, and all others get
        // the disabled one; runs after each sort and each change.
        foreach (MonsterCellController current in this.monsterBoxViewController.CellDictByInventoryIDs.Values)
        {
            if (this.IsJoinedTeam(current.CellMonster.PrimaryID))
            {
                current.UnfocusedEnabled();
            }
            else
            {
                current.UnfocusedDisabled();
            }
        }
    }

    private void ClearTeamMonsterIcon()
    {
        MonsterTeamSlotController[] array = this.teamMembers;
        for (int i = 0; i < array.Length; i++)
        {
            MonsterTeamSlotController monsterTeamSlotController = array[i];
            monsterTeamSlotController.Off();
        }
    }

    /// <summary>
    /// Three cases, chosen by the current selection: a slot is already selected (swap), a box
    /// monster is selected (place it here), or nothing is selected (select this slot).
    /// </summary>
    private void OnPressedTeamButton(int teamIndex)
    {
        if (this.teamSelectedIndex.IsValid)
        {
            // The two slots trade contents; pressing the same slot twice writes its own monster
            // back, which still counts as a change.
            InventoryModel monster = this.teamMembers[this.teamSelectedIndex.Value].Monster;
            InventoryModel monster2 = this.teamMembers[teamIndex].Monster;
            this.teamMembers[this.teamSelectedIndex.Value].SetMonster(monster2, this.teamSelectedIndex.Value);
            this.teamMembers[teamIndex].SetMonster(monster, teamIndex);
            this.teamMembers[this.teamSelectedIndex.Value].Off();
            this.teamSelectedIndex.Invalide();
            this.isChangedTeamInfo = true;
            this.UnfocusMonsterIcon();
            if (teamIndex == this.teamSelectedIndex.Value)
            {
                AbstractManager<SoundManager>.GetInstance().PlayCancel();
            }
            else
            {
                AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1218, false);
            }
        }
        else if (this.boxSelectedInventoryIndex.IsValid)
        {
            // A box monster that already sits in a slot cannot be placed twice; the press is
            // ignored and both selections stay as they are.
            if (this.IsJoinedTeam(this.boxSelectedInventoryIndex.Value))
            {
                return;
            }
            InventoryModel inventoryMonster = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(this.boxSelectedInventoryIndex.Value);
            if (inventoryMonster == null)
            {
                return;
            }
            this.isChangedTeamInfo = true;
            // Remembers the outgoing occupant (-1 if the slot was empty) so its box cell can drop
            // the joined mark when no team holds it any more.
            int primaryID = this.teamMembers[teamIndex].PrimaryID;
            this.teamMembers[teamIndex].SetMonster(inventoryMonster, teamIndex);
            this.teamMembers[teamIndex].Off();
            this.teamSelectedIndex.Invalide();
            this.boxSelectedInventoryIndex.Invalide();
            this.monsterBoxViewController.CellDictByInventoryIDs[inventoryMonster.PrimaryID].Off();
            this.monsterBoxViewController.CellDictByInventoryIDs[inventoryMonster.PrimaryID].EnableJoinedTeam();
            if (!this.IsJoinedAnyTeam(primaryID))
            {
                this.monsterBoxViewController.CellDictByInventoryIDs[primaryID].DisableJoinedTeam();
            }
            AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1218, false);
            this.UnfocusMonsterIcon();
        }
        else
        {
            // Nothing is selected yet, so this press selects the slot and highlights it.
            AbstractManager<SoundManager>.GetInstance().PlayDecide();
            this.teamSelectedIndex.Value = teamIndex;
            this.teamSelectedIndex.Valid();
            this.teamMembers[teamIndex].On();
        }
    }

    public void SetTeamIndex(int index)
    {
        this.teamNumber = index;
        this.teamName.text = "チーム" + (index + 1);
        List<TeamInventoryModel> teamList = AbstractManager<PlayerManager>.GetInstance().PlayerModel.TeamList;
        // Four fixed slots; each stored PrimaryId is resolved through the inventory, and null is
        // passed when no monster is found.
        for (int i = 0; i < 4; i++)
        {
            int primaryId = teamList[this.teamNumber].PrimaryIds[i];
            InventoryModel inventoryMonster = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(primaryId);
            if (inventoryMonster != null)
            {
                this.teamMembers[i].SetMonster(inventoryMonster, i);
            }
            else
            {
                this.teamMembers[i].SetMonster(null, i);
            }
            this.teamMembers[i].Off();
        }
    }

    /// <summary>
    /// A negative index clears the slot selection; MonsterTeamViewController passes monsterIndex -
    /// 1, so 0 selects nothing and 1 selects slot 0.
    /// </summary>
    public void SetSelectIndex(int index)
    {
        if (index < 0)
        {
            this.teamSelectedIndex.Invalide();
        }
        else
        {
            this.teamSelectedIndex.Value = index;
            this.teamSelectedIndex.Valid();
            this.teamMembers[index].On();
        }
    }

    /// <summary>
    /// Checks only the live slots on this screen, which can differ from the saved team until
    /// Success writes them back.
    /// </summary>
    private bool IsJoinedTeam(int joinedMonsterPrimaryId)
    {
        MonsterTeamSlotController[] array = this.teamMembers;
        for (int i = 0; i < array.Length; i++)
        {
            MonsterTeamSlotController monsterTeamSlotController = array[i];
            if (monsterTeamSlotController.PrimaryID == joinedMonsterPrimaryId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the current slots hold the ID, or when any other saved team lists it. Null entries
    /// are skipped, and so is the saved copy of this team (the one whose ID equals teamNumber),
    /// because the slots are its live state.
    /// </summary>
    private bool IsJoinedAnyTeam(int joinedMonsterPrimaryId)
    {
        bool inOtherTeam = false;
        PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
        foreach (TeamInventoryModel current in playerModel.TeamList)
        {
            if (current == null)
            {
                continue;
            }
            if (current.ID == this.teamNumber)
            {
                continue;
            }
            if (current.PrimaryIds.Contains(joinedMonsterPrimaryId))
            {
                inOtherTeam = true;
                break;
            }
        }
        return inOtherTeam | this.IsJoinedTeam(joinedMonsterPrimaryId);
    }

    /// <summary>
    /// Mirrors OnPressedTeamButton from the box side: place into the selected slot, move or clear
    /// the box selection, or start a box selection.
    /// </summary>
    private void OnPressedMonster(int tagID, MonsterCellController monster)
    {
        if (this.teamSelectedIndex.IsValid)
        {
            // A monster already sitting in a slot cannot fill the selected slot; the press is
            // ignored.
            if (this.IsJoinedTeam(monster.CellMonster.PrimaryID))
            {
                return;
            }
            int primaryID = this.teamMembers[this.teamSelectedIndex.Value].PrimaryID;
            this.isChangedTeamInfo = true;
            this.teamMembers[this.teamSelectedIndex.Value].SetMonster(monster.CellMonster, this.teamSelectedIndex.Value);
            this.teamMembers[this.teamSelectedIndex.Value].Off();
            this.teamSelectedIndex.Invalide();
            this.boxSelectedInventoryIndex.Invalide();
            this.monsterBoxViewController.CellDictByInventoryIDs[monster.CellMonster.PrimaryID].EnableJoinedTeam();
            if (!this.IsJoinedAnyTeam(primaryID))
            {
                this.monsterBoxViewController.CellDictByInventoryIDs[primaryID].DisableJoinedTeam();
            }
            AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1218, false);
            this.UnfocusMonsterIcon();
        }
        else if (this.boxSelectedInventoryIndex.IsValid)
        {
            // Pressing the selected box monster again deselects it; pressing a different one moves
            // the highlight and the stored ID to that monster.
            if (this.boxSelectedInventoryIndex.Value == monster.CellMonster.PrimaryID)
            {
                this.boxSelectedInventoryIndex.Invalide();
                this.monsterBoxViewController.CellDictByInventoryIDs[monster.CellMonster.PrimaryID].Off();
                AbstractManager<SoundManager>.GetInstance().PlayCancel();
            }
            else
            {
                this.monsterBoxViewController.CellDictByInventoryIDs[this.boxSelectedInventoryIndex.Value].Off();
                this.monsterBoxViewController.CellDictByInventoryIDs[monster.CellMonster.PrimaryID].On();
                this.boxSelectedInventoryIndex.Value = monster.CellMonster.PrimaryID;
                this.boxSelectedInventoryIndex.Valid();
                AbstractManager<SoundManager>.GetInstance().PlayDecide();
            }
        }
        else
        {
            // Monsters already in a slot cannot start a box selection.
            if (this.IsJoinedTeam(monster.CellMonster.PrimaryID))
            {
                return;
            }
            AbstractManager<SoundManager>.GetInstance().PlayDecide();
            this.boxSelectedInventoryIndex.Value = monster.CellMonster.PrimaryID;
            this.boxSelectedInventoryIndex.Valid();
            this.monsterBoxViewController.CellDictByInventoryIDs[monster.CellMonster.PrimaryID].On();
        }
    }

    public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        // Cleared on each Show so that only edits made during this visit cause a deck post.
        this.isChangedTeamInfo = false;
        base.Show(finishedEvent, hashTag);
        this.monsterBoxViewController.Show(finishedEvent, hashTag);
    }

    protected override void ShowUpdate(float deltaTime)
    {
        this.ShowFinish();
        // One-time help prompt: the flag is set and saved before the dialog opens so it does not
        // repeat, and OK triggers the help button.
        if (!AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsShowTeamOrganizeView)
        {
            AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsShowTeamOrganizeView = true;
            AbstractManager<PlayerManager>.GetInstance().Save();
            DialogBuilder dialogBuilder = new DialogBuilder();
            dialogBuilder.SetMessage(LocalizedTextManager.GetLocalizedText("APPEND_HELPER_SYSTEM"));
            dialogBuilder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate
            {
                this.helpButton.ButtonUp(null);
            });
            AbstractManager<DialogManager>.GetInstance().ShowDialog(dialogBuilder, false);
        }
    }

    public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
        // An unchanged team closes at once; a changed team posts first, and closing waits for
        // Success to call HideThisPage.
        if (this.isChangedTeamInfo)
        {
            this.Retry();
        }
        else
        {
            this.HideThisPage();
        }
    }

    /// <summary>
    /// Clears both selections and the slot highlights, then hides the box view and finishes this
    /// view's hide from the box view's callback.
    /// </summary>
    private void HideThisPage()
    {
        this.boxSelectedInventoryIndex.Invalide();
        this.teamSelectedIndex.Invalide();
        this.ClearTeamMonsterIcon();
        this.monsterBoxViewController.Hide(delegate
        {
            this.HideFinish();
        }, 0);
    }

    protected override void Success(WWWReceivedBaseModel received)
    {
        // Copies the four live slot IDs, -1 for an empty slot, into the saved team and saves
        // before closing.
        TeamInventoryModel teamInventoryModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel.TeamList[this.teamNumber];
        for (int i = 0; i < 4; i++)
        {
            teamInventoryModel.PrimaryIds[i] = this.teamMembers[i].PrimaryID;
        }
        AbstractManager<PlayerManager>.GetInstance().Save();
        this.HideThisPage();
    }

    protected override void Retry()
    {
        // Sends teamNumber and the four slot IDs in slot order; the response goes to
        // OnReceivedPostResult.
        MonsterSetDeckPost monsterSetDeckPost = new MonsterSetDeckPost();
        monsterSetDeckPost.SetTeamMonsterPrimaryIds(this.teamNumber, this.teamMembers[0].PrimaryID, this.teamMembers[1].PrimaryID, this.teamMembers[2].PrimaryID, this.teamMembers[3].PrimaryID);
        monsterSetDeckPost.OnReceivedResponseEvent = this.OnReceivedPostResult;
        this.WWWPost(monsterSetDeckPost, monsterSetDeckPost);
    }

    protected override void Cancel()
    {
    }

    protected override void HideUpdate(float deltaTime)
    {
    }
}
