/*
 * Drives a chucker gimmick. On a ball hit it replays a particle effect and counts KPI totals, and
 * unless the player team is in fever chance time it asks the team to charge energy. SetPlayerTeam
 * subscribes to the team's charge and shoot events. Charge updates a pooled combo display parented
 * to the model's charged text. Shoot flies a power-charger effect from that text to the active
 * card, then fires. OnDestroy removes the subscriptions and returns the combo display to the
 * factory.
 */
using UnityEngine;

public class ChuckerController : GimmickBaseController
{
	protected ChuckerEffectController chuckerEffect;

	private PlayerTeamController playerTeam	= null;

    private ChuckerModel chuckerModel = null;

	private ChuckerComboController chuckerComboController;

    protected override void Awake()
    {
        base.Awake();
        // The cast yields null for any other model type, so this controller relies on being
        // attached by a ChuckerModel.
        chuckerModel = gimmickModel as ChuckerModel;

        //シェーダーデバッグ用Z調整
        //チャージャーをボールより手前、チャージポイントはボールより奥へ
        chuckerModel.transform.SetZ(-0.2f);
        chuckerModel.ChargedText.transform.SetZ(-20.1f);
        //シェーダーデバッグ用Z調整END

        particleObject = GameObject.Instantiate(gimmickModel.EffectPrefab) as GameObject;
        // The effect instance is created once here and reused for every hit; it stays hidden until
        // the first ball arrives.
        chuckerEffect = particleObject.GetComponent<ChuckerEffectController>();
        ResetChuckerEffectPosition(gameObject);
        particleObject.SetActive(false);
	}

    /// <summary>
    /// Re-parents the particle effect under root. Chucker variants call this from their Start with
    /// their moving part so the effect follows that part.
    /// </summary>
    public void ResetChuckerEffectPosition(GameObject root)
    {
        particleObject.AdoptedChild(root);
    }

    protected override void Start()
    {
        base.Start();

		chuckerModel.ChargedText.gameObject.SetActive(true);
		// The combo display is taken from the effect factory rather than instantiated, which is
		// why OnDestroy hands it back with ReleaseComboEffect.
		var comboEffect = EffectFactory.GetInstance().GetComboEffect();
		chuckerComboController = comboEffect.GetComponent<ChuckerComboController>();
		comboEffect.AdoptedChild(chuckerModel.ChargedText);
    }

    public void SetPlayerTeam(PlayerTeamController player)
    {
        playerTeam = player;
        // Both handlers stay registered on the team until OnDestroy removes them.
        player.OnShootChuckerEffect += ShowChargerEvent;
        player.OnChargedChuckerPoint += UpdateCharagedText;
    }

    void OnDestroy()
    {
        // playerTeam is still null when SetPlayerTeam was never called, and then there is nothing
        // to unsubscribe.
        if(playerTeam != null)
        {
            playerTeam.OnShootChuckerEffect -= ShowChargerEvent;
            playerTeam.OnChargedChuckerPoint -= UpdateCharagedText;
        }

		var factory = EffectFactory.GetInstance();
		// The release happens only when both the factory instance and the combo display exist;
		// clearing the field keeps it from running a second time.
		if(factory != null && chuckerComboController != null)
		{
			factory.ReleaseComboEffect(chuckerComboController.gameObject);
			chuckerComboController = null;
		}
	}

    protected override void OnCollisionBall(BallController ball)
    {
        chuckerEffect.gameObject.SetActive(true);
        chuckerEffect.ResetAnimation();

        GameManager.GetInstance().KPI.TotalInChuckerCount++;
        GameManager.GetInstance().KPI.TotalInChuckerCountInTurn++;

        // With no team or during fever chance time, the hit still shows the effect and counts KPI,
        // but it plays no sound and charges no energy.
        if (playerTeam != null && !playerTeam.IsFeverChanceTime())
        {
            SoundManager.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_015_50, false);
            GameManager.GetInstance().KPI.DontChucker = false;
            playerTeam.OnChargeEnergy(ball);
        }
        base.OnCollisionBall(ball);
    }

    private void UpdateCharagedText(int count)
    {
		chuckerComboController.SetCombo(count);
	}

    public void ShowChargerEvent()
    {
        SoundManager.GetInstance().PlaySE(SoundManager.eSETable.SE1216, false);
		MonsterCardController monsterCard = playerTeam.ActiveCard();
		GameObject chargerObject = EffectFactory.GetInstance().GetConvertPower();
		PowerChargerController powerCharger = chargerObject.GetComponent<PowerChargerController>();
		powerCharger.SetSourceAndTarget(chuckerModel.ChargedText, monsterCard.EffectTargetObject);
		// The callback runs once the charge effect finishes: the team fires, and the combo display
		// is then refreshed from whichever card is active at that moment.
		powerCharger.Show(() => {
			playerTeam.Fire();
			monsterCard = playerTeam.ActiveCard();
			chuckerComboController.SetCombo(monsterCard.ChargedEnergy);
		});
	}
}
