/*
 * The inspector's Add menu instantiates count copies of the cell prefab and adds each copy's
 * UIScrollCellController to the scroll view.
 */
using UnityEngine;

public class ScrollTest : MonoBehaviour {

	[SerializeField]
	UIScrollViewController scrollView;
	[SerializeField]
	GameObject cellPrefab;

	[SerializeField]
	int count=2;

	[ContextMenu("Add")]
	public void Create(){
		for(int i=0;i<count;i++){
			GameObject o = Instantiate(cellPrefab) as GameObject;
			UIScrollCellController c = o.GetComponent<UIScrollCellController>();
			scrollView.AddCell(c);
		}
	}
}
