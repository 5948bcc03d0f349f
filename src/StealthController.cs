/*
 * Keeps the model's StealthObject hidden until the ball hits the gimmick, then shows it for
 * VisibleTime seconds. Start hides the object. A hit while it is hidden activates it and the
 * optional show effect, then starts VisibleTask. VisibleTask hides the object again, turns off the
 * show effect and plays the hide effect. Both effects are instantiated once in Awake at
 * StealthObject's position with z flattened to 0.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステルスギミックコントローラ
/// </summary>
public class StealthController : GimmickBaseController
{
    /// <summary>
    /// アニメータ
    /// </summary>
    private Animator animator;

	/// <summary>
	/// model of the stealth.
	/// </summary>
	private StealthModel stealthModel;

    /// <summary>
    /// 見えているか
    /// </summary>
    private bool isVisible;

    /// <summary>
    /// 隠れたときのエフェクト
    /// </summary>
    private GameObject hideEffect;

    /// <summary>
    /// 見えるときのエフェクト
    /// </summary>
    private GameObject showEffect;

    /// <summary>
    /// Init this instance.
    /// </summary>
    protected override void Awake()
	{
		base.Awake();
		stealthModel = gimmickModel as StealthModel;

        // The hide effect comes from the base EffectPrefab and the show effect from the model's
        // ShowEffectPrefab. Either may be absent, which leaves its field null, and the later null
        // checks skip it.
        if( gimmickModel.EffectPrefab != null )
        {
            this.hideEffect = GameObject.Instantiate( gimmickModel.EffectPrefab ) as GameObject;
            this.hideEffect.transform.parent = gameObject.transform;

            Vector3 pos = stealthModel.StealthObject.gameObject.transform.position;
            pos.z = 0;
            this.hideEffect.transform.position = pos;

            this.hideEffect.SetActive( false );
        }

        if( stealthModel.ShowEffectPrefab != null )
        {
            this.showEffect = GameObject.Instantiate( stealthModel.ShowEffectPrefab ) as GameObject;
            this.showEffect.transform.parent = gameObject.transform;

            Vector3 pos = stealthModel.StealthObject.gameObject.transform.position;
            pos.z = 0;
            this.showEffect.transform.position = pos;
            
            this.showEffect.SetActive( false );
        }
    }

    protected override void Start()
    {
        base.Start();
        stealthModel.StealthObject.SetActive( false );
    }

	protected override void OnCollisionBall( BallController ballController )
	{
        // isVisible stops a second VisibleTask from starting, so later hits do not extend the
        // visible period.
        if( !this.isVisible )
        {
            if( this.showEffect != null ){
                this.showEffect.SetActive( true );
            }

            stealthModel.StealthObject.SetActive( true );
            StartCoroutine( VisibleTask() );
            this.isVisible = true;
        }
	}

    /// <summary>
    /// 可視時間
    /// </summary>
    /// <returns></returns>
    private IEnumerator VisibleTask()
    {
        yield return new WaitForSeconds( stealthModel.VisibleTime );

        stealthModel.StealthObject.SetActive( false );

        if( this.showEffect != null ){
            this.showEffect.SetActive( false );
        }

        if( this.hideEffect != null ){
            this.hideEffect.SetActive( true );
        }

        this.isVisible = false;
    }
}
