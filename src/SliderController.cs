/*
 * Slides the model's SlideObject along local x between 0 and Length_X after HitCount ball hits.
 * From the left, Move_X_StartTask runs. With IsBack, it waits BackWaitTime and returns through
 * Move_X_ReturnTask. Otherwise the slider stays on the right and swaps the left and right collider
 * objects until the next trigger sends it back. IsMoving drops hits during travel, and with
 * IsCheckVector a trigger needs the ball to come from the side matching the current position.
 */
using UnityEngine;
using System.Collections;

public class SliderController : GimmickBaseController {

	private enum ePosition{
		Left,
		Right,
	}

	private SliderModel model;

	private int hitCount;
	private bool IsMoving;
	private ePosition ePos;
	private Transform sliderTransform;

	protected override void Awake ()
	{
		base.Awake ();

		model = gimmickModel as SliderModel;
		ePos = ePosition.Left;
		hitCount = 0;

		if( model.IsCheckVector ){
			model.GimmickCollider_Right.SetActive( false );
		}else{
			GimmickCollider collider = model.ColliderObject.gameObject.AddComponent<GimmickCollider>();
			collider.enabled = true;
			collider.GimmickRoot = model.RootObject;
		}

		sliderTransform = model.SlideObject.transform;
	}
	
	protected override void Start(){
		base.Start ();
	}
	
	private void Update()
	{

	}

	protected override void OnCollisionBall( BallController ballController )
	{
		base.OnCollisionBall (ballController);

		if( IsMoving ){
			return;
		}

		hitCount ++;

		if ( model.HitCount <= hitCount ) {
			Vector2 basePos = sliderTransform.position;
			// The count resets before the direction check, so a rejected hit still uses up the
			// full HitCount.
			hitCount = 0;

			if( model.IsCheckVector ){
				Vector2 compareVec = sliderTransform.up;
				Vector2 hitVec = model.transform.position - ballController.gameObject.transform.position;
				compareVec.Normalize();
				hitVec.Normalize();

				// Dot compares the slider's up with the vector from the ball to the gimmick. On
				// the left, a positive value means the ball is on the down side, and the hit is
				// rejected; on the right, a negative value is rejected.
				if( ePos == ePosition.Left && 0 < Vector2.Dot( compareVec, hitVec ) ){
					return;
				}

				if( ePos == ePosition.Right && Vector2.Dot( compareVec, hitVec ) < 0 ){
					return;
				}
			}


			IsMoving = true;

			if( ePos == ePosition.Left ){
				StartCoroutine( Move_X_StartTask() );
			}else{
				StartCoroutine( Move_X_ReturnTask() );
			}

		}
	}

	private IEnumerator Move_X_StartTask( )
	{
		float time = 0;
		Vector3 pos = Vector3.zero;
		// Time only advances when not paused, so a pause freezes the slide in place.
		while( time < model.MoveSeconds ){

			if( isPauseOn == false ){
				pos = sliderTransform.localPosition;
				float x = Mathf.Lerp( 0, model.Length_X, time / model.MoveSeconds );
				pos.x = x;
				sliderTransform.localPosition = pos;
				time += Time.deltaTime;
			}

			yield return 0;
		}

		// Snaps to the exact end, because the last Lerp step stops short of a ratio of 1.
		pos = sliderTransform.localPosition;
		pos.x = model.Length_X;
		sliderTransform.localPosition = pos;

		if( model.IsBack ){
			yield return new WaitForSeconds( model.BackWaitTime );
			// IsMoving stays true through the wait and the return, and the return task clears it.
			StartCoroutine( Move_X_ReturnTask() );
			yield break;
		}else{
			ePos = ePosition.Right;
			IsMoving = false;

			if( model.GimmickCollider_Left != null ){
				model.GimmickCollider_Left.SetActive( false );
			}

			if( model.GimmickCollider_Right != null ){
				model.GimmickCollider_Right.SetActive( true );
			}
		}
	}

	private IEnumerator Move_X_ReturnTask()
	{
		float time = 0;
		Vector3 pos = Vector3.zero;
		
		while( time < model.Return_Seconds ){

			if( isPauseOn == false ){
				pos = sliderTransform.localPosition;
				float x = Mathf.Lerp( model.Length_X, 0, time / model.Return_Seconds );
				pos.x = x;
				sliderTransform.localPosition = pos;
				time += Time.deltaTime;
			}
			
			yield return 0;
		}
		
		pos = sliderTransform.localPosition;
		pos.x = 0;
		sliderTransform.localPosition = pos;
		
		if( model.IsBack == false ){
			ePos = ePosition.Left;

			if( model.GimmickCollider_Right != null ){
				model.GimmickCollider_Right.SetActive( false );
			}

			if( model.GimmickCollider_Left != null ){
				model.GimmickCollider_Left.SetActive( true );
			}
		}
		IsMoving = false;
	}

}
