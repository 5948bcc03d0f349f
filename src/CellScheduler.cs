using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// セルを一つずつ順に表示・非表示にするスケジューラ.
/// Scheduling sets the cells; each UpdateCells call, made once a frame by the view, shows (or hides)
/// the next cell and reports whether every cell is done.
/// </summary>
public class CellScheduler : MonoBehaviour
{
	private List<UIScrollCellController> cells = new List<UIScrollCellController>();

	private int index = 0;

	/// <summary>
	/// セルを設定し、startIndexのセルから処理を始める.
	/// </summary>
	public void Scheduling(IEnumerable<UIScrollCellController> cellList, int startIndex = 0)
	{
		this.cells = new List<UIScrollCellController>(cellList);
		this.index = startIndex;
	}

	/// <summary>
	/// 次のセルを表示(isShow)または非表示にする. Returns true once every cell has been done.
	/// </summary>
	public bool UpdateCells(bool isShow = true)
	{
		if (this.index < this.cells.Count)
		{
			UIScrollCellController cell = this.cells[this.index];
			this.index++;

			if (isShow)
			{
				cell.Show();
			}
			else
			{
				cell.Hide();
			}
		}

		return this.cells.Count <= this.index;
	}
}
