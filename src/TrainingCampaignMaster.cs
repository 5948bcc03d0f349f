/// <summary>
/// キャンペーンマスター[Clientで使用される固定値]
/// </summary>
public class TrainingCampaignMaster
{
    /// <summary>
    /// 種別
    /// </summary>
    int type;

	/// <summary>
	/// ID
	/// </summary>
	int id = 1;

    /// <summary>
    /// 倍率
    /// </summary>
    float scale_01 = 1;

    /// <summary>
    /// 倍率
    /// </summary>
    float scale_02 = 1;

    /// <summary>
    /// 倍率
    /// </summary>
    float scale_03 = 1;

    /// <summary>
    /// 倍率
    /// </summary>
    float scale_04 = 1;

    /// <summary>
    /// 倍率
    /// </summary>
    float scale_05 = 1;

    /// <summary>
    /// 倍率
    /// </summary>
    float scale_06 = 1;

    /// <summary>
    /// 優先度
    /// </summary>
    int priority_01 = 1;

    /// <summary>
    /// 優先度
    /// </summary>
    int priority_02 = 1;

    /// <summary>
    /// 優先度
    /// </summary>
    int priority_03 = 1;

    /// <summary>
    /// 優先度
    /// </summary>
    int priority_04 = 1;

    /// <summary>
    /// 優先度
    /// </summary>
    int priority_05 = 1;

	/// <summary>
	/// ID
	/// </summary>
	public int ID
	{
		get { return this.id; }
	}

	/// <summary>
	/// キャンペーン毎に設定されたスケール
	/// </summary>
	public float Scale01
    {
		get { return this.scale_01; }
	}

	/// <summary>
	/// キャンペーン毎に設定されたスケール
	/// </summary>
	public float Scale02
    {
		get { return this.scale_02; }
	}

	/// <summary>
	/// キャンペーン毎に設定されたスケール
	/// </summary>
	public float Scale03
    {
		get { return this.scale_03; }
	}

	/// <summary>
	/// キャンペーン毎に設定されたスケール
	/// </summary>
	public float Scale04
    {
		get { return this.scale_04; }
	}

	/// <summary>
	/// キャンペーン毎に設定されたスケール
	/// </summary>
	public float Scale05
    {
		get { return this.scale_05; }
	}

	/// <summary>
	/// キャンペーン毎に設定されたスケール
	/// </summary>
	public float Scale06
    {
		get { return this.scale_06; }
	}

	/// <summary>
	/// キャンペーン毎に設定された優先度
	/// </summary>
	public int Priority01
    {
		get { return this.priority_01; }
	}

	/// <summary>
	/// キャンペーン毎に設定された優先度
	/// </summary>
	public int Priority02
    {
		get { return this.priority_02; }
	}

	/// <summary>
	/// キャンペーン毎に設定された優先度
	/// </summary>
	public int Priority03
    {
		get { return this.priority_03; }
	}

	/// <summary>
	/// キャンペーン毎に設定された優先度
	/// </summary>
	public int Priority04
    {
		get { return this.priority_04; }
	}

	/// <summary>
	/// キャンペーン毎に設定された優先度
	/// </summary>
	public int Priority05
    {
		get { return this.priority_05; }
	}

}
