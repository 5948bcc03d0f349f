/*
 * Holds one status effect placed on a monster: its status data, the component that ends it, which
 * side and team slot applied it, and how and when it was attached. Serialize and Deserialize turn
 * it into a MonsterStatusObject and back, with the end condition carried as the first entry of
 * that object's Conditions list.
 */
using UnityEngine;
using System;

public class RuntimeStatusCondition : ICloneable
{
  /// <summary>
  /// ステータス情報
  /// </summary>
  public IMonsterStatus Statistics;
  
  /// <summary>
  /// 終了条件
  /// </summary>
  public RequireEndSkillComponent EndComponent;

  /// <summary>
  /// 発動モンスター側
  /// </summary>
  public MonsterController.eSide ActorSide { get; set; }
  /// <summary>
  /// 発動モンスターのチームインデックス
  /// </summary>
  public int ActorSideTeamIndex { get; set; }
  
  /// <summary>
  /// 発動中か
  /// </summary>
  public bool IsAwake { get; set; }

  /// <summary>
  /// 付加メソッド
  /// </summary>
  public MonsterSkillComponent.eAttachMethodType AttachMethod { get; set; }
  /// <summary>
  /// 付加タイミング
  /// </summary>
  public Ability.eExecTiming AttachTiming { get; set; }

  public RuntimeStatusCondition()
  {
    IsAwake = false;
  }

  /// <summary>
  /// MemberwiseClone is shallow, so a clone shares the same Statistics and EndComponent objects as
  /// the original.
  /// </summary>
  public object Clone()
  {
    return MemberwiseClone();
  }

  public RuntimeStatusCondition CastClone()
  {
    return MemberwiseClone() as RuntimeStatusCondition;
  }

  public MonsterStatusObject Serialize()
  {
    var obj = Statistics.Serialize();
    obj.AttachMethodType = (int)AttachMethod;
    obj.AttachTiming = (int)AttachTiming;
    obj.ActorSide = (int)ActorSide;
    obj.ActorSideTeamIndex = ActorSideTeamIndex;
    
    if (EndComponent != null)
    {
      obj.Conditions.Add(EndComponent.Serialize());
    }

    return obj;
  }

  /// <summary>
  /// Expects Conditions to hold at least one entry, as Serialize writes when EndComponent is set;
  /// only the first entry is read. If the factory finds no status for the ID, Statistics stays null
  /// and the remaining fields are still filled.
  /// </summary>
  public void Deserialize(MonsterStatusObject obj)
  {
    Statistics = SkillFactory.GetMonsterStatus(obj.StatusID);
    if (Statistics != null)
    {
      Statistics.Deserialize(obj);
    }
    
    ActorSide = (MonsterController.eSide)obj.ActorSide;
    ActorSideTeamIndex = obj.ActorSideTeamIndex;
    
    EndComponent = AbstractFactory<SkillFactory>.GetInstance().GetRequireEndSkillComponent(obj.Conditions[0].EndComponentID);
    EndComponent.Deserialize(obj.Conditions[0]);
  }

  public override string ToString()
  {
    return base.ToString();
  }
}
