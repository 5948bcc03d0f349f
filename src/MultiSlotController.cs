/*
 * Combines several slot reels into one gimmick. When the ball hits and every reel has stopped, the
 * SelectIndex shared by all reels picks an entry of GimmickObjects, and that entry's controller
 * then receives the collision. Any hit on stopped reels starts the CoolTime. After it, Update
 * restarts every reel and sets its SelectIndex to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiSlotController : GimmickBaseController {

	private MultiSlotModel model;

	private List<GimmickBaseController> gimmickList;
	private List<MultiSlotScript> slotList;

	private bool IsActive;
	private float mTime;

	protected override void Awake()
	{
		base.Awake ();

		model = gimmickModel as MultiSlotModel;
		gimmickList = new List<GimmickBaseController>();
	}

	protected override void Start()
	{
		base.Start ();

		foreach( GameObject obj in model.GimmickObjects ){
			GimmickBaseController controller = obj.GetComponent<GimmickBaseController>();
			gimmickList.Add( controller );
		}

		slotList = new List<MultiSlotScript>();

		foreach( GameObject obj in model.SlotItems ){
			MultiSlotScript slot = obj.GetComponent<MultiSlotScript>();
			slot.IsStop = false;
			slotList.Add( slot );
		}

		IsActive = true;
	}

	private void Update()
	{
		if( !IsActive ){
			mTime += Time.deltaTime;
			if( model.CoolTime <= mTime ){
				IsActive = true;
				mTime = 0;

				foreach( MultiSlotScript script in slotList ){
					script.IsStop = false;
					script.SelectIndex = -1;
				}
			}
		}
	}

	protected override void OnCollisionBall( BallController ballController )
	{
		int value = slotList[ 0 ].SelectIndex;

		if( !IsActive ){
			return;
		}

		foreach( MultiSlotScript script in slotList ){
			if( !script.IsStop ){
				return;
			}
		}

		// value keeps the first reel's index only when all reels agree. For example, 2,2,2 selects
		// gimmick 2, while 2,1,2 gives -1.
		foreach( MultiSlotScript script in slotList ){
			if( value != script.SelectIndex ){
				value = -1;
				break;
			}
		}

		// The cooldown starts even when the reels disagree, so no gimmick can fire during
		// CoolTime.
		mTime = 0;
		IsActive = false;

		// スロットの組み合わせで、ギミックの選択をする
		if( value != -1 ){
			// ギミックを実行する
			if( value < gimmickList.Count ){
				base.OnCollisionBall (ballController);
				gimmickList[ value ].OnCollisionEvent( ballController.gameObject );
			}
		}else{
			// 何もしない
		}
	}
}
