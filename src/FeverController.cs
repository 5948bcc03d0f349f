using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fever system of the player team. Breaking drop boxes fills the fever stock; once it
/// reaches FeverThreshold the system stands by, and at the end of the player's turn a fever
/// chance starts: fever keys drop from the attacker onto free spawn points and the player gets
/// chance balls; each key broken lights one on the attacker. Breaking every key starts fever
/// time, a run of player-only turns that lasts FeverTime seconds plus the ExtendFeverTime of both
/// teams, while the attacker takes balls. When the chance or the fever closes,
/// OnCloseFeverSystemHandler runs.
/// </summary>
public class FeverController : MonoBehaviour
{
	/// <summary>
	/// Stock needed for a fever chance.
	/// </summary>
	public const int DefaultFeverThreshold = 30;

	/// <summary>
	/// Seconds of fever time before extensions.
	/// </summary>
	public const float FeverTime = 15.0f;

	/// <summary>
	/// Balls given for a fever chance.
	/// </summary>
	public const int FeverChanceBallCount = 5;

	/// <summary>
	/// A box charges one point more for each box broken before it in the same turn, up to this
	/// many points.
	/// </summary>
	public const int MaxChargeBonus = 3;

	/// <summary>
	/// Runs when a fever chance or fever time closes.
	/// </summary>
	public Action OnCloseFeverSystemHandler;

	/// <summary>
	/// Number of balls still in play on the field.
	/// </summary>
	public Func<int> GetRemainingBallCount;

	private PlayerTeamController playerTeam;
	private EnemyTeamController enemyTeam;
	private AttackerController attacker;

	private int feverStockCount;
	private int feverThreshold = DefaultFeverThreshold;
	private bool isFeverStandby;
	private bool isFeverChanceTime;
	private bool isFeverTime;
	private bool isBonusFever;
	private int chargeBonus;
	private float remainingFeverTime;
	private Coroutine feverTask;
	private readonly List<DropFeverController> feverKeys = new List<DropFeverController>();
	private int breakedKeyCount;

	/// <summary>
	/// Stock needed for a fever chance.
	/// </summary>
	public int FeverThreshold
	{
		get { return feverThreshold; }
	}

	/// <summary>
	/// True while the stock is full and a fever chance waits for the end of the turn.
	/// </summary>
	public bool IsFeverStandby
	{
		get { return isFeverStandby; }
	}

	public void SetPlayerTeamController(PlayerTeamController team)
	{
		playerTeam = team;
		playerTeam.OnChargeFeverPoint = ChargeFeverPoint;
		playerTeam.OnAddFeverThreshold = AddFeverThreshold;
	}

	public void SetEnemyTeamController(EnemyTeamController team)
	{
		enemyTeam = team;
	}

	public void SetAttackerController(AttackerController attackerController)
	{
		attacker = attackerController;
	}

	public int FeverStockCount()
	{
		return feverStockCount;
	}

	/// <summary>
	/// Stock against the threshold, from 0 to 1.
	/// </summary>
	public float GetFeverStockRate()
	{
		return Mathf.Clamp01((float)feverStockCount / feverThreshold);
	}

	public bool IsFeverChanceTime()
	{
		return isFeverChanceTime;
	}

	public bool IsFeverTime()
	{
		return isFeverTime;
	}

	/// <summary>
	/// True when a fever chance is to start at the end of this turn.
	/// </summary>
	public bool IsChallengeFever()
	{
		return isFeverStandby && !isFeverChanceTime && !isFeverTime;
	}

	/// <summary>
	/// Restores the stock, the threshold and the standby state of a saved game.
	/// </summary>
	public void GameRecovery(GameTemporaryMaster temporary)
	{
		if (0 < temporary.Fever.FeverThreshold)
		{
			feverThreshold = temporary.Fever.FeverThreshold;
		}
		int before = feverStockCount;
		feverStockCount = Mathf.Clamp(temporary.Fever.FeverPoint, 0, feverThreshold);
		isFeverStandby = temporary.Fever.IsStandby || feverThreshold <= feverStockCount;
		ShowGauge(before);
	}

	/// <summary>
	/// A broken drop box charges the stock: the box's chain bonus in this turn plus the active
	/// card's AppendChargeFeverCount, never less than nothing.
	/// </summary>
	public void ChargeFromBreakedBox()
	{
		chargeBonus = Math.Min(MaxChargeBonus, chargeBonus + 1);
		int charge = chargeBonus;
		MonsterCardController card = playerTeam.ActiveCard();
		if (card != null)
		{
			charge += card.StatusFactor.AppendChargeFeverCount;
		}
		ChargeFeverPoint(Math.Max(0, charge));
	}

	/// <summary>
	/// Adds to the stock (a negative charge takes away), kept within 0 and the threshold.
	/// </summary>
	public void ChargeFeverPoint(int charge)
	{
		int before = feverStockCount;
		feverStockCount = Mathf.Clamp(feverStockCount + charge, 0, feverThreshold);
		UpdateStandby();
		ShowGauge(before);
	}

	/// <summary>
	/// Raises (or lowers) the stock needed, never below 1.
	/// </summary>
	public void AddFeverThreshold(int append)
	{
		int before = feverStockCount;
		feverThreshold = Math.Max(1, feverThreshold + append);
		feverStockCount = Math.Min(feverStockCount, feverThreshold);
		UpdateStandby();
		ShowGauge(before);
	}

	/// <summary>
	/// The chain bonus of broken boxes starts over each turn.
	/// </summary>
	public void ResetBonus()
	{
		chargeBonus = 0;
	}

	/// <summary>
	/// Starts the fever chance: the stock is spent, the keys drop from source onto free spawn
	/// points and the player gets the chance balls. The turn ends when every key is broken or the
	/// balls are spent and gone from the field.
	/// </summary>
	public void LetsFeverChanceTime(GameObject source, SpawnPointsController spawnController)
	{
		isFeverChanceTime = true;
		isFeverStandby = false;
		int before = feverStockCount;
		feverStockCount = 0;
		ShowGauge(before);

		feverKeys.Clear();
		breakedKeyCount = 0;
		int keyCount = Math.Max(1, attacker.GetComponent<AttackerModel>().Keys.Length);
		for (int i = 0; i < keyCount; i++)
		{
			SpawnPoint point = spawnController.GetPoint();
			if (point == null)
			{
				break;
			}
			GameObject keyObject = AbstractFactory<GimmickFactory>.GetInstance().GetFeverObject();
			keyObject.SetActive(true);
			DropFeverController key = keyObject.GetComponent<DropFeverController>();
			key.Show(source, point, playerTeam, false);
			key.OnReleaseEvent = (DropItemController item) =>
			{
				spawnController.AddPoints(point);
			};
			feverKeys.Add(key);
		}

		playerTeam.AppendBallCount(FeverChanceBallCount);
		playerTeam.Unlock();

		StartCoroutine(FeverChanceTask());
	}

	/// <summary>
	/// Starts fever time for a bonus round; it lasts until Finish.
	/// </summary>
	public void BonusFever()
	{
		isBonusFever = true;
		StartFever();
	}

	/// <summary>
	/// Pauses the fever time, as between waves.
	/// </summary>
	public void StopFeverTask()
	{
		if (feverTask != null)
		{
			StopCoroutine(feverTask);
			feverTask = null;
		}
	}

	/// <summary>
	/// Resumes the fever time paused by StopFeverTask.
	/// </summary>
	public void ReplayFeverTask()
	{
		if (isFeverTime && !isBonusFever && feverTask == null)
		{
			feverTask = StartCoroutine(FeverTimeTask());
		}
	}

	/// <summary>
	/// Ends a fever chance or fever time at once; the keys left on the field go away. With
	/// isNotify the close is reported through OnCloseFeverSystemHandler.
	/// </summary>
	public void Finish(bool isNotify)
	{
		StopAllCoroutines();
		feverTask = null;
		ReleaseKeys();
		bool wasRunning = isFeverTime || isFeverChanceTime;
		if (isFeverTime)
		{
			attacker.FeverEnd();
		}
		isFeverTime = false;
		isBonusFever = false;
		isFeverChanceTime = false;
		remainingFeverTime = 0f;
		if (wasRunning)
		{
			attacker.SetEnabled(false);
		}

		if (isNotify && OnCloseFeverSystemHandler != null)
		{
			OnCloseFeverSystemHandler();
		}
	}

	private void StartFever()
	{
		isFeverTime = true;
		attacker.SetEnabled(true);
		attacker.FeverStart();
		remainingFeverTime = FeverTime + GetExtendFeverTime();
		StopFeverTask();
		if (!isBonusFever)
		{
			feverTask = StartCoroutine(FeverTimeTask());
		}
	}

	/// <summary>
	/// Fever time added by the statuses of the living monsters of both teams.
	/// </summary>
	private float GetExtendFeverTime()
	{
		float extend = 0f;
		foreach (MonsterController mc in playerTeam.AlivedMonsterList)
		{
			extend += mc.StatusFactor.ExtendFeverTime;
		}
		if (enemyTeam != null)
		{
			foreach (MonsterController mc in enemyTeam.AlivedMonsterList)
			{
				extend += mc.StatusFactor.ExtendFeverTime;
			}
		}
		return extend;
	}

	private IEnumerator FeverTimeTask()
	{
		while (0f < remainingFeverTime)
		{
			yield return 0;
			remainingFeverTime -= Time.deltaTime;
		}
		feverTask = null;
		Finish(true);
	}

	/// <summary>
	/// Lights a key on the attacker for each key broken since the last look.
	/// </summary>
	private void CountBreakedKeys()
	{
		int count = 0;
		foreach (DropFeverController key in feverKeys)
		{
			if (key.Endurance <= 0)
			{
				count++;
			}
		}
		while (breakedKeyCount < count)
		{
			attacker.ShowKey(breakedKeyCount);
			breakedKeyCount++;
		}
	}

	private IEnumerator FeverChanceTask()
	{
		yield return StartCoroutine(ShowTutorial(TutorialManager.eGameTutorialStep.FeverChance));

		// The chance lasts while keys are left and the player can still shoot.
		CountBreakedKeys();
		while (breakedKeyCount < feverKeys.Count && CanShootChanceBall())
		{
			yield return 0;
			CountBreakedKeys();
		}
		// Balls not shot are taken back, then the balls in play finish their run.
		playerTeam.ConsumeBall(playerTeam.RemainingBallCount);
		while (0 < GetRemainingBallCount())
		{
			yield return 0;
			CountBreakedKeys();
		}

		bool isSuccess = 0 < feverKeys.Count && feverKeys.Count <= breakedKeyCount;
		ReleaseKeys();
		isFeverChanceTime = false;
		if (isSuccess)
		{
			AbstractManager<GameManager>.GetInstance().KPI.FeverCount++;
			StartFever();
			yield return StartCoroutine(ShowTutorial(TutorialManager.eGameTutorialStep.FeverSuccess));
		}
		else
		{
			attacker.SetEnabled(false);
			yield return StartCoroutine(ShowTutorial(TutorialManager.eGameTutorialStep.FeverFailed));
		}

		if (OnCloseFeverSystemHandler != null)
		{
			OnCloseFeverSystemHandler();
		}

		// The player's turn that the chance held back ends now.
		if (playerTeam.OnEndTurnEvent != null)
		{
			playerTeam.OnEndTurnEvent();
		}
	}

	private bool CanShootChanceBall()
	{
		MonsterCardController card = playerTeam.ActiveCard();
		bool canShoot = card != null && !card.IsDead() && !card.IsStun;
		return canShoot && playerTeam.IsRemainningBall();
	}

	/// <summary>
	/// Keys still on the field go back to the pool.
	/// </summary>
	private void ReleaseKeys()
	{
		foreach (DropFeverController key in feverKeys)
		{
			if (key.gameObject.activeSelf)
			{
				key.DestroyGimmick();
			}
		}
		feverKeys.Clear();
	}

	private void UpdateStandby()
	{
		if (isFeverChanceTime || isFeverTime)
		{
			return;
		}
		isFeverStandby = feverThreshold <= feverStockCount;
	}

	private void ShowGauge(int before)
	{
		if (attacker == null)
		{
			return;
		}
		attacker.SetAttackerGauge(feverStockCount, before, feverThreshold);
		if (isFeverStandby)
		{
			attacker.ShowChargedEffect();
		}
		else
		{
			attacker.HideChargedEffect();
		}
	}

	private IEnumerator ShowTutorial(TutorialManager.eGameTutorialStep step)
	{
		TutorialManager tutorial = AbstractManager<TutorialManager>.GetInstance();
		if (tutorial.IsAchievedGameTutorial(step) || playerTeam.Tutorial == null)
		{
			yield break;
		}
		tutorial.AchieveGameTutorial(step);
		SequenceMessageModelExMaster message = playerTeam.Tutorial.GetSequenceMessage(step);
		yield return StartCoroutine(playerTeam.Tutorial.ShowUpperText(message));
	}
}
