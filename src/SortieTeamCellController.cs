/*
 * Shows one team from the player's team list as a scroll cell: a 1-based team label and one
 * monster icon per primary monster, plus a limit mark that callers toggle.
 */
using UnityEngine;
using System.Collections.Generic;


public class SortieTeamCellController : UIScrollCellController
{

  
    [SerializeField]
    private UISubViewPrefab[] subMonsters=null;

    [SerializeField]
    private tk2dTextMesh teamName=null;

    [SerializeField]
    private GameObject limitMark=null;

    List<MonsterIconAndOptionsController> monsters = new List<MonsterIconAndOptionsController>();

	
    public bool IsLimit
    {
        get;
        private set;
    }

    protected override void Awake()
    {
        // Icon controllers are collected in inspector order; SetMonsters indexes this list by
        // slot, so subMonsters needs at least as many entries as a team has primary IDs.
        foreach (UISubViewPrefab monster in subMonsters)
        {
            monsters.Add(
                monster.Instance.GetComponent<MonsterIconAndOptionsController>()
                );
        }
        IsLimit = false;
    }

    public void SetMonsters(int _teamIndex)
    {
        TeamInventoryModel team = AbstractManager<PlayerManager>.GetInstance().PlayerModel.TeamList[_teamIndex];
        // The label uses index plus 1: index 0 shows "チーム1".
        teamName.text = string.Format("チーム{0}", _teamIndex + 1);
        for(int i=0;i<team.PrimaryIds.Length;i++)
        {
            InventoryModel monster = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(team.PrimaryIds[i]);
            monsters[i].SetMonsterData(monster.Instance);
            // Each filled slot has its unfocused look switched off.
            monsters[i].SetUnfocusedEnabled(false);
        }
    }

    public void SetLimitEnable(bool enable)
    {
        limitMark.SetActive(enable);
    }
}
