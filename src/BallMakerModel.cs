/*
 * Inspector settings for BallMakerController's ball burst. Awake attaches that controller before
 * base.Awake and then enables it. CopyParams copies the settings from another BallMakerModel.
 */
using UnityEngine;

public class BallMakerModel : GimmickBaseModel {

	#region プロパティ
	/// <summary>
	/// Number of hits needed to trigger one burst.
	/// </summary>
	public int Life = 1;
	public int BallCount = 5;	//飛ばすボール数
	public float Power = 1;		//射出時の力
	public float ShotWaitTime = 0.02f;  //射出感覚
	/// <summary>
	/// Half-width of the random horizontal spawn offset around BaseObject.
	/// </summary>
	public float Range_X;  //　ボール射出時のランダム幅　Ｘ
	public float Range_Y;  //　ボール射出時のランダム幅　Ｙ
    /// <summary>
    /// Maximum random tilt in degrees, applied either way around z.
    /// </summary>
    public float Bevel;
    /// <summary>
    /// Spawn point, and the rotation source for the launch direction.
    /// </summary>
    public GameObject BaseObject;
	public BallFactory.eBallTag BallTag = BallFactory.eBallTag.Normal;	//出現させるボール種類
	/// <summary>
	/// Seconds after the last shot during which the maker ignores hits.
	/// </summary>
	public float CoolTime; //　クールタイム
	#endregion

	#region フィールド
	#endregion

	#region MonoBehaviour
	protected override void Awake(){
		BallMakerController ballMaker = this.gameObject.AddComponent<BallMakerController>();
        base.Awake();
        ballMaker.enabled = true;
	}
	#endregion

	#region 公開メソッド
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		
		// The source must be a BallMakerModel. Otherwise sc is null and the next line throws.
		BallMakerModel sc = source as BallMakerModel;
		this.Life= sc.Life;
		this.Power =sc.Power;
		this.BallCount = sc.BallCount;
        this.Bevel = sc.Bevel;
        this.BaseObject = sc.BaseObject;
        this.ShotWaitTime = sc.ShotWaitTime;
        this.BallTag = sc.BallTag;
        this.CoolTime = sc.CoolTime;

	}
	#endregion
}
