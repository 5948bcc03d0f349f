/*
 * Inspector settings for the up-down switch: the two action sources, the moved object, the points,
 * the step sizes, the life per step, the move time and whether the index wraps. Awake attaches the
 * controller.
 */
using UnityEngine;

public class UpDownSwitchModel : GimmickBaseModel
{
	public GameObject UpObject;
	public GameObject DownObject;
	public GameObject MoveObject;
	public UpDownPoint[] Points;

	/// <summary>
	/// UpCount and DownCount are the number of points moved per step; Life is how many actions
	/// trigger one step.
	/// </summary>
	public int UpCount = 1;
	public int DownCount = 1;
	public int Life = 1;
	public float MoveTime = 1.0f;
	public bool IsLoop;

	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<UpDownSwitchController>();
	}
	
	public override void CopyParams ( GimmickBaseModel source )
	{
		base.CopyParams (source);
		UpDownSwitchModel parm = source as UpDownSwitchModel;
		UpObject = parm.UpObject;
		DownObject = parm.DownObject;
		MoveObject = parm.MoveObject;
		Points = parm.Points;
		UpCount = parm.UpCount;
		DownCount= parm.DownCount;
		Life= parm.Life;
		MoveTime= parm.MoveTime;
		IsLoop = parm.IsLoop;
	}
}
