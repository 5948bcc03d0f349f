/*
 * Holds the heal gimmick's hit count, heal amount, respawn delay and hidden object, and attaches
 * its controller on wake. CopyParams copies all four after the base copy.
 */
using UnityEngine;

public class GimmickEnemyTeamHealModel : GimmickBaseModel
{
		public GameObject dummyParent;
		public int Endurance		= 1;
		public int HealPoint		= 500;
		public float RespawnTime	= 5.0f;

		protected override void Awake()
		{
			base.Awake();
			
			gameObject.AddComponent<GimmickEnemyTeamHealController>();
		}

		public override void CopyParams (GimmickBaseModel source)
		{
			base.CopyParams (source);
			GimmickEnemyTeamHealModel copySource = source as GimmickEnemyTeamHealModel;
			Endurance = copySource.Endurance;
			HealPoint = copySource.HealPoint;
			RespawnTime = copySource.RespawnTime;
			dummyParent = copySource.dummyParent;
		}
}
