/*
 * Fever-type drop that heals nothing and shows no effects. Its rate is 0, its rank is always 0,
 * and it goes back to the pool through ReleaseFeverObject.
 */
using UnityEngine;

public class DropFeverController : DropItemController
{
	protected override void Awake()
	{
		base.Awake();
		// アイテムなどの消去で使用するので、唯一のKEYタグを変更しておく
		this.tag = "KEY";
	}

	protected override void SetHealRate() { healRate = 0; }
	
	protected override void Release() 
	{
		var factory = AbstractFactory<GimmickFactory>.GetInstance();
		if(factory != null)
			factory.ReleaseFeverObject(gameObject);
	}

	protected override int GetRank(int rate)
	{
		return 0;
	}

	public override void ShowEffects()
	{
	}
}
