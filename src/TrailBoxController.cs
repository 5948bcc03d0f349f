/*
 * Moves an object in a loop through the model's trail points and carries drop items along with it.
 * Start collects the spawn points under the model, marks each one Damage and starts TrailTask.
 * TrailTask waits each point's delay and then lerps to the next point over the model's Time. On
 * each frame of a move, an enabled item on one of those spawn points starts flying to the mover if
 * its point is in Damage, follows the mover if in Gimmick, and is left alone while in Move.
 * Breaking an item sets its point back to Damage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrailBoxController : GimmickBaseController
{
	TrailBoxModel trailModel;
	/// <summary>
	/// Index of the point the mover last reached; it wraps at pointLength.
	/// </summary>
	int activeIndex = 0;
	int pointLength = 0;
	
	List<DropItemController> boxList;
	Dictionary<DropItemController, DamageTrailer> dTrailerDict = new Dictionary<DropItemController, DamageTrailer>();
	/// <summary>
	/// Per spawn point: Damage means waiting to be picked up, Move means flying toward the mover,
	/// and Gimmick means riding with it.
	/// </summary>
	enum BoxTrailState
	{
		Damage,
		Move,
		Gimmick
	}
	Dictionary<SpawnPoint, BoxTrailState> dTrailerFlgDict = new Dictionary<SpawnPoint, BoxTrailState>();
	Dictionary<DropItemController, Transform> dItemTransformDict = new Dictionary<DropItemController, Transform>();

	List<SpawnPoint> flgPosList;
	Dictionary<SpawnPoint, Transform> flgTransformDict = new Dictionary<SpawnPoint, Transform>();

	Transform moveTransform;
	
	
	protected override void Awake()
	{	
		base.Awake();
		trailModel = gimmickModel as TrailBoxModel;
		pointLength = trailModel.Points.Length;
		// The mover starts on the first point, so the first trip goes to point 1; Points must not
		// be empty.
		trailModel.MoveObject.transform.position = trailModel.Points[0].gameObject.transform.position;
		moveTransform = trailModel.MoveObject.transform;
	}

	protected override void Start()
	{
		base.Start();

		boxList = playerTeam.GetEnableDropItemList();

		var sp = trailModel.GetComponentsInChildren<SpawnPoint>();
		flgPosList = new List<SpawnPoint>(sp);

		foreach(var t in flgPosList)
		{
			flgTransformDict.Add(t, t.gameObject.transform);
			dTrailerFlgDict.Add(t, BoxTrailState.Damage);
		}
		StartCoroutine(TrailTask());
	}
	void Update()
	{
		
	}
	
	IEnumerator TrailTask()
	{
		while(true)
		{
			TrailPoint p = trailModel.Points[activeIndex];
			if(0.0f < p.Delay)
				yield return new WaitForSeconds(p.Delay);
			//次の地点（＝今からいく点）を抽出
			activeIndex = (++activeIndex) % pointLength;
			p = trailModel.Points[activeIndex];

			float elapsedTime = 0.0f;
			Vector3 from = moveTransform.position;
			Vector3 to = p.gameObject.transform.position;
			// A Time of zero or less skips this loop, so the mover jumps to the point and no item
			// is updated on that leg.
			while(elapsedTime < trailModel.Time)
			{
				float f = (elapsedTime / trailModel.Time);
				moveTransform.position = Vector3.Lerp(from, to, f);

				//box
				foreach(var box in boxList)
				{
					if(flgPosList.Contains(box.Point) == true)
					{		
						DamageTrailer trailer;
						if(dTrailerDict.ContainsKey(box))
		        		{
		        			trailer = dTrailerDict[box];
		        			
		        		}
		        		else
		        		{
		        			trailer = box.gameObject.GetComponent<DamageTrailer>();
							// Each box's trailer and item transform are looked up once and cached.
							dTrailerDict.Add(box, trailer);
							dItemTransformDict.Add(box, box.Item.transform);
		        		}
			        	
			        	if(dTrailerFlgDict[box.Point] == BoxTrailState.Gimmick)
						{
							var baseVec = flgTransformDict[box.Point].localPosition;
							baseVec.z = 0.0f;
			        			// The item sits at the mover plus its spawn point's local offset,
			        			// with that offset's Z dropped.
			        			dItemTransformDict[box].position = moveTransform.position;
			        			dItemTransformDict[box].position += baseVec;
		        		}
			        	else if(dTrailerFlgDict[box.Point] == BoxTrailState.Damage)
		        		{
		        			dTrailerFlgDict[box.Point] = BoxTrailState.Move;
							StartCoroutine(DamageTrailerWaitTask(trailer.Duration, box));
							// When the item breaks, its point goes back to Damage, so the next
							// item there can be picked up again.
							box.OnBreakedEvent += (DropItemController item) => {
								dTrailerFlgDict[item.Point] = BoxTrailState.Damage;
							};
		        		}
					}
				}
				
				elapsedTime += Time.deltaTime;
				yield return 0;
			}
			moveTransform.position = to;
			yield return 0;
		}
	}
	
	IEnumerator DamageTrailerWaitTask(float Duration, DropItemController key)
	{
		float elpasedTime = 0.0f;
		// The shake and offset amplitudes are drawn once per flight; the offset range is twice
		// OffsetPowerMax either way.
		var shakePower = Random.Range(-dTrailerDict[key].ShakePowerMax, dTrailerDict[key].ShakePowerMax);
		var offsetPower = Random.Range(-dTrailerDict[key].OffsetPowerMax * 2.0f, dTrailerDict[key].OffsetPowerMax * 2.0f);
		// After a short fixed wait, the trailer is stopped and the flight starts from wherever the
		// item is at that moment.
		yield return new WaitForSeconds(0.2f);
		dTrailerDict[key].Stop();
		var baseVec = flgTransformDict[key.Point].localPosition;
		var from = dItemTransformDict[key].position;
		while(elpasedTime < Duration)
		{
			// Frames with a time scale of 0.1 or less add no time, so the flight holds while the
			// game is slowed or stopped.
			if(0.1f < Time.timeScale)
			{
				// The target is rebuilt every frame from the mover's current position, so the item
				// homes in on the moving object.
				var to = moveTransform.position + baseVec;
				elpasedTime += Time.deltaTime;
				float rate = elpasedTime / Duration;
				// sin(rate × 180°) is 0 at both ends and peaks halfway, so the item leaves and
				// lands on the lerp path. Example: rate 0.5 adds the full shakePower to X.
				var shake = Mathf.Sin(rate * 180.0f * Mathf.Deg2Rad) * shakePower;
				var offset = Mathf.Sin(rate * 180.0f * Mathf.Deg2Rad) * offsetPower;
				var vec = Vector3.Lerp(from, to, rate);
				vec.x += shake;
				vec.y += offset;
	       		dItemTransformDict[key].position = vec;
			}
			yield return 0;
		}
		if(dTrailerDict[key].OnFinishedSimulateEvent != null)
			dTrailerDict[key].OnFinishedSimulateEvent();
		// Only from this point on does TrailTask keep the item on the mover.
		dTrailerFlgDict[key.Point] = BoxTrailState.Gimmick;
	}
}

public class TrailBoxModel : GimmickBaseModel
{
    [SerializeField] TrailPoint[] points;
    [SerializeField] GameObject moveObject;
    [SerializeField] float time = 1.0f;

	/// <summary>
	/// Seconds that each leg between two points takes.
	/// </summary>
	public float Time {
		get { return time; }
	}
	public TrailPoint[] Points {
		get { return this.points; }
	}
	
	public GameObject MoveObject {
		get { return this.moveObject; }
	}
    
   	protected override void Awake()
    {
    	base.Awake ();
    	base.gameObject.AddComponent<TrailBoxController>();
    }
	
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		// Copies time and points, but moveObject is left as it is.
		TrailBoxModel s = (source as TrailBoxModel);
		//override
		this.time = s.time;
		this.points = s.points;
	}
}
