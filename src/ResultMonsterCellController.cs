/*
 * Plays the experience result for one monster. SetMonster records the starting level, HP and
 * attack and sets the gauge to progress within the current level. The GetExp coroutine splits the
 * gained experience into per-level chunks, animating each on the gauge with LevelUpTask and then
 * applying it with LevelUP, which shows gains since the start, the effect, a sound and an
 * animation when the level rises. Break clears isLoop, which ends the current gauge animation and
 * the loop; whatever is left is then applied in one step and the gauge set to its final state.
 */
using System;
using System.Collections;
using UnityEngine;

public class ResultMonsterCellController : MonoBehaviour
{
	[SerializeField] private UISubViewPrefab iconAndTribe;                  // モンスターアイコン・Rare＋属性アイコンを持つプレハブ
	[SerializeField] protected LerpedGauge expGauge;                        // 獲得経験値の表示に使用するゲージデータ
	[SerializeField] private MonsterLevelupController levelupController;    // レベルアップ時の内容を表示する
	[SerializeField] private GameObject levelUpEffect;                      // レベルアップ時のエフェクト
	[SerializeField] private AnimationPlayer animationPlayer;               // アニメーション再生用
	[SerializeField] private float ResultTime = 0.5f;                       // リザルト表示を行う時間
	[SerializeField] private InventoryMonsterViewController inventoryMonsterViewController;

	protected InventoryModel monster;
	private int startLevel;
	private int startAttack;
	private int startHP;
	private bool isLoop = true;                                             // ループを行わせるかどうか

	private void Start()
	{
		levelUpEffect.SetActive (false);
	}

	public virtual void SetMonster(InventoryModel m)
	{
		monster = m;
		var mic = iconAndTribe.Instance.GetComponent<MonsterIconAndTribeController> ();
		mic.SetMonster (m.Instance);
		startLevel = m.Instance.Level;
		startAttack = m.Instance.MasterStatus.Attack;
		startHP = m.Instance.MasterStatus.HP;

		// 経験値の初期化
		var monsterFactory = AbstractFactory<MonsterFactory> .GetInstance ();
		// 次のレベル到達に必要な経験値全体
		var nextNeedTotalExp = monsterFactory.GetNextLevelTotalExp (monster.MonsterID, monster.Instance.Level + 1);
		// 次のレベル到達大きに必要な経験値
		var remainExp = nextNeedTotalExp - monster.Exp;
		// 経験値ゲージのセット
		var nextMaxExp = monsterFactory.GetNextLevelNeedExp (monster.MonsterID, monster.Instance.Level + 1);
		// Example: 100 needed for the next level with 30 still to go shows 70 of 100.
		expGauge.Gauge.SetGaugeValue (nextMaxExp - remainExp, nextMaxExp);
		inventoryMonsterViewController.SetInventoryMonster (m.Instance);
	}

	/// <summary>
	/// データを演出などを無視して最終状態へ。
	/// </summary>
	public void Break()
	{
		isLoop = false;
	}
	

	/// <summary>
	/// リザルト演出
	/// </summary>
	/// <param name="getExp">Get exp.</param>
	public IEnumerator GetExp(int getExp, Action OnFinish)
	{
		// Clears the effect left from an earlier run.
		levelUpEffect.SetActive (false);
		// 獲得できる経験値
		int totalGetExp = 0;
		
		// ループのスタート
		isLoop = true;
		
		// マスターデータの取得
		MonsterModelMaster master = PlayerManager.GetMonsterMaster (monster.MonsterID);
		
		while (isLoop)
		{
			// 計算上待機することが不要になったので演出が止まる	
			if (getExp <= totalGetExp)
			{
				// All gained experience has been handed out.
				break;
			}
			
			// レベルMAXまでいったら演出は止まりゲージを満タンに
			if (master.PlayeredModel.MaxLevel <= monster.Instance.Level)
			{
                // At maximum level the gauge shows full; any leftover experience is still applied
                // after the loop.
                expGauge.Gauge.SetGaugeValue(1, 1);
                break;
			}

			// 残りの獲得予定経験値
			var restGetExp = getExp - totalGetExp;
			
			// 次のレベルに必要な経験値
			var nextNeedExp = AbstractFactory<MonsterFactory> .GetInstance ()
				.GetNextLevelNeedExp (monster.MonsterID, monster.Instance.Level + 1);
			
			// 次のレベル到達に必要な経験値全体
			var nextNeedTotalExp = AbstractFactory<MonsterFactory> .GetInstance ()
				.GetNextLevelTotalExp (monster.MonsterID, monster.Instance.Level + 1);
			
			// 次のレベル到達大きに必要な経験値
			var remainExp = nextNeedTotalExp - monster.Instance.Exp;
			
			// Example: 250 to give with 80 left to the next level gives a chunk of 80, and the
			// next pass uses the new level's needs.
			var useNextLevelExp = Mathf.Min (remainExp, restGetExp);

			// The first argument is the progress already made within the current level, where the
			// gauge animation starts.
			yield return StartCoroutine (LevelUpTask (nextNeedExp - remainExp, useNextLevelExp, nextNeedExp));
			LevelUP (master, useNextLevelExp);
			
			// 獲得した分の経験値を加算して経験値を調べる処理を繰り返す
			totalGetExp += useNextLevelExp;
			
			yield return 0;
		}
		
		var restAllExp = getExp - totalGetExp;
		// After a normal finish this is 0; after Break or reaching maximum level it is the
		// remainder, applied at once.
		LevelUP (master, restAllExp);
		
		// 次のレベル到達に必要な経験値
		var nextNeedExp2 = AbstractFactory<MonsterFactory> .GetInstance ()
			.GetNextLevelNeedExp (monster.MonsterID, monster.Instance.Level + 1);
		
		// このLV到達に必要な経験値
		var nowLevelNeedTotalExp = AbstractFactory<MonsterFactory> .GetInstance ()
			.GetNextLevelTotalExp (monster.MonsterID, monster.Instance.Level);
		
		// このLVで使用した経験値
		var nowLevelExp = monster.Instance.Exp - nowLevelNeedTotalExp;
		
		// 経験値表示の反映
		expGauge.Gauge.SetGaugeValue (nowLevelExp, nextNeedExp2);
		// OnFinish is called without a null check, so callers must pass one.
		OnFinish ();
	}
	
	/// <summary>
	/// 次のレベルまでの経験値ゲージ演出
	/// </summary>
	private IEnumerator LevelUpTask(int hasExp, int useNextLevelExp, int nextNeedExp)
	{
		float elapsedTime = 0;
		
		// 待機ループ
		while (elapsedTime < ResultTime && isLoop)
		{
			// 経過時間を進める
			elapsedTime += Time.deltaTime;
			
			// 処理割合の作成
			var rate = elapsedTime / ResultTime;
			
			if (1.0f < rate)
			{
				rate = 1f;
			}
			
			// 現在表示する経験値の計算
			var rateExp = (int)(hasExp + useNextLevelExp * rate);
			
			// 経験値ゲージ表示を進める
			var dExp = rateExp;
			expGauge.Gauge.SetGaugeValue (dExp, nextNeedExp);
			
			// 経験値表示分のデータを登録する
			UpdateExp(dExp);
			
			// 待機
			yield return 0;
		}
	}
	
	/// <summary>
	/// 経験値表示分のデータを登録する
	/// モンスター強化画面で使う
	/// </summary>
	/// <param name="dExp">D exp.</param>
	protected virtual void UpdateExp(int dExp)
	{
	}
	
	/// <summary>
	/// レベルアップ処理
	/// </summary>
	/// <param name="exp">Exp.</param>
	protected virtual void LevelUP(MonsterModelMaster master,int exp)
	{
		monster.Exp += exp;

		// 次のレベルに上がれるかチェック
		if(monster.Instance.LevelUp(exp))
		{
			// Gains are measured from the values recorded in SetMonster, so several level-ups in
			// one result show cumulative totals.
			var plusLevel = monster.Instance.Level - startLevel;
			var plusHp = monster.Instance.MasterStatus.HP - startHP;
			var plusAttack = monster.Instance.MasterStatus.Attack - startAttack;
			levelupController.SetParams(plusLevel, plusHp, plusAttack);
			
			// エフェクト
			levelUpEffect.SetActive( true);
			inventoryMonsterViewController.SetInventoryMonster(monster.Instance);
			
			// SE
			AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_016, false);
			
			// アニメーション
			animationPlayer.RePlay(0);
		}
	}
}
