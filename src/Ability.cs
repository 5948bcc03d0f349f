/// <summary>
/// Holds an ability as a list of components built from master data and runs the components whose
/// timing matches a battle event. The constructor gets one component per parameter entry from the
/// skill factory and initializes it with that entry. Exec then filters by eExecTiming and each
/// component's success check, and PreCheck runs the start-of-battle and join-once components ahead
/// of time.
/// </summary>
public class Ability : MonsterSkillBase
{
	protected MonsterAbilityComponent[] components;

	public Ability(AbilityModelMaster master)
	{
		if (master == null)
		{
			return;
		}
		this.name = master.Name;
		// Slots match master.Params by index; a null entry or an ID the factory has no component
		// for leaves a null slot that Exec and PreCheck skip.
		this.components = new MonsterAbilityComponent[master.Params.Length];
		for (int i = 0; i < this.components.Length; i++)
		{
			if (master.Params[i] != null)
			{
				AbilityParameterMaster abilityParameterMaster = master.Params[i];
				this.components[i] = AbstractFactory<SkillFactory>.GetInstance().GetAbilityComponent(abilityParameterMaster.ID);
				if (this.components[i] != null)
				{
					this.components[i].Initialize(abilityParameterMaster);
				}
			}
		}
	}

	public void Exec(Ability.eExecTiming timing, MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		MonsterAbilityComponent[] array = this.components;
		for (int i = 0; i < array.Length; i++)
		{
			MonsterAbilityComponent monsterAbilityComponent = array[i];
			if (monsterAbilityComponent != null)
			{
				if (monsterAbilityComponent.ExecTiming == timing)
				{
					// Example: with timing Attack, an Attack component runs only if IsSuccess
					// returns true; components with other timings are passed over.
					if (monsterAbilityComponent.IsSuccess(actor, playerTeam, enemyTeam))
					{
						monsterAbilityComponent.ExecSkill(this, actor, playerTeam, enemyTeam);
					}
				}
			}
		}
	}

	public override void Exec(MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
	}

	public void PreCheck(MonsterController actor, MonsterTeamController insideTeam)
	{
		MonsterAbilityComponent[] array = this.components;
		for (int i = 0; i < array.Length; i++)
		{
			MonsterAbilityComponent monsterAbilityComponent = array[i];
			if (monsterAbilityComponent != null)
			{
				if (monsterAbilityComponent.ExecTiming == Ability.eExecTiming.StartBattle || monsterAbilityComponent.ExecTiming == Ability.eExecTiming.JoinTeamOnce)
				{
					monsterAbilityComponent.PreCheckAbility(this, actor, insideTeam);
				}
			}
		}
	}

	public enum eExecTiming
	{
		Attack,
		Damaged,
		StartBattle,
		AttackAfter,
		DamagedAfter,
		StartTurn,
		Dead,
		Revive,
		BallInChucker,
		UsedSkill,
		BallCollidedGraveStone,
		BallCollidedBox,
		JoinTeamOnce,
		JoinTeam,
		DefectTeam
	}
}
