/*
 * Resizes a ball that hits this gimmick. It sets the sprite scale to Size_X by Size_Y and the
 * circle collider radius to 0.15 times Size_X. ResetTask then restores scale one and radius 0.15,
 * either after BackTime seconds when IsBackTime is set or once the ball is deactivated.
 */
using UnityEngine;
using System.Collections;

public class BallScalingController : GimmickBaseController {

    /// <summary>
    /// Collider radius assumed for a ball at scale one.
    /// </summary>
    private const float radius = 0.15f;

    #region フィールド
    private BallScalingModel model;
	#endregion

	#region MonoBehaviour
	protected override void Awake(){
        base.Awake();
        model = gimmickModel as BallScalingModel;
	}

	protected override void Start()
	{
		base.Start();
	}

	void Update(){

	}

	/// <summary>
	/// ボールが当たったらサイズを変える
	/// </summary>
    protected override void OnCollisionBall(BallController ballController)
    {
        tk2dSprite sprite = ballController.ballSprite;
        CircleCollider2D circle = ballController.gameObject.GetComponent<CircleCollider2D>();
        

        // A ball already at Size_X width is left alone, so repeated hits do not start extra reset
        // tasks.
        if (sprite.scale.x != model.Size_X)
        {
            sprite.scale = new Vector3(model.Size_X, model.Size_Y, 1f);
            // Example: Size_X 2 gives a radius of 0.3.
            circle.radius = radius * model.Size_X;

            StartCoroutine(ResetTask(ballController));
        }

        base.OnCollisionBall(ballController);
    }
	#endregion

	#region メソッド

    //一定時間後にサイズ戻し
    IEnumerator ResetTask(BallController b)
    {
        float time = 0.0f;

        // The loop also ends when the ball is deactivated, so a ball returned to the pool is reset
        // to normal size.
        while (b.gameObject.activeSelf)
        {
            // Without IsBackTime, the time is never counted and the ball keeps its new size until
            // it is deactivated.
            if (model.IsBackTime)
            {
                if (model.BackTime < time)
                {
                    break;
                }

                time += Time.deltaTime;
            }

            yield return null;
        }

        // Restores a fixed scale of one rather than the scale the ball had before the hit.
        b.ballSprite.scale = Vector3.one;
        var collider = b.gameObject.GetComponent<CircleCollider2D>();
        collider.radius = radius;

        yield return null;
    }
	#endregion
}
