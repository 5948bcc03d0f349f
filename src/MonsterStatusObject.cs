/*
 * Holds one status as plain serializable data. It carries an ID, four integer settings, a float
 * argument list that each status type reads back in its own layout, and a list of end-condition
 * records.
 */
using System;
using System.Collections.Generic;

/*
 * ステータスのオブジェクト
 */
[Serializable]
public class MonsterStatusObject
{
    public int StatusID; // ID

    public int AttachMethodType;
    public int AttachTiming;
    public int ActorSide;
    public int ActorSideTeamIndex;

    /// <summary>
    /// Starts empty so status types can add to it, or fill it through a collection initializer,
    /// without allocating.
    /// </summary>
    public List<float> Args = new List<float>();
    public List<MonsterEndConditionObject> Conditions = new List<MonsterEndConditionObject>();
}

/*
 * 状態異常解除の条件
 */
[Serializable]
public class MonsterEndConditionObject
{
    public int EndComponentID;
    public int Arg;
    public List<int> Variables = new List<int>();
}
