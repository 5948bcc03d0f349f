/*
 * Fills a scroll view with one pooled monster cell for each monster master the player holds, and
 * hands every cell back to pool 1 on hide. The cells list carries the instances from Show to Hide.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionViewController : UIViewController {

	[SerializeField]
	private UIScrollViewController scrollView;

	[SerializeField]
	private Camera renderCamera;

	[SerializeField]
	private AnimatorPlayer animatorPlayer;

	/// <summary>
	/// Holds every cell added in Show so that Hide can return exactly those objects to the pool.
	/// </summary>
	private List<UIScrollCellController> cells = new List<UIScrollCellController>();

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show(finishedEvent, hashTag);

		var poolManager = AbstractManager<PoolManager>.GetInstance();
		var monsters = AbstractManager<PlayerManager>.GetInstance().GetMonsterMasters();
		foreach(var m in monsters) {
			var monsterInstance = poolManager.GetPoolingObject(1);
			var monsterCell = monsterInstance.GetComponent<MonsterCellController>();
			monsterCell.SetRenderCamera(renderCamera);
			// Each cell gets a model built at the master's MaxLevel with Rare + 1 as the rarity
			// argument, so a master with Rare 2 is built with 3.
			var monster = MonsterModel.Factory(m, m.PlayeredModel.MaxLevel, m.Rare + 1);
			monsterCell.SetMonster(monster);
			cells.Add(monsterCell);
			scrollView.AddCell(monsterCell);
		}
	}

	/// <summary>
	/// Returns the cells to pool 1 and finishes at once, so the screen can be left.
	/// </summary>
	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide(finishedEvent, hashTag);
		scrollView.RemoveAll();
		foreach(var cell in cells) {
			AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(1, cell.gameObject);
		}
		// Emptying the list stops a later Hide from returning the same objects to the pool a
		// second time.
		cells.Clear();
		HideFinish();
	}
}
