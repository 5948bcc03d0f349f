/*
 * Keeps one view per tab prefab, instantiated when first needed, and switches between them. Awake
 * sizes the view arrays, falls back to this object as the parent, and creates either every tab or
 * those listed in defaultCreateList. Select hides the current tab after creating the target and
 * waiting a frame, then, in the hide callback, updates the selected index and shows the new tab's
 * top page. Selecting the current tab instead returns it to its top page.
 */
using UnityEngine;
using System.Collections;

public class UITabController : MonoBehaviour
{
	public int BootTabIndex;
	public GameObject[] TabPrefabs;
	public GameObject TabParent;
	
	[SerializeField]
	private int[] defaultCreateList;

	protected GameObject[] mTabViews;
	protected int mSelectedTabIndex;
	protected UITabViewController[] uiTabViewControllers;
	protected bool allCreated = false;
	
	public virtual void Awake()
	{
		mTabViews = new GameObject[TabPrefabs.Length];
		uiTabViewControllers = new UITabViewController[TabPrefabs.Length];

		var parent = TabParent;

		if (parent == null)
		{
			parent = this.gameObject;
			TabParent = parent;
		}
	
		// The boot index is clamped into the prefab range, so an out-of-range BootTabIndex opens
		// the nearest end tab.
		mSelectedTabIndex = Mathf.Clamp(BootTabIndex, 0, TabPrefabs.Length - 1);

		if (allCreated)
		{
			for (int i = 0; i < TabPrefabs.Length; i++)
			{
				CreateActiveTab(i);
			}
		}
		else
		{ 
			if(defaultCreateList != null)
			foreach (var index in defaultCreateList)
			{
				CreateActiveTab(index);
			}
		}
	}

	private void CreateActiveTab(int index)
	{
		// An index that already has a view, or whose prefab is null, is skipped, so repeated calls
		// instantiate each tab at most once; the prefab must carry a UITabViewController.
		if (mTabViews[index] == null && TabPrefabs[index] != null)
		{
			mTabViews[index] = Instantiate(TabPrefabs[index]) as GameObject;
			// The tab is parented to TabParent, which Awake falls back to this object when it is
			// unassigned.
			mTabViews[index].AdoptedChild(TabParent);
			mTabViews[index].SetActive(true);
			var tab = mTabViews[index].GetComponent<UITabViewController>();
			tab.tabShowFinishedEvent = OnFinishedShowTabPage;
			uiTabViewControllers[index] = tab;
			tab.SetTabController(this);
		}
	}

	/// <summary>
	/// 新しくタブが表示される場合のコールバック
	/// </summary>
	protected virtual void OnFinishedShowTabPage()
	{
	}
	
	/// <summary>
	/// タブを切り替える
	/// </summary>
	public virtual void ChangeTab()
	{
		if (!allCreated)
		{
			CreateActiveTab(mSelectedTabIndex);
		}


		uiTabViewControllers[mSelectedTabIndex].ShowTabTopPage();
	}
	public void OnTabBack(int tagID)
	{
		// tagID is unused; the back action pops the selected tab's own navigation stack.
		uiTabViewControllers[mSelectedTabIndex].Pop();
	}

	/// <summary>
	/// 新しいタブを選択する
	/// </summary>
	/// <param name="index"></param>
	public virtual void Select(int index)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1218);
		if (index == mSelectedTabIndex)
		{
			uiTabViewControllers[mSelectedTabIndex].BackToTop();
		}
		else
		{
			StartCoroutine(ChangeTab(index));
		}
	}

	private IEnumerator ChangeTab(int index)
	{
		// The outgoing tab is captured first, because mSelectedTabIndex changes only inside the
		// hide callback.
		var tab = uiTabViewControllers[mSelectedTabIndex];
		CreateActiveTab(index);
		// 一フレーム待たないと生成したばかりの場合、Show後のactiveが正しく呼ばれないかもしれない
		yield return 0;
		tab.Hide(() => {
			mSelectedTabIndex = index;
			ChangeTab();
		}, 0);
	}
}
