/*
 * Builds monster models and enemy objects, and computes experience totals. BuildEnemyMonster
 * assembles a root object with an EnemyController, an HP bar chosen by size, and a graphic taken
 * from DungeonFactory's preloaded list or a dummy. The exp methods turn a level into a gamma rate,
 * then into a total through GammaHelper, using the master's level cap, exp gamma and max exp.
 * SetThinkScripts fills a think array from the master's script entries.
 */
using UnityEngine;

public class MonsterFactory : AbstractFactory<MonsterFactory> {
	
	[SerializeField] UnityEngine.GameObject dummyMonsterPrefab;
	
    public MonsterModel BuildMonsterModel (int monsterID, int exp, int plus, int bp, int skillRank, int attributeLevel) {

        MonsterModelMaster mm = PlayerManager.GetMonsterMaster(monsterID);    

        MonsterModel monsterModel = MonsterModel.Factory(mm, exp, plus, bp, skillRank, attributeLevel);

        return monsterModel;
    }

    public EnemyController BuildEnemyMonster (EnemyModel status, int teamIndex) {
		GameObject monster = new GameObject( "Monster_" +  status.ID );
		monster.transform.Reset();
        EnemyController mc = monster.AddComponent<EnemyController>();
		// HPBars is indexed by size minus one, so size 1 takes HPBars[0]; sizes must stay within 1
		// to HPBars.Length.
		GameObject obj = Instantiate( MonsterHPBarFactory.GetInstance().HPBars[(int)status.Size-1] ) as GameObject;
		LerpedGauge monsterGauge = obj.GetComponent<LerpedGauge>();
		obj.transform.parent = monster.gameObject.transform;
        EnemyOptionController eoc = obj.GetComponent <EnemyOptionController >();
        mc.SetEnemyTurnController(eoc);
        {
            // Takes the first entry whose key equals the enemy ID and removes it from the shared
            // list, so each preloaded graphic goes to one enemy only. A second enemy with the same
            // ID gets a later match or the dummy.
            var data = AbstractFactory<DungeonFactory>.GetInstance().LoadedMonsterPrefabs;
            GameObject loadObj = null;
            for( int i=0; i<data.Count; ++i){
                if( data[i].Key == status.ID ){
                    loadObj = data[i].Value;
                    data.RemoveAt(i);
                    break;
                }
            }
            if (loadObj == null) {
                loadObj = Instantiate(dummyMonsterPrefab) as GameObject;
            }
            // The graphic is attached before Initialize and made active only after it.
            mc.SetMonsterGraphic(loadObj);
            mc.Initialize (status, monsterGauge, teamIndex, MonsterController.eSide.Enemy);
            loadObj.SetActive ( true );
        }
        return mc;
    }

    public int GetNextLevelTotalExp (int monsterID, int nextLevel) {
        MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster (monsterID);
        float gammaRate = GammaHelper.GetGammaRate (nextLevel, monsterMaster.PlayeredModel.MaxLevel);
        int exp = GammaHelper.GetGammaValue (gammaRate, monsterMaster.PlayeredModel.ExpGamma, monsterMaster.PlayeredModel.MaxExp);
        return exp;
    }

    /// <summary>
    /// Same calculation as the ID overload, but the master is passed in instead of looked up.
    /// </summary>
    public int GetNextLevelTotalExp (MonsterModelMaster monsterMaster, int nextLevel) {

        float gammaRate = GammaHelper.GetGammaRate(nextLevel, monsterMaster.PlayeredModel.MaxLevel);
        int exp = GammaHelper.GetGammaValue(gammaRate, monsterMaster.PlayeredModel.ExpGamma, monsterMaster.PlayeredModel.MaxExp);
        return exp;
    }

    public int GetNextLevelNeedExp (int monsterID, int nextLevel) {
        // Level 1 needs nothing. Otherwise the result is the total for nextLevel minus the total
        // for nextLevel - 1; e.g. totals of 250 and 100 give 150.
        if (nextLevel == 1) { return 0; }

        MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster (monsterID);

        float lastGammaRate = GammaHelper.GetGammaRate (nextLevel - 1, monsterMaster.PlayeredModel.MaxLevel);
        float gammaRate = GammaHelper.GetGammaRate (nextLevel, monsterMaster.PlayeredModel.MaxLevel);
        int lastExp = GammaHelper.GetGammaValue (lastGammaRate, monsterMaster.PlayeredModel.ExpGamma, monsterMaster.PlayeredModel.MaxExp);
        int exp = GammaHelper.GetGammaValue (gammaRate, monsterMaster.PlayeredModel.ExpGamma, monsterMaster.PlayeredModel.MaxExp);
        return exp - lastExp;
    }

    public void SetThinkScripts (int monsterID, out EnemyThink[] thinks) {
        MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster( monsterID );

        // Slot i mirrors master entry i, so at most ten entries fit. Entries with an ID of 1 or
        // less, and IDs for which EnemyThink.Factory returns null, leave their slots null.
        thinks = new EnemyThink[10];
        EnemyThinkScriptMaster[] scriptMasters = monsterMaster.EnemyModel.ThinkScriptMasters;
        for (int i=0;i<scriptMasters.Length;i++) {
            if ( scriptMasters[i].ID <= 1 ) continue;
            thinks[i] = EnemyThink.Factory( scriptMasters[i].ID );
            if ( thinks[i] != null ) {
                thinks[i].Initialize( scriptMasters[i] );
            }
        }
    }
}
