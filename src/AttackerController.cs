/*
 * Drives a gimmick that charges the player team when a ball hits it. On a hit it plays its own
 * effect and sends a power effect from itself to the team's target card. The team's energy charge
 * for that ball runs only when the power effect calls back. Awake takes the model and its gauge,
 * and Start builds the hidden effect and zeroes the gauge, so SetPlayerTeam must be called before
 * the first hit.
 */
using UnityEngine;

public class AttackerController : GimmickBaseController
{
	private AttackerModel attacker;
	private PlayerTeamController playerTeam;

	private Animator attackerAnimator;
	/// <summary>
	/// Full-path state hash; SetEnabled(true) plays the animator from this state.
	/// </summary>
	private int attackerStartTag = Animator.StringToHash("Base Layer.AttackerStart");

	private AnimationPlayer attackerEffect;
	private LerpedGauge gauge;

	protected override void Awake()
	{
		base.Awake();
		attacker = gimmickModel as AttackerModel;
		gauge = attacker.LerpedGauge;
	}

	protected override void Start()
	{
		base.Start();

		particleObject = Instantiate(gimmickModel.EffectPrefab) as GameObject;
		particleObject.AdoptedChild(gameObject);
		particleObject.SetActive(false);
		attackerEffect = particleObject.GetComponent<AnimationPlayer>();
		attackerAnimator = GetComponent<Animator>();
		gauge.Gauge.SetGaugeValue (0, 1);
	}

	public void SetPlayerTeam(PlayerTeamController player)
	{
		playerTeam = player;
	}

	public void SetEnabled(bool enable)
	{
		attacker.Collision.SetActive(enable);

		// Disabling also hides every key. Enabling restarts the start animation but does not
		// reveal keys, so ShowKey must show them again.
		if(!enable)
		{
			foreach(var key in attacker.Keys)
				key.SetActive(false);
		}
		else
		{
			attackerAnimator.Play(attackerStartTag);
		}
	}

	public void ResetAttackerGauge()
	{
		gauge.Gauge.SetGaugeValue (0, 1);
	}
	
	public void SetAttackerGauge(float min, float start, float max)
	{
		gauge.StartGaugeAnimation(min, start, max);
	}

	protected override void OnCollisionBall (BallController ballController)
	{
		attackerEffect.gameObject.SetActive(true);
		attackerEffect.RePlay(0);

		var monster = playerTeam.TargetCard();

		var gameObj = AbstractFactory<EffectFactory>.GetInstance().GetConvertPower();
		var effect = gameObj.GetComponent<PowerChargerController>();
		effect.SetSourceAndTarget(gameObject, monster.EffectTargetObject);
		effect.Show(
			() => 
			{
				// Runs as the Show callback, so energy is charged when the power effect finishes,
				// not at the moment of the hit.
				playerTeam.OnChargeEnergy(ballController);
			}
		);

		base.OnCollisionBall(ballController);
	}

	public void ShowKey(int index)
	{
		attacker.Keys[index].SetActive(true);
	}

	public void FeverStart()
	{
		attackerAnimator.SetTrigger("Fever_Start");
		// Both triggers are set together. FeverEnd clears the restart trigger before ending, so a
		// pending restart cannot fire after the end.
		attackerAnimator.SetTrigger("Fever_Restart");
	}

	public void FeverEnd()
	{
		attackerAnimator.ResetTrigger("Fever_Restart");
		attackerAnimator.SetTrigger("Fever_END");
	}

	public void ShowChargedEffect()
	{
		attacker.ChargedEffect.SetActive(true);
	}

	public void HideChargedEffect()
	{
		attacker.ChargedEffect.SetActive(false);
	}
}
