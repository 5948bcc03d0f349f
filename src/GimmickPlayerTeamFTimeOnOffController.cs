/*
 * Polls the player team's fever state every frame and shows the ON object during fever and the OFF
 * object otherwise, switching only when that state changes.
 */
using UnityEngine;

public class GimmickPlayerTeamFTimeOnOffController : GimmickBaseController {
	private GimmickPlayerTeamFTimeOnOffModel playerModel;
	/// <summary>
	/// Last state applied; it starts false, so both objects keep their scene state until fever
	/// first begins.
	/// </summary>
	private bool isChange;
	private System.Func<bool> isFeverFunc;
	//-------------
	protected override void Start () 
	{
		base.Start();
		playerModel = gimmickModel as GimmickPlayerTeamFTimeOnOffModel;
		isFeverFunc = playerTeam.IsFeverTime;
	}
	//------
	void Update()
	{
		if(isFeverFunc())
		{
			if(!isChange)	OnOffChange();
		}
		else
		{
			if(isChange)	OnOffChange();
		}
	}
	//------
	void OnOffChange()
	{
		isChange = !isChange;
		if(isChange)
		{
			playerModel.ONObject.SetActive(true);
			playerModel.OFFObject.SetActive(false);
		}
		else
		{
			playerModel.ONObject.SetActive(false);
			playerModel.OFFObject.SetActive(true);
		}
	}

}
