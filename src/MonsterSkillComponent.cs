/*
 * Base class for monster skill effects. It holds three integer arguments, a target and range code
 * read from a skill parameter record, and an optional end-condition component taken from the skill
 * factory. Subclasses supply ID and ExecSkill, and use the protected static helpers to turn an
 * eSkillRange into a list of MonsterControllers drawn from the acting side (inside team) or the
 * opposing side (outside team). GetSkillMultiTargetControllers first rewrites a range into an
 * outside-side range sized by a count, then goes through GetSkillTargetControllers. Every target
 * resolution overwrites one static SameTargetList that the Same range reads back, so the order of
 * calls matters, and ResetSameTargetList makes the next Same resolve fresh targets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public abstract class MonsterSkillComponent : ICloneable
{
	/// <summary>
	/// Names how a skill component is attached. Nothing in this class reads MethodType; only the
	/// public field exists here.
	/// </summary>
	public enum eAttachMethodType
    {
        None,
        Ability,
        Skill,
        EnemySkill,
    }

	/// <summary>
	/// Initialize casts a raw integer from the parameter record straight into this enum, so stored
	/// data depends on member order. The TeamIndex cases in GetSkillTargetControllers also subtract
	/// the first member of each run of four, so those four members must stay contiguous and in
	/// order. Inserting or reordering members changes what existing data selects.
	/// </summary>
	public enum eSkillRange
	{
		Self,
		Select,
		All,
		Random,
		SelfAndAllOutside,
		SelectAndAllInside,
		Same,
		OtherThanSelf,
		InsideAll,
		OutsideAll,
		OutsideAnimal,
		OutsideFish,
		OutsideWizard,
		OutsideDragon,
		OutsideEat,
		InsideAnimal,
		InsideFish,
		InsideWizard,
		InsideDragon,
		InsideEat,
		Right,
		Left,
		Sides,
		SelfAndRight,
		SelfAndLeft,
		SelfAndSides,
		InsideOne,
		InsideTwo,
		InsideThree,
		InsideRandomOne,
		InsideRandomTwo,
		InsideRandomThree,
		OutsideOne,
		OutsideTwo,
		OutsideThree,
		OutsideRandomOne,
		OutsideRandomTwo,
		OutsideRandomThree,
        InsideTeamIndexOne,
        InsideTeamIndexTwo,
        InsideTeamIndexThree,
        InsideTeamIndexFour,
        OutsideTeamIndexOne,
        OutsideTeamIndexTwo,
        OutsideTeamIndexThree,
        OutsideTeamIndexFour,
        InsideTeamLeftEndOne,
        InsideTeamLeftEndTwo,
        InsideTeamLeftEndThree,
        InsideTeamRightEndOne,
        InsideTeamRightEndTwo,
        InsideTeamRightEndThree,
        OutsideTeamLeftEndOne,
        OutsideTeamLeftEndTwo,
        OutsideTeamLeftEndThree,
        OutsideTeamRightEndOne,
        OutsideTeamRightEndTwo,
        OutsideTeamRightEndThree,
        InsideSun,
        InsideMoon,
        InsideStar,
        InsideFlower,
        OutsideSun,
        OutsideMoon,
        OutsideStar,
        OutsideFlower,
	}

	/// <summary>
	/// Filled from the same integer code as eSkillRange in Initialize, so a record's number is read
	/// through both enums. Member order is therefore part of the data format here too.
	/// </summary>
	public enum eSkillTarget
	{
		Self,
		All,
		Right,
		Left,
		Sides,
		Food,
		Fish,
		Beast,
		Wizard,
		Dragon,
		SelfAndRight,
		SelfAndLeft,
		SelfAndSides,
		OtherThanSelf,
        Active,
        TeamIndexOne,
        TeamIndexTwo,
        TeamIndexThree,
        TeamIndexFour,
        LeftEnd,
        RightEnd,
        Sun,
        Moon,
        Star,
        Flower,
	}

	/// <summary>
	/// Picks the team for ranges that depend on side. Inside is the actor's own team and outside is
	/// the opposing team, as passed to GetSkillTargetControllers. GetSkillMultiTargetControllers
	/// always passes Outside.
	/// </summary>
	public enum eSkillTargetSide
	{
		Inside,
		Outside,
	}

	/// <summary>
	/// Generic integer arguments with a private setter. Only Initialize and Copy set them, and
	/// their meaning is left to each subclass.
	/// </summary>
	public int Args1 { get; private set; }
	public int Args2 { get; private set; }
	public int Args3 { get; private set; }
    /// <summary>
    /// Public and writable from anywhere. Neither Initialize nor Copy sets it, so it keeps whatever
    /// value a caller assigns.
    /// </summary>
    public eAttachMethodType MethodType;

    private eSkillRange range;
    public eSkillRange SkillRange
    {
        get
        {
            return this.range;
        }
    }

    private eSkillTarget target;
    public eSkillTarget SkillTarget
    {
        get
        {
            return this.target;
        }
    }

    /// <summary>
    /// An end condition taken from the skill factory. It may be null when the factory returns
    /// nothing for the requested type, which is why Initialize checks it before setting Arg.
    /// </summary>
    public RequireEndSkillComponent EndComponent { get; private set; }
    public RequireEndSkillComponent.RequireEndSkillParams EndParams { get; private set; }

    /// <summary>
    /// Takes the three arguments from another component and asks the factory for an end component
    /// with the same ID as the source's, so the two components do not share that object. The
    /// target, range and MethodType of this instance are left as they were. _copy.EndComponent is
    /// dereferenced directly, so the source must have a non-null end component.
    /// </summary>
    public void Copy(MonsterSkillComponent _copy)
    {
        this.Args1 = _copy.Args1;
        this.Args2 = _copy.Args2;
        this.Args3 = _copy.Args3;
        this.EndComponent = AbstractFactory<SkillFactory>.GetInstance().GetRequireEndSkillComponent(_copy.EndComponent.ID);
    }

	/// <summary>
	/// Loads state from a parameter record. Both target and range are cast from ability.Target, so
	/// one number is read through two enums. The end component is looked up by RequireEndType, and
	/// its Arg is set only when the factory returned one.
	/// </summary>
	public virtual void Initialize(SkillParameterModelMaster ability)
	{
        this.Args1 = ability.Args1;
        this.Args2 = ability.Args2;
        this.Args3 = ability.Args3;
        this.target = (eSkillTarget)ability.Target;
        this.range = (eSkillRange)ability.Target;
        this.EndComponent = AbstractFactory<SkillFactory>.GetInstance().GetRequireEndSkillComponent(ability.RequireEndType);
        if(this.EndComponent != null)
        {
            this.EndComponent.Arg = ability.RequireEndArgument;
        }
	}

    /// <summary>
    /// Returns the neighbour one slot to the actor's left in targetTeam, wrapping from the first
    /// slot to the last. With four controllers and the actor at index 0, the index becomes -1 and
    /// is replaced by 3. It does not check whether that neighbour is alive.
    /// </summary>
    protected static MonsterController GetLeftController(MonsterController actor, MonsterTeamController targetTeam)
    {
        int currentTeamIndex = actor.GetTeamIndex();
        int targetIndex      = --currentTeamIndex;
        if (0 > targetIndex)
        {
            targetIndex = (targetTeam.GetControllers().Length - 1);
        }
        return targetTeam.GetController(targetIndex);
    }

    /// <summary>
    /// Returns the neighbour one slot to the right, wrapping with modulo over the controller count.
    /// With four controllers and the actor at index 3, (3 + 1) % 4 gives 0. As with the left
    /// lookup, the neighbour is not checked for being alive.
    /// </summary>
    protected static MonsterController GetRightController(MonsterController actor, MonsterTeamController targetTeam)
    {
        int currentTeamIndex = actor.GetTeamIndex();
        int targetIndex      = ++currentTeamIndex % targetTeam.GetControllers().Length;
        return targetTeam.GetController(targetIndex);
    }

    /// <summary>
    /// The opposing team's Selecter chooses which index on the actor's own team is the target. The
    /// two team roles are crossed on purpose here, and GetOutsideTargetController mirrors it.
    /// </summary>
    protected static MonsterController GetInsideTargetController(MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        int index = outsideTeam.Selecter.GetTargetIndex(actor);
        return insideTeam.GetController(index);
    }

    /// <summary>
    /// The actor's own team's Selecter gives the index, which is then looked up in the opposing
    /// team. Select, SelectAndAllInside and Same use this for their outside side.
    /// </summary>
    protected static MonsterController GetOutsideTargetController(MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        int index = insideTeam.Selecter.GetTargetIndex(actor);
        return outsideTeam.GetController(index);
    }

    /// <summary>
    /// Forwards the effect request to the actor as an EnemyController. The actor must really be
    /// one, because the result of the `as` cast is used without a null check.
    /// </summary>
    protected static void ShowEnemyAttackEffects(MonsterController actor, eAttackRange range, MonsterTeamController enemyTeam, MonsterTeamController playerTeam, int targetIndex)
    {
        var enemy = actor as EnemyController;
        enemy.ShowAttackEffect(range, enemyTeam, playerTeam, targetIndex);
    }
    /// <summary>
    /// Same pattern for the player side: the actor must be a MonsterCardController, whose
    /// ShowAttackEffect receives the single target.
    /// </summary>
    protected static void ShowPlayerAttackEffect(MonsterController actor, MonsterController target)
    {
        var card = actor as MonsterCardController;
        card.ShowAttackEffect(target);
    }

    /// <summary>
    /// Picks up to count distinct living members of insideTeam, with outsideTeam's Selecter
    /// choosing each one from the shrinking copy of the living list. Removing each pick prevents
    /// repeats, and the count is capped by how many are alive: asking for 3 with 2 alive yields 2
    /// picks.
    /// </summary>
    private static List<MonsterController> GetInsideTargetList(int count, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        List<MonsterController> alivedList = new List<MonsterController>(insideTeam.AlivedMonsterList);
        List<MonsterController> targetList = new List<MonsterController>();

        int minCount = Mathf.Min(count, alivedList.Count);
        for(int i = 0; i < minCount; ++i)
        {
            int targetIndex = outsideTeam.Selecter.GetTargetIndexFromList(alivedList);
            MonsterController target = insideTeam.GetController(targetIndex);
            targetList.Add(target);
            alivedList.Remove(target);
        }

        return targetList;
    }

    /// <summary>
    /// Mirror of GetInsideTargetList. insideTeam's Selecter picks from a copy of outsideTeam's
    /// living members, with the same cap and no repeats.
    /// </summary>
    private static List<MonsterController> GetOutsideTargetList(int count, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        List<MonsterController> alivedList = new List<MonsterController>(outsideTeam.AlivedMonsterList);
        List<MonsterController> targetList = new List<MonsterController>();

        int minCount = Mathf.Min(count, alivedList.Count);
        for(int i = 0; i < minCount; ++i)
        {
            int targetIndex = insideTeam.Selecter.GetTargetIndexFromList(alivedList);
            MonsterController target = outsideTeam.GetController(targetIndex);
            targetList.Add(target);
            alivedList.Remove(target);

        }

        return targetList;
    }

    /// <summary>
    /// Draws up to count distinct entries at random from a copy, so the caller's list is not
    /// modified. UnityEngine.Random.Range with int bounds excludes the maximum, so the index falls
    /// in 0 to Count-1. Asking for 2 from 5 alive removes the first pick before drawing again from
    /// the remaining 4.
    /// </summary>
    private static List<MonsterController> GetRandomTargetList(int count, List<MonsterController> alivedList)
    {
        List<MonsterController> alivedListTmp = new List<MonsterController>(alivedList);
        List<MonsterController> targetList = new List<MonsterController>();

        int minCount = Mathf.Min(count, alivedListTmp.Count);
        for(int i = 0; i < minCount; ++i)
        {
            int index = UnityEngine.Random.Range(0, alivedListTmp.Count);
            targetList.Add(alivedListTmp[index]);
            alivedListTmp.Remove(alivedListTmp[index]);
        }

        return targetList;
    }

    /// <summary>
    /// Repeatedly takes the living member with the smallest team index among those not yet picked.
    /// With living indices {1, 2, 3} and count 2, it returns the members at 1 and then 2. The
    /// result is in left-to-right order and is capped at the living count.
    /// </summary>
    protected static List<MonsterController> GetLeftEndTargetList(int count, MonsterTeamController targetTeam)
    {
        List<MonsterController> targetList = new List<MonsterController>();
        List<MonsterController> alivedList = new List<MonsterController>(targetTeam.AlivedMonsterList);
        int minCount = Mathf.Min(count, alivedList.Count);
        for(int i = 0; i < minCount; ++i)
        {
            int index = alivedList.Select(a => a.GetTeamIndex()).Min();
            MonsterController target = targetTeam.GetController(index);
            if(target != null)
            {
                targetList.Add(target);
                alivedList.Remove(target);
            }
        }

        return targetList;
    }

    /// <summary>
    /// Same as GetLeftEndTargetList but uses the largest remaining index. With {1, 2, 3} and count
    /// 2, it yields 3 and then 2.
    /// </summary>
    protected static List<MonsterController> GetRightEndTargetList(int count, MonsterTeamController targetTeam)
    {
        List<MonsterController> targetList = new List<MonsterController>();
        List<MonsterController> alivedList = new List<MonsterController>(targetTeam.AlivedMonsterList);
        int minCount = Mathf.Min(count, alivedList.Count);
        for(int i = 0; i < minCount; ++i)
        {
            int index = alivedList.Select(a => a.GetTeamIndex()).Max();
            MonsterController target = targetTeam.GetController(index);
            if(target != null)
            {
                targetList.Add(target);
                alivedList.Remove(target);
            }
        }

        return targetList;
    }

    /// <summary>
    /// Clears the shared list and sets it to null, so the next Same resolution computes new targets
    /// instead of reusing the last result. Because the stored list may be a team's own
    /// AlivedMonsterList reference, Clear acts on whatever list was stored.
    /// </summary>
    public static void ResetSameTargetList()
    {
        if(SameTargetList != null)
        {
            SameTargetList.Clear();
        }
        SameTargetList = null;
    }

    /// <summary>
    /// Central resolver that maps a range to controllers. Cases that assign a team's
    /// AlivedMonsterList return that list object itself, not a copy. A value that matches no case
    /// returns an empty list. Whatever is returned, including an empty list, becomes SameTargetList
    /// for the next Same lookup.
    /// </summary>
    protected static List<MonsterController> GetSkillTargetControllers(MonsterController actor, eSkillRange range, MonsterTeamController insideTeam, MonsterTeamController outsideTeam, eSkillTargetSide side)
    {
        List<MonsterController> retList = new List<MonsterController>();

        switch (range)
        {
        case eSkillRange.Self:
            retList.Add(actor);
            break;
        // The actor alone for the inside side, every living opponent for the outside side.
        case eSkillRange.SelfAndAllOutside:
            if (side == eSkillTargetSide.Inside)
            {
                retList.Add(actor);
            }
            else
            {
                retList = outsideTeam.AlivedMonsterList;
            }
            break;
        case eSkillRange.All:
            if (side == eSkillTargetSide.Inside)
            {
                retList = insideTeam.AlivedMonsterList;
            }
            else
            {
                retList = outsideTeam.AlivedMonsterList;
            }
            break;
        // The reverse pairing: all living allies inside, one selected opponent outside.
        case eSkillRange.SelectAndAllInside:
            if (side == eSkillTargetSide.Inside)
            {
                retList = insideTeam.AlivedMonsterList;
            }
            else
            {
                retList.Add(GetOutsideTargetController(actor, insideTeam, outsideTeam));
            }
            break;
        // On the inside side, a PlayerTeamController supplies its ActiveIndex member. Any other
        // team type falls back to the opposing Selecter's choice.
        case eSkillRange.Select:
            if (side == eSkillTargetSide.Inside)
            {
                var playerTeam = insideTeam as PlayerTeamController;
                if(playerTeam != null)
                {
                    retList.Add(playerTeam.GetController(playerTeam.ActiveIndex));
                }
                else
                {
                    retList.Add(GetInsideTargetController(actor, insideTeam, outsideTeam));
                }
            }
            else
            {
                retList.Add(GetOutsideTargetController(actor, insideTeam, outsideTeam));
            }
            break;
        // Reuses the previous resolution whenever SameTargetList is non-null. The static field
        // starts as an empty list rather than null, so before any reset a Same lookup returns that
        // empty list. Only after ResetSameTargetList does it resolve like Select.
        case eSkillRange.Same:
            if(SameTargetList == null)
            {
                if (side == eSkillTargetSide.Inside)
                {
                    var playerTeam = insideTeam as PlayerTeamController;
                    if(playerTeam != null)
                    {
                        retList.Add(playerTeam.GetController(playerTeam.ActiveIndex));
                    }
                    else
                    {
                        retList.Add(GetInsideTargetController(actor, insideTeam, outsideTeam));
                    }
                }
                else
                {
                    retList.Add(GetOutsideTargetController(actor, insideTeam, outsideTeam));
                }
            }
            else
            {
                retList = SameTargetList;
            }
            break;
        // Picks a single living member of the chosen side uniformly at random. If nobody is alive,
        // the count check leaves the result empty.
        case eSkillRange.Random:
            List<MonsterController> tmpList = new List<MonsterController>();
            if (side == eSkillTargetSide.Inside)
            {
                tmpList = insideTeam.AlivedMonsterList;
            }
            else
            {
                tmpList = outsideTeam.AlivedMonsterList;
            }

            if (tmpList.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, tmpList.Count);
                retList.Add(tmpList[index]);
            }
            break;

        // For the inside side, the actor is removed from the list returned by AlivedMonsterList.
        // That is the team's own list object, not a copy made here.
        case eSkillRange.OtherThanSelf:
            if (side == eSkillTargetSide.Inside)
            {
                retList = insideTeam.AlivedMonsterList;
                retList.Remove(actor);
            }
            else
            {
                retList = outsideTeam.AlivedMonsterList;
            }
            break;
        case eSkillRange.InsideAll:
            retList = insideTeam.AlivedMonsterList;
            break;

        case eSkillRange.OutsideAll:
            retList = outsideTeam.AlivedMonsterList;
            break;

        // The tribe cases filter the living list of one side by Status.Tribe.Tribe. ToList returns
        // a new list each time.
        case eSkillRange.OutsideAnimal:
            retList = outsideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Animal)).ToList();
            break;

        case eSkillRange.OutsideFish:
            retList = outsideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Fish)).ToList();
            break;

        case eSkillRange.OutsideWizard:
            retList = outsideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Wizard)).ToList();
        break;

        case eSkillRange.OutsideDragon:
            retList = outsideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Dragon)).ToList();
        break;
        
        case eSkillRange.OutsideEat:
            retList = outsideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Eat)).ToList();
        break;

        case eSkillRange.InsideAnimal:
            retList = insideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Animal)).ToList();
        break;

        case eSkillRange.InsideFish:
            retList = insideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Fish)).ToList();
        break;

        case eSkillRange.InsideWizard:
            retList = insideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Wizard)).ToList();
        break;

        case eSkillRange.InsideDragon:
            retList = insideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Dragon)).ToList();
        break;
        
        case eSkillRange.InsideEat:
            retList = insideTeam.AlivedMonsterList.Where(mc => (mc.Status.Tribe.Tribe == eMonsterTribe.Eat)).ToList();
        break;

        // The neighbour cases always use insideTeam, whatever the side, and may return members
        // that are not alive.
        case eSkillRange.Right:
            retList.Add(GetRightController(actor, insideTeam));
            break;

        case eSkillRange.Left:
            retList.Add(GetLeftController(actor, insideTeam));
            break;
            
        case eSkillRange.Sides:
            retList.Add(GetRightController(actor, insideTeam));
            retList.Add(GetLeftController(actor, insideTeam));
            break;

        case eSkillRange.SelfAndRight:
            retList.Add(actor);
            retList.Add(GetRightController(actor, insideTeam));
            break;

        case eSkillRange.SelfAndLeft:
            retList.Add(actor);

            retList.Add(GetLeftController(actor, insideTeam));
            break;
            
        case eSkillRange.SelfAndSides:
            retList.Add(actor);
            retList.Add(GetRightController(actor, insideTeam));
            retList.Add(GetLeftController(actor, insideTeam));
            break;
            
        // Counted picks made through the opposing Selecter, with no repeats and capped at the
        // number alive.
        case eSkillRange.InsideOne:
            retList = GetInsideTargetList(1, insideTeam, outsideTeam);
            break;
        case eSkillRange.InsideTwo:
            retList = GetInsideTargetList(2, insideTeam, outsideTeam);
            break;
        case eSkillRange.InsideThree:
            retList = GetInsideTargetList(3, insideTeam, outsideTeam);
            break;
            
        // Counted random picks without repeats from the living list of that side.
        case eSkillRange.InsideRandomOne:
            retList = GetRandomTargetList(1, insideTeam.AlivedMonsterList);
            break;
        case eSkillRange.InsideRandomTwo:
            retList = GetRandomTargetList(2, insideTeam.AlivedMonsterList);
            break;
        case eSkillRange.InsideRandomThree:
            retList = GetRandomTargetList(3, insideTeam.AlivedMonsterList);
            break;
            
        case eSkillRange.OutsideOne:
            retList = GetOutsideTargetList(1, insideTeam, outsideTeam);
            break;
        case eSkillRange.OutsideTwo:
            retList = GetOutsideTargetList(2, insideTeam, outsideTeam);
            break;
        case eSkillRange.OutsideThree:
            retList = GetOutsideTargetList(3, insideTeam, outsideTeam);
            break;
            
        case eSkillRange.OutsideRandomOne:
            retList = GetRandomTargetList(1, outsideTeam.AlivedMonsterList);
            break;
        case eSkillRange.OutsideRandomTwo:
            retList = GetRandomTargetList(2, outsideTeam.AlivedMonsterList);
            break;
        case eSkillRange.OutsideRandomThree:
            retList = GetRandomTargetList(3, outsideTeam.AlivedMonsterList);
            break;
            
        // The offset from the first member of the run gives the slot. InsideTeamIndexThree minus
        // InsideTeamIndexOne is 2, so slot 2 is read. A null or dead controller leaves the list
        // empty.
        case eSkillRange.InsideTeamIndexOne:
        case eSkillRange.InsideTeamIndexTwo:
        case eSkillRange.InsideTeamIndexThree:
        case eSkillRange.InsideTeamIndexFour:
            int teamIndex = ((int)range - (int)eSkillRange.InsideTeamIndexOne);
            MonsterController controller = insideTeam.GetController(teamIndex);
            if(controller != null && controller.IsAlive())
            {
                retList.Add(controller);
            }
            break;

        case eSkillRange.OutsideTeamIndexOne:
        case eSkillRange.OutsideTeamIndexTwo:
        case eSkillRange.OutsideTeamIndexThree:
        case eSkillRange.OutsideTeamIndexFour:
            int _teamIndex = ((int)range - (int)eSkillRange.OutsideTeamIndexOne);
            MonsterController _controller = outsideTeam.GetController(_teamIndex);
            if(_controller != null && _controller.IsAlive())
            {
                retList.Add(_controller);
            }
            break;
            
        // End picks run in order from the left or right end over living members, capped at the
        // count.
        case eSkillRange.InsideTeamLeftEndOne:
            retList = GetLeftEndTargetList(1, insideTeam);
            break;
        case eSkillRange.InsideTeamLeftEndTwo:
            retList = GetLeftEndTargetList(2, insideTeam);
            break;
        case eSkillRange.InsideTeamLeftEndThree:
            retList = GetLeftEndTargetList(3, insideTeam);
            break;

        case eSkillRange.InsideTeamRightEndOne:
            retList = GetRightEndTargetList(1, insideTeam);
            break;
        case eSkillRange.InsideTeamRightEndTwo:
            retList = GetRightEndTargetList(2, insideTeam);
            break;
        case eSkillRange.InsideTeamRightEndThree:
            retList = GetRightEndTargetList(3, insideTeam);
            break;
        case eSkillRange.OutsideTeamLeftEndOne:
            retList = GetLeftEndTargetList(1, outsideTeam);
            break;
        case eSkillRange.OutsideTeamLeftEndTwo:
            retList = GetLeftEndTargetList(2, outsideTeam);
            break;
        case eSkillRange.OutsideTeamLeftEndThree:
            retList = GetLeftEndTargetList(3, outsideTeam);
            break;

        case eSkillRange.OutsideTeamRightEndOne:
            retList = GetRightEndTargetList(1, outsideTeam);
            break;
        case eSkillRange.OutsideTeamRightEndTwo:
            retList = GetRightEndTargetList(2, outsideTeam);
            break;
        case eSkillRange.OutsideTeamRightEndThree:
            retList = GetRightEndTargetList(3, outsideTeam);
            break;
        // The attribute cases compare Status.Attribute, stored as an int, against the
        // eFieldAttributeType value cast to int.
        case eSkillRange.InsideSun:
            retList = insideTeam.AlivedMonsterList.Where(a => a.Status.Attribute == (int)eFieldAttributeType.Sun).ToList();
            break;
        case eSkillRange.InsideMoon:
            retList = insideTeam.AlivedMonsterList.Where(a => a.Status.Attribute == (int)eFieldAttributeType.Moon).ToList();
            break;
        case eSkillRange.InsideStar:
            retList = insideTeam.AlivedMonsterList.Where(a => a.Status.Attribute == (int)eFieldAttributeType.Star).ToList();
            break;
        case eSkillRange.InsideFlower:
            retList = insideTeam.AlivedMonsterList.Where(a => a.Status.Attribute == (int)eFieldAttributeType.Flower).ToList();
            break;
        case eSkillRange.OutsideSun:
            retList = outsideTeam.AlivedMonsterList.Where(a => a.Status.Attribute == (int)eFieldAttributeType.Sun).ToList();
            break;
        case eSkillRange.OutsideMoon:
            retList = outsideTeam.AlivedMonsterList.Where(a => a.Status.Attribute == (int)eFieldAttributeType.Moon).ToList();
            break;
        case eSkillRange.OutsideStar:
            retList = outsideTeam.AlivedMonsterList.Where(a => a.Status.Attribute == (int)eFieldAttributeType.Star).ToList();
            break;
        case eSkillRange.OutsideFlower:
            retList = outsideTeam.AlivedMonsterList.Where(a => a.Status.Attribute == (int)eFieldAttributeType.Flower).ToList();
            break;
        }

        // Saved for every range, so the next Same call reuses exactly this list object.
        SameTargetList = retList;

        return retList;
    }

    /// <summary>
    /// Coerces any range into an outside-side range before resolving it against the opponents.
    /// Random with count 3 becomes OutsideRandomThree, and 4 becomes OutsideAll. Other counts, such
    /// as 1 or 5, become OutsideRandomOne.
    /// </summary>
    protected static List<MonsterController> GetSkillMultiTargetControllers(MonsterController actor, eSkillRange range, int count, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        List<MonsterController> retList = new List<MonsterController>();

        switch (range)
        {
        case eSkillRange.Random:
            switch (count)
            {
            case 2:
                range = eSkillRange.OutsideRandomTwo;
                break;
            case 3:
                range = eSkillRange.OutsideRandomThree;
                break;
            case 4:
                range = eSkillRange.OutsideAll;
                break;
            default:
                range = eSkillRange.OutsideRandomOne;
                break;
            }
            break;

        // These ranges pass through unchanged and are resolved with side Outside. All and
        // SelfAndAllOutside therefore yield every living opponent, and Same yields the stored list
        // or a selected opponent.
        case eSkillRange.All:
        case eSkillRange.SelfAndAllOutside:
        case eSkillRange.Same:
        case eSkillRange.OutsideAll:
        case eSkillRange.OutsideOne:
        case eSkillRange.OutsideTwo:
        case eSkillRange.OutsideThree:
        case eSkillRange.OutsideRandomOne:
        case eSkillRange.OutsideRandomTwo:
        case eSkillRange.OutsideRandomThree:
        case eSkillRange.OutsideTeamLeftEndOne:
        case eSkillRange.OutsideTeamLeftEndTwo:
        case eSkillRange.OutsideTeamLeftEndThree:
        case eSkillRange.OutsideTeamRightEndOne:
        case eSkillRange.OutsideTeamRightEndTwo:
        case eSkillRange.OutsideTeamRightEndThree:
        case eSkillRange.OutsideAnimal:
        case eSkillRange.OutsideFish:
        case eSkillRange.OutsideWizard:
        case eSkillRange.OutsideDragon:
        case eSkillRange.OutsideEat:
        case eSkillRange.OutsideTeamIndexOne:
        case eSkillRange.OutsideTeamIndexTwo:
        case eSkillRange.OutsideTeamIndexThree:
        case eSkillRange.OutsideTeamIndexFour:
        case eSkillRange.OutsideSun:
        case eSkillRange.OutsideMoon:
        case eSkillRange.OutsideStar:
        case eSkillRange.OutsideFlower:
            break;

        // Every other range, such as Self or InsideAll, becomes a selecter-driven outside pick
        // sized by count. Self with count 2 becomes OutsideTwo, and counts other than 2, 3 or 4
        // give OutsideOne.
        default:
            switch (count)
            {
            case 2:
                range = eSkillRange.OutsideTwo;
                break;
            case 3:
                range = eSkillRange.OutsideThree;
                break;
            case 4:
                range = eSkillRange.OutsideAll;
                break;
            default:
                range = eSkillRange.OutsideOne;
                break;
            }
            break;
        }

        retList = GetSkillTargetControllers(actor, range, insideTeam, outsideTeam, eSkillTargetSide.Outside);

        return retList;
    }

    public abstract int ID
    {
        get;
    }

    /// <summary>
    /// Implemented by each concrete skill. It receives the actor together with its own and the
    /// opposing team, matching the parameters the target helpers expect.
    /// </summary>
    public abstract void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam);

    /// <summary>
    /// A single list shared by all components and threads of control. It is written by every
    /// GetSkillTargetControllers call and read only by the Same range.
    /// </summary>
    private static List<MonsterController> SameTargetList = new List<MonsterController>();




    /// <summary>
    /// MemberwiseClone makes a shallow copy. EndComponent and the other reference members point to
    /// the same objects as the original, while the int and enum values are copied.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }
    /// <summary>
    /// A typed wrapper over Clone for callers that need the component type rather than object.
    /// </summary>
    public MonsterSkillComponent CastClone()
    {
        return (MonsterSkillComponent)Clone();
    }
}
