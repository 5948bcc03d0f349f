/*
 * Keeps a stamina gauge and a countdown label in step with recovery over time. Current stamina is
 * ServerStamina plus the whole recovery intervals elapsed since LastRecoveryDate, capped at
 * MaxStamina, and it is written back to the player model. The player model calls
 * UpdateLastRecovery through UpdateLastRecoveryDate, and Update recomputes each time another
 * interval completes.
 */
using UnityEngine;

[RequireComponent(typeof(LerpedGauge))]
public class StaminaController : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh remainingText;
	
	private LerpedGauge lerpedGauge;

	private int nowStamina;
	private int healPoint;
	private int prevHealPoint;
	
	private void Awake()
	{
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		playerModel.UpdateLastRecoveryDate = this.UpdateLastRecovery;
		
		this.lerpedGauge = base.gameObject.GetComponent<LerpedGauge>();
	}
	
	private void Start()
	{
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		playerModel.UpdateLastRecoveryDate = this.UpdateLastRecovery;
		
		this.nowStamina = playerModel.NowStamina;
		lerpedGauge.Gauge.SetGaugeValue(this.nowStamina, AbstractManager<PlayerManager>.GetInstance().PlayerModel.MaxStamina);
		this.UpdateLastRecovery();
	}
	
	private void UpdateLastRecovery()
	{
		this.SetNowStamina(false);
	}
	
	private void SetNowStamina(bool isUpdate)
	{
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		long beforeSec = playerModel.GameTimeFromUnixTime - playerModel.LastRecoveryDate;
		
		// Only whole intervals count: with RecoveryTimeFromSec 300 and 650 seconds elapsed, heal
		// is 2. RecoveryTimeFromSec must be non-zero.
		int heal = (int) (beforeSec / playerModel.RecoveryTimeFromSec);
		this.healPoint = heal;
		this.prevHealPoint = heal;
		
		// Stamina already above the maximum is kept as it is rather than recomputed and capped, so
		// over-limit stamina is not lost.
		if (playerModel.MaxStamina < playerModel.NowStamina)
		{
			this.nowStamina = playerModel.NowStamina;
		}
		else
		{
			this.nowStamina = playerModel.ServerStamina + this.healPoint;
			if (playerModel.MaxStamina < this.nowStamina)
			{
				this.nowStamina = playerModel.MaxStamina;
			}
		}
		
		playerModel.NowStamina = this.nowStamina;
		
		lerpedGauge.Gauge.SetGaugeValue(this.nowStamina, playerModel.MaxStamina);
	}
	
	private void Update()
	{
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		
		if (playerModel.MaxStamina == playerModel.NowStamina)
		{
			this.remainingText.text = LocalizedTextManager.GetLocalizedText("STAMINA_MAX_TEXT");
			this.lerpedGauge.Gauge.SetGaugeValue(1, 1);
		}
		else if (playerModel.MaxStamina < playerModel.NowStamina)
		{
			this.remainingText.text = LocalizedTextManager.GetLocalizedText("STAMINA_LIMIT_OVER_TEXT");
			this.lerpedGauge.Gauge.SetGaugeValue(1, 1);
		}
		else
		{
			long beforeSec = playerModel.GameTimeFromUnixTime - playerModel.LastRecoveryDate;
		
			// Seconds left to the next point: with 300-second intervals and 650 seconds elapsed,
			// 300 - 50 = 250, shown as 4:10.
			long remainingSec = playerModel.RecoveryTimeFromSec - beforeSec % playerModel.RecoveryTimeFromSec;
			int remainingMin = (int) (remainingSec/60);
			int remainingOnlySec = (int) (remainingSec%60);
			
			int heal = (int) (beforeSec / playerModel.RecoveryTimeFromSec);
		
			// prevHealPoint holds the last interval count, so a full recompute happens only when a
			// new interval completes and not every frame.
			if (this.prevHealPoint < heal)
			{
				this.SetNowStamina(true);
			}
			this.prevHealPoint = heal;
			
			this.remainingText.text = string.Format("^3{0}:{1:00}", remainingMin, remainingOnlySec);
		}
	}
}
