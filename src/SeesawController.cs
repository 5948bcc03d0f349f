/*
 * Flips a seesaw each time a ball hits it. Awake tilts the board and its shadow by firstRotate
 * toward the starting direction and keeps the Animator off. Each hit turns the Animator on,
 * toggles Direction and sets the ToRight bool to match.
 */
using UnityEngine;

public class SeesawController : GimmickBaseController {

	private SeesawModel seesaw;
	/// <summary>
	/// The animator component in this gimmick.
	/// </summary>
	private Animator animator;
	private const string boolTag = "ToRight";

	/// <summary>
	/// Initialize the gimmick.
	/// </summary>
	protected override void Awake ()
	{
		base.Awake ();
		seesaw = gimmickModel as SeesawModel;
		animator = GetComponent<Animator> ();
		animator.enabled = false;
		// ToLeft rotates by +firstRotate about z and the other direction by -firstRotate, so the
		// default 30 gives a 30 or -30 degree tilt.
		if (seesaw.Direction == SeesawModel.eDirection.ToLeft) {
			seesaw.SeesawObject.transform.Rotate(0.0f , 0.0f, seesaw.firstRotate);
			seesaw.SeesawShadowObject.transform.Rotate(0.0f , 0.0f, seesaw.firstRotate);
		}
		else {
			seesaw.SeesawObject.transform.Rotate(0.0f , 0.0f, -seesaw.firstRotate);
			seesaw.SeesawShadowObject.transform.Rotate(0.0f , 0.0f, -seesaw.firstRotate);			
		}
	}

	/// <summary>
	/// コリジョンボールが当たった時の処理
	/// </summary>
	/// <param name="ballController">Ball controller.</param>
	protected override void OnCollisionBall (BallController ballController)
	{
		//アニメーション有効化
		animator.enabled = true;
		//向きによって、アニメーションを変更
		if (seesaw.Direction == SeesawModel.eDirection.ToLeft) {
			//向きを右に変更
			seesaw.Direction = SeesawModel.eDirection.ToRight;
			//animatorのboolをTrueにする
			animator.SetBool(boolTag, true);
		}
		else {
			//向きを左に変更
			seesaw.Direction = SeesawModel.eDirection.ToLeft;
			//animatorのboolをFalseにする
			animator.SetBool(boolTag, false);
		}
		base.OnCollisionBall (ballController);
	}
}
