/*
 * A helper monster card that collects charge up to six points and shows it in a row of six cost
 * slots filled from the right. An inactive helper that reaches its standby cost becomes active
 * again after half a second. Attacking, resetting, trading or returning clears the charge. Trade
 * turns the card into a support card, which hides the cost display and ignores further charge.
 * Each state change ends with Reflesh so the icons match the fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HelperMonsterCardController : MonsterCardController
{
	public const int MaxCost = 6;

	public const int DefaultHelperAttackCost = 1;

	public const int DefaultHelperStandbyCost = 3;

	[SerializeField]
	private GameObject[] costBases;

	[SerializeField]
	private GameObject[] costInners;

	[SerializeField]
	private GameObject activeIcon;

	[SerializeField]
	private GameObject deactiveIcon;

	[SerializeField]
	private GameObject costRoot;

	private int helperAttackCost = DefaultHelperAttackCost;

	private int helperStandbyCost = DefaultHelperStandbyCost;

	private int chargedHelperCost;

	private bool isActive = true;

	private bool isSupport;

	private bool isHelp;

	private int tradeCardIndex = -1;

	public int ChargedHelperCost
	{
		get
		{
			return chargedHelperCost;
		}
	}

	public bool IsSupport
	{
		get
		{
			return isSupport;
		}
	}

	public bool IsActive
	{
		get
		{
			return isActive;
		}
	}

	public int TradeCardIndex
	{
		get
		{
			return tradeCardIndex;
		}
	}

	public bool IsHelp
	{
		get
		{
			return isHelp;
		}
	}

	protected override void Start()
	{
		base.Start();
		Reflesh();
	}

	public override void GameRecovery(GameTemporaryMaster temporary)
	{
		isSupport = temporary.Player.HelperIsSupport;
		isActive = temporary.Player.HelperIsActive;
		tradeCardIndex = temporary.Player.HelperTradeIndex;
		isHelp = temporary.Player.HelperIsHelp;
		chargedHelperCost = temporary.Player.HelperChargedCost;
		base.GameRecovery(temporary);
		Reflesh();
	}

	/// <summary>
	/// Redraws the icons and slots from the fields. Active with attack cost 1 and charge 1: bases
	/// 0–4 are hidden, base 5 is shown and inner 5 is lit. Inactive with standby cost 3 and charge
	/// 2: bases 3–5 are shown and inners 3–4 are lit.
	/// </summary>
	private void Reflesh()
	{
		if (isActive)
		{
			activeIcon.SetActive(true);
			deactiveIcon.SetActive(false);
			attackEffectController.SetContainerColor(Color.white);
		}
		else
		{
			activeIcon.SetActive(false);
			deactiveIcon.SetActive(true);
			attackEffectController.SetContainerColor(Color.gray);
		}
		if (IsDead() || isSupport)
		{
			GameObject[] array = costBases;
			foreach (GameObject gameObject in array)
			{
				gameObject.SetActive(false);
			}
			array = costInners;
			foreach (GameObject gameObject2 in array)
			{
				gameObject2.SetActive(false);
			}
			costRoot.SetActive(false);
			return;
		}
		costRoot.SetActive(true);
		// The slot count comes from the active flag: the attack cost when active, otherwise the
		// standby cost.
		int num = ((!isActive) ? helperStandbyCost : helperAttackCost);
		for (int j = 0; j < 6; j++)
		{
			if (j < 6 - num)
			{
				costBases[j].SetActive(false);
			}
			else
			{
				costBases[j].SetActive(true);
			}
			costInners[j].SetActive(false);
		}
		int num2 = 6 - num;
		for (int k = 0; k < chargedHelperCost; k++)
		{
			// Charge can exceed the visible slots. For example, offset 5 with charge 6 would reach
			// index 6, so it is skipped.
			if (k + num2 < costInners.Length)
			{
				costInners[k + num2].SetActive(true);
			}
		}
	}

	public void Charge(int _chargeCost)
	{
		if (!isSupport)
		{
			// The charge is capped at six, the same value as MaxCost.
			chargedHelperCost = Mathf.Min(chargedHelperCost + _chargeCost, 6);
			if (IsDead())
			{
				activeIcon.SetActive(false);
			}
			else if (!isActive && helperStandbyCost <= chargedHelperCost)
			{
				// Reaching the standby cost while inactive schedules reactivation rather than
				// applying it at once.
				StartCoroutine(WaitChargeEffect());
			}
			Reflesh();
		}
	}

	private IEnumerator WaitChargeEffect()
	{
		yield return new WaitForSeconds(0.5f);
		// Reactivation is dropped if the team is about to be wiped out.
		if (playerTeamController != null && playerTeamController.IsWillAnnihilation())
		{
			yield break;
		}
		Standby();
	}

	public void Standby()
	{
		isActive = true;
		chargedHelperCost = 0;
		Reflesh();
	}

	public void TryHelp()
	{
		isHelp = false;
	}

	/// <summary>
	/// The helper can attack only when it is not pending death, holds at least the attack cost and
	/// is active.
	/// </summary>
	public bool IsStandby()
	{
		if (IsWillDeterminateDead())
		{
			return false;
		}
		if (chargedHelperCost < helperAttackCost)
		{
			return false;
		}
		if (!isActive)
		{
			return false;
		}
		return true;
	}

	public void Attack()
	{
		MonsterStatusAttackValue monsterStatusAttackValue = new MonsterStatusAttackValue();
		chargedHelperCost = 0;
		Reflesh();
	}

	public bool Help(PlayerTeamController _player)
	{
		if (!isActive)
		{
			return false;
		}
		if (isSupport)
		{
			return false;
		}
		isHelp = true;
		return true;
	}

	/// <summary>
	/// After the base swap, the card adopts the partner's team index and records it as the trade
	/// index.
	/// </summary>
	public override void Trade(MonsterCardController _card)
	{
		base.Trade(_card);
		isHelp = false;
		isSupport = true;
		teamIndex = _card.GetTeamIndex();
		tradeCardIndex = teamIndex;
		chargedHelperCost = 0;
		AbstractManager<GameManager>.GetInstance().KPI.SupportCount++;
		Reflesh();
	}

	public void Reset()
	{
		chargedHelperCost = 0;
		Reflesh();
	}

	/// <summary>
	/// Goes back to inactive and non-support, so Reflesh shows the standby cost slots.
	/// </summary>
	public void Return()
	{
		chargedHelperCost = 0;
		isActive = false;
		isHelp = false;
		isSupport = false;
		Reflesh();
	}
}
