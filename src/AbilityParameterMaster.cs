/// <summary>
/// Adds timing, trigger and trigger-argument integers to the inherited skill parameter fields.
/// </summary>
[System.Serializable]
public class AbilityParameterMaster : SkillParameterModelMaster
{
    /// <summary>
    /// 効果タイミング
    /// </summary>
    public int ExecTiming;       //効果タイミング

    public int Trigger;

    public int TriggerArgument;
}
