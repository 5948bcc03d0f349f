/// <summary>
/// Plain record pairing a base and material monster with added BP and gold.
/// </summary>
public class LimitBreakMaster
{
    public int ID;

    public int BaseMonsterMastersID;

    public int MaterialMonsterMastersID;

    public int AppendBP;

    public int Gold;
}
