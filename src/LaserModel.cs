/*
 * Holds the laser settings: the template object, the grow and shrink duration, the maximum width
 * as a multiple of the template width, the first-shot delay and the firing interval. Awake
 * attaches a LaserController after base setup.
 */
using UnityEngine;

/*
	レーザー
 * */
public class LaserModel : GimmickBaseModel
{
	public GameObject LaserObject;
	public float MoveSeconds = 1f;
	public float MaxSize = 1f;
	public float StartDelayTime = 1f;
	/// <summary>
	/// LaserController raises values below 0.1 to 0.1 in its Awake.
	/// </summary>
	public float DelayTime = 1f;

	protected override void Awake()
	{
		base.Awake();
		DefaultEndurance = -1;	//欠片役にしない

		LaserController controller = gameObject.AddComponent<LaserController>();
		controller.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		LaserModel copy = source as LaserModel;
		this.LaserObject = copy.LaserObject;
		this.MoveSeconds = copy.MoveSeconds;
		this.DelayTime = copy.DelayTime;
		this.MaxSize = copy.MaxSize;
		this.StartDelayTime = copy.StartDelayTime;
	}
}
