using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 品質設定を管理するマネージャー. Holds every QualityLevel that started, so the level can be changed later.
/// </summary>
public class QualityManager : AbstractManager<QualityManager>
{
	private List<QualityLevel> qualityList = new List<QualityLevel>();

	/// <summary>
	/// 品質設定の対象に加える.
	/// </summary>
	public void AddList(QualityLevel quality)
	{
		this.qualityList.Add(quality);
	}
}
