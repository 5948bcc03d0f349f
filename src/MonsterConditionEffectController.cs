/*
 * Shows one status icon per condition category (attack, defence, special) and a shared status
 * effect for a list of runtime conditions. SetStatus first hides everything. For each category
 * present, it enables that category's icon, with the infinity marker on when any condition of that
 * category is permanent. It then shows the effect if any category was found. The effect object is
 * built once, from EffectType, on its first show; after that only its root is toggled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonsterConditionEffectController : MonoBehaviour
{
	[SerializeField]
	private GameObject effectRoot;

	[SerializeField]
	private GameObject attackIcon;

	[SerializeField]
	private GameObject attackInfinityIcon;

	[SerializeField]
	private GameObject defenseIcon;

	[SerializeField]
	private GameObject defenseInfinityIcon;

	[SerializeField]
	private GameObject specialIcon;

	[SerializeField]
	private GameObject specialInfinityIcon;

	/// <summary>
	/// Created lazily by ShowEffect and kept afterwards; hiding only deactivates effectRoot and
	/// never destroys this instance.
	/// </summary>
	private GameObject effectInstance;

	/// <summary>
	/// Read only when the effect instance is first built, so a later change does not alter an
	/// effect that already exists.
	/// </summary>
	public EffectFactory.eStatusEffectType EffectType
	{
		get;
		set;
	}

	public void SetStatus(List<RuntimeStatusCondition> statusList)
	{
		this.HideAllIcons();
		this.HideEffect();
		bool hasAttack = statusList.Any((RuntimeStatusCondition a) => a.Statistics.Category == eStatusCategory.Attack);
		// Example: one non-permanent and one permanent attack condition give the attack icon with
		// its infinity marker on.
		bool isAttackPermanent = statusList.Any((RuntimeStatusCondition a) => a.Statistics.Category == eStatusCategory.Attack && RequireEndStage.IsPermanent(a.EndComponent));
		if (hasAttack)
		{
			this.ShowIcon(this.attackIcon, this.attackInfinityIcon, isAttackPermanent);
		}
		bool hasDefence = statusList.Any((RuntimeStatusCondition a) => a.Statistics.Category == eStatusCategory.Defence);
		bool isDefencePermanent = statusList.Any((RuntimeStatusCondition a) => a.Statistics.Category == eStatusCategory.Defence && RequireEndStage.IsPermanent(a.EndComponent));
		if (hasDefence)
		{
			this.ShowIcon(this.defenseIcon, this.defenseInfinityIcon, isDefencePermanent);
		}
		bool hasSpecial = statusList.Any((RuntimeStatusCondition a) => a.Statistics.Category == eStatusCategory.Special);
		bool isSpecialPermanent = statusList.Any((RuntimeStatusCondition a) => a.Statistics.Category == eStatusCategory.Special && RequireEndStage.IsPermanent(a.EndComponent));
		if (hasSpecial)
		{
			this.ShowIcon(this.specialIcon, this.specialInfinityIcon, isSpecialPermanent);
		}
		if (hasAttack || hasDefence || hasSpecial)
		{
			this.ShowEffect();
		}
	}

	private void ShowIcon(GameObject iconObject, GameObject infinityIcon, bool isPermanent)
	{
		MeshRenderer component = iconObject.GetComponent<MeshRenderer>();
		if (component != null)
		{
			component.enabled = true;
		}
		// Enumerating a Transform visits only direct children, so renderers deeper down keep their
		// state.
		foreach (Transform transform in iconObject.transform)
		{
			MeshRenderer component2 = transform.GetComponent<MeshRenderer>();
			if (component2 != null)
			{
				component2.enabled = true;
			}
		}
		// Set after the children loop, so the infinity marker follows isPermanent even if it is
		// one of those children.
		MeshRenderer component3 = infinityIcon.GetComponent<MeshRenderer>();
		if (component3 != null)
		{
			component3.enabled = isPermanent;
		}
	}

	public void HideAllIcons()
	{
		// Infinity markers are hidden here only if they are children of these icon objects.
		this.HideIcon(this.attackIcon);
		this.HideIcon(this.defenseIcon);
		this.HideIcon(this.specialIcon);
	}

	private void HideIcon(GameObject iconObject)
	{
		MeshRenderer component = iconObject.GetComponent<MeshRenderer>();
		if (component != null)
		{
			component.enabled = false;
		}
		foreach (Transform transform in iconObject.transform)
		{
			MeshRenderer component2 = transform.GetComponent<MeshRenderer>();
			if (component2 != null)
			{
				component2.enabled = false;
			}
		}
	}

	public void ShowEffect()
	{
		if (this.effectInstance == null)
		{
			this.effectInstance = AbstractFactory<EffectFactory>.GetInstance().GetStatusEffect(this.EffectType);
			this.effectInstance.AdoptedChild(this.effectRoot);
			this.effectInstance.SetActive(true);
		}
		this.effectRoot.SetActive(true);
	}

	public void HideEffect()
	{
		this.effectRoot.SetActive(false);
	}

	public void SetEffectRootPosition(Vector3 position)
	{
		this.effectRoot.transform.position = position;
	}
}
