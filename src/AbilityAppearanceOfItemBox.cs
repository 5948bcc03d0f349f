/// <summary>
/// Creates Args1 item boxes at the opposing target's base position through the player team when the
/// ability runs; its pre-check does nothing.
/// </summary>
public class AbilityAppearanceOfItemBox : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4029;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		MonsterController outsideTargetController = MonsterSkillComponent.GetOutsideTargetController(actor, insideTeam, outsideTeam);
		for (int i = 0; i < this.Args1; i++)
		{
			// Args2 values of 4 and above map to item type 5, e.g. Args2 = 2 stays 2, Args2 = 4
			// becomes 5.
			DropItemModel.eDropItemType itemType = (DropItemModel.eDropItemType)((this.Args2 >= 4) ? 5 : this.Args2);
			playerTeamController.CreateItemBox(outsideTargetController.MonsterBasePosition, itemType);
		}
	}
}
