/*
 * Sets each banner cell's Size to 4.8 wide, overriding base setup.
 */
using UnityEngine;

public class HomeBannerCellController : UIScrollCellController
{
	protected override void Awake()
	{
		base.Awake();
		Size = new Vector2(4.8f, 0f);
	}
}
