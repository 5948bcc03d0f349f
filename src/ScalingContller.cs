/*
 * Loops a stretch animation on a sliced sprite and keeps its box collider matching. Start launches
 * a grow task for each enabled axis, and each grow task hands off to a shrink task and back again
 * indefinitely. Start also launches a per-frame collider updater. Both axis chains write the same
 * sprite dimensions, so each rereads them and changes only its own axis. An optional
 * SeekTimeScript sets where in the cycle each axis starts.
 */
using UnityEngine;
using System.Collections;

public class ScalingContller : GimmickBaseController {

	private ScalingModel mScalingModel;

	/// <summary>
	/// Sprite dimensions at Awake. The tasks interpolate between 1x and MaxSize times this, and the
	/// collider scales by the ratio to it.
	/// </summary>
	private Vector2 base_size;
	private Vector3 base_pos;
	private BoxCollider2D base_boxCollider;
	private Vector3 base_boxCollider_size;
	private tk2dSlicedSprite base_sprite;

	/// <summary>
	/// Captures the base values before any coroutine runs. ScalingObject must carry both a
	/// tk2dSlicedSprite and a BoxCollider2D.
	/// </summary>
	protected override void Awake (){
		base.Awake ();
		mScalingModel = gimmickModel as ScalingModel;
		this.base_sprite = mScalingModel.ScalingObject.GetComponent<tk2dSlicedSprite>();
		this.base_size = this.base_sprite.dimensions;
		this.base_pos = mScalingModel.ScalingObject.transform.position;
		this.base_boxCollider = mScalingModel.ScalingObject.GetComponent<BoxCollider2D>();
		this.base_boxCollider_size = this.base_boxCollider.size;
	}

	protected override void Start (){
		base.Start ();
		var s = gameObject.GetComponent<SeekTimeScript>();
		if (s != null) {
			// SeekTime needs at least two entries: index 0 seeds X and index 1 seeds Y.
			var seekX = s.SeekTime[0];
			var seekY = s.SeekTime[1];

			if (mScalingModel.IsScaling_X) {
				// A seek inside grow plus wait starts the grow task there. Otherwise the excess
				// goes to the shrink task: ChangeSeconds_X 5, WaitTime_X 2 and seek 8 give a
				// shrink starting 1 second in.
				if (seekX < mScalingModel.ChangeSeconds_X + mScalingModel.WaitTime_X) {
					StartCoroutine (Scaling_X_StartTask(seekX));
				} else {
					seekX -= (mScalingModel.ChangeSeconds_X + mScalingModel.WaitTime_X);
					StartCoroutine (Scaling_X_ReturnTask(seekX));
				}
			}
			if (mScalingModel.IsScaling_Y) {
				if (seekY < mScalingModel.ChangeSeconds_Y + mScalingModel.WaitTime_Y) {
					StartCoroutine(Scaling_Y_StartTask(seekY));
				} else {
					seekY -= (mScalingModel.ChangeSeconds_Y + mScalingModel.WaitTime_Y);
					StartCoroutine(Scaling_Y_ReturnTask(seekY));
				}
			}
		
		} else {
			if (mScalingModel.IsScaling_X) {
				StartCoroutine (Scaling_X_StartTask(0));
			}
			if (mScalingModel.IsScaling_Y) {
				StartCoroutine (Scaling_Y_StartTask(0));
			}
		}
		
		StartCoroutine (ScalingCollider ());
	}
	
	/// <summary>
	/// 拡大処理
	/// </summary>
	IEnumerator Scaling_X_StartTask(float seekTime)
	{

		float time = 0.0f;
		float wait = mScalingModel.WaitTime_X;
		var m_size = base_sprite.dimensions;
		float x = 0;
		if (seekTime < mScalingModel.ChangeSeconds_X) {
			time = seekTime;
			// Paused frames still yield but do not advance time, so the tween freezes.
			while (time < mScalingModel.ChangeSeconds_X) {
				if (!isPauseOn) {
					m_size = base_sprite.dimensions;
					x 
						= Mathf.Lerp (0 + base_size.x, mScalingModel.MaxSize_X * base_size.x, time / mScalingModel.ChangeSeconds_X);
					m_size.x = x;
					base_sprite.dimensions = m_size;
					time += Time.deltaTime;
				}
				yield return 0;
			}
		} else {
			// A seek beyond the tween skips it and shortens the hold: seek 6 with ChangeSeconds_X
			// 5 and WaitTime_X 2 leaves a 1 second wait.
			time = seekTime - mScalingModel.ChangeSeconds_X;
			wait -= time;
		}
		// The loop's last sample has t below 1, so the width is set to the exact maximum here.
		m_size.x = mScalingModel.MaxSize_X * base_size.x;
		base_sprite.dimensions = m_size;
		yield return new WaitForSeconds(wait);
		// Hands off to the shrink task from its beginning, and this coroutine then ends.
		StartCoroutine (Scaling_X_ReturnTask(0));

	}

	/// <summary>
	/// Mirrors the grow task. It interpolates width from MaxSize_X times base back to base over
	/// ReturnChangeSeconds_X, holds for ReturnWaitTime_X, then restarts the grow task.
	/// </summary>
	IEnumerator Scaling_X_ReturnTask(float seekTime){
		float time = 0.0f;
		var m_size = base_sprite.dimensions;
		float x = 0;
		float wait = mScalingModel.ReturnWaitTime_X;
		if (seekTime < mScalingModel.ReturnChangeSeconds_X) {
			time = seekTime;
			while (time < mScalingModel.ReturnChangeSeconds_X) {
				if (!isPauseOn) {
					m_size = base_sprite.dimensions;
					x = Mathf.Lerp (mScalingModel.MaxSize_X * base_size.x, 0 + base_size.x, time / mScalingModel.ReturnChangeSeconds_X);
					m_size.x = x;
					base_sprite.dimensions = m_size;
					time += Time.deltaTime;
				}
				yield return 0;
			}
		}else{
			time = seekTime - mScalingModel.ReturnChangeSeconds_X;
			wait -= time;
		}
		base_sprite.dimensions = m_size;
		yield return new WaitForSeconds(wait);
		StartCoroutine (Scaling_X_StartTask(0));
	}

	/// <summary>
	/// Same grow sequence applied to the height, using the Y settings.
	/// </summary>
	IEnumerator Scaling_Y_StartTask(float seekTime)
	{
		float time = 0.0f;
		var m_size = base_sprite.dimensions;
		float y = 0f;
		float wait = mScalingModel.WaitTime_Y;
		
		if (seekTime < mScalingModel.ChangeSeconds_Y) {
			time = seekTime;
			while(time < mScalingModel.ChangeSeconds_Y){
				if (!isPauseOn) {
					m_size = base_sprite.dimensions;
					y = Mathf.Lerp(0+base_size.y,mScalingModel.MaxSize_Y*base_size.y,time/mScalingModel.ChangeSeconds_Y);
					m_size.y = y;
					base_sprite.dimensions = m_size;
					time += Time.deltaTime;
				}
				yield return 0;
			}
		}else{
			time = seekTime-mScalingModel.ChangeSeconds_Y;
			wait -= time;
		}
		m_size.y = mScalingModel.MaxSize_Y * base_size.y;
		base_sprite.dimensions = m_size;
		yield return new WaitForSeconds(wait);
		StartCoroutine(Scaling_Y_ReturnTask(0));
	}

	/// <summary>
	/// Same shrink sequence applied to the height, then restarts the Y grow task.
	/// </summary>
	IEnumerator Scaling_Y_ReturnTask(float seekTime){

		float time = 0.0f;
		var m_size = base_sprite.dimensions;
		float y = 0.0f;
		float wait = mScalingModel.ReturnWaitTime_Y;
		
		if (seekTime < mScalingModel.ReturnChangeSeconds_Y) {
			time = seekTime;
			while(time < mScalingModel.ReturnChangeSeconds_Y){
				if(!isPauseOn){
					m_size = base_sprite.dimensions;
					y = Mathf.Lerp(mScalingModel.MaxSize_Y*base_size.y,0+base_size.y,time/mScalingModel.ReturnChangeSeconds_Y);
					m_size.y = y;
					base_sprite.dimensions = m_size;
					time += Time.deltaTime;
				}
				yield return 0;
			}
		}else{
			time = seekTime - mScalingModel.ReturnChangeSeconds_Y;
			wait -= time;
		}
		
		base_sprite.dimensions = m_size;
		yield return new WaitForSeconds(wait);
		StartCoroutine(Scaling_Y_StartTask(0));
	}


	/// <summary>
	/// Never ends. Every frame it rescales the collider and moves its center so it keeps covering
	/// the sprite from its anchor.
	/// </summary>
	IEnumerator ScalingCollider(){
		Vector2 b_pos = base_boxCollider.center;
		while (true) {
			Vector2 b_size = base_boxCollider_size;
			// With base width 100, collider width 2 and sprite width 250, the collider becomes 5
			// wide.
			b_size.x = b_size.x * (base_sprite.dimensions.x/base_size.x);
			b_size.y = b_size.y * (base_sprite.dimensions.y/base_size.y);
			base_boxCollider.size = b_size;
			// The center shifts half the collider size away from the anchored edge. Components a
			// case does not set keep their previous value, starting from the collider's initial
			// center.
			switch(base_sprite.anchor){
			case tk2dBaseSprite.Anchor.LowerCenter:
				b_pos.y = b_size.y*0.5f;
				break;
			case tk2dBaseSprite.Anchor.LowerLeft:
				b_pos.x = b_size.x*0.5f;
				b_pos.y = b_size.y*0.5f;
				break;
			case tk2dBaseSprite.Anchor.LowerRight:
				b_pos.x = -b_size.x*0.5f;
				b_pos.y = b_size.y*0.5f;
				break;
			case tk2dBaseSprite.Anchor.MiddleCenter:
				break;
			case tk2dBaseSprite.Anchor.MiddleLeft:
				b_pos.x = +b_size.x*0.5f;
				break;
			case tk2dBaseSprite.Anchor.MiddleRight:
				b_pos.x = -b_size.x*0.5f;
				break;
			case tk2dBaseSprite.Anchor.UpperCenter:
				b_pos.y = -b_size.y*0.5f;
				break;
			case tk2dBaseSprite.Anchor.UpperLeft:
				b_pos.x = +b_size.x*0.5f;
				b_pos.y = -b_size.y*0.5f;
				break;
			case tk2dBaseSprite.Anchor.UpperRight:
				b_pos.x = -b_size.x*0.5f;
				b_pos.y = -b_size.y*0.5f;
				break;
			default:
				break;
			}
			base_boxCollider.center = b_pos;
			yield return 0;
		}
	}

}
