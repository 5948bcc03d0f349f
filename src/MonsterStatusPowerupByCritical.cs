/*
 * Multiplies the factor that StatusFactor handles through MultiplyAttackFactorByCritical by Factor
 * on Apply, and divides it out on Revert. IsMultiple reports false. Both IsGood and IsBad return
 * false, so the status is classed as neither buff nor debuff whatever its factor. The factor is
 * its single serialized argument.
 */
using UnityEngine;

public class MonsterStatusPowerupByCritical : IMonsterStatus
{
    private MonsterController monsterController;
    public float Factor = 1f;

    public eStatusTag Tag
    {
        get { return eStatusTag.PowerupByCritical; }
    }

    public eStatusCategory Category
    {
        get { return eStatusCategory.None; }
    }

    public bool IsMultiple()
    {
        return false;
    }

    public void Apply(MonsterController monster)
    {
        var _ = Utility.RoundUp(Factor, 3);

        monsterController = monster;

        monster.StatusFactor.MultiplyAttackFactorByCritical(Factor);
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;

        // Dividing by the same factor cancels Apply up to float rounding; for example, 1.5 and
        // then 1/1.5 returns the factor to its earlier value.
        monster.StatusFactor.MultiplyAttackFactorByCritical(1f / Factor);
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusPowerupByCritical;
        if (target != null)
        {
            // The old factor is divided out before the new one is applied, so only the newest
            // stays on the monster.
            Revert(monsterController);
            Factor = target.Factor;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return false;
    }

    public bool IsBad()
    {
        return false;
    }

    public MonsterStatusObject Serialize()
    {
        return new MonsterStatusObject()
               {
                   StatusID = (int)Tag,
                   Args =
                   {
                       Factor
                   }
               };
    }

    public void Deserialize(MonsterStatusObject param)
    {
        Factor = param.Args[0];
    }
}
