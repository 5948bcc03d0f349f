/*
 * Makes one ball hit count as several chucker hits by forwarding the collision to the sibling
 * ChuckerController ComboUpCount + 1 times. Start moves the chucker effect under the model's
 * Chucker object.
 */
using UnityEngine;

public class ComboUpChuckerController : GimmickBaseController
{
    ComboUpChuckerModel model;

    ChuckerController chuckerController;

    int combo_cnt;           //コンボカウント加算用

    protected void Awake()
    {
        base.Awake();
	}

    // Use this for initialization
    protected void Start()
    {
        base.Start();
        model = gameObject.GetComponent<ComboUpChuckerModel>();
        chuckerController = gameObject.GetComponent<ChuckerController>();
        chuckerController.ResetChuckerEffectPosition(model.Chucker);

        combo_cnt = 0;
    }

    protected override void OnCollisionBall(BallController ballController)
    {
        // With the default ComboUpCount of 1, each ball fires two collision events.
        // base.OnCollisionBall is not called here.
        combo_cnt = model.ComboUpCount + 1;
        for(int i = 0; i < combo_cnt; i++)
        {
            chuckerController.OnCollisionEvent(ballController.gameObject);
        }
    }
}
