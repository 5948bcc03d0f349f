using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// UI 管理用スタック
/// </summary>
public class UINavigationController : MonoBehaviour
{

	/// <summary>
	/// The active view controller.
	/// </summary>
	private UIViewController activeViewController;

	/// <summary>
	/// ビューコントローラを格納するスタック
	/// </summary>
	private Stack<UIViewController> viewStack = new Stack<UIViewController>();

	/// <summary>
	/// Gets the active view controller.
	/// </summary>
	/// <value>The active view controller.</value>
	public UIViewController ActiveViewController
	{
		get{ return this.activeViewController; }
	}


	/// <summary>
	/// Sets the root.
	/// 追加処理
	/// </summary>
	/// <param name="rootView">Root view.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
    public void SetRoot( UIViewController rootView, bool isShow = true )
	{
		this.activeViewController = rootView;

		if( isShow )
		{
            // Does not clear viewStack; pushed views remain beneath the new root.
            this.activeViewController.Show(null, 0);
		}
	}


	/// <summary>
	/// 最初のビューから追加する処理
	/// </summary>
	/// <param name="view">View.</param>
	/// <param name="showFinish">Show finish.</param>
    public void Push(UIViewController view, UIViewController.FinishedShowDelegate showFinish = null, int hashTag = 0)
	{
		if( this.activeViewController != null )
		{
			// The swap happens only in the hide-finished callback, so the active controller still
			// points to the old view until Hide completes.
			this.activeViewController.Hide(
				delegate()
				{
					this.viewStack.Push( activeViewController );
					this.activeViewController = view;
					// Only the deferred path forwards hashTag; with no active view, 0 is passed
					// instead.
					this.activeViewController.Show( showFinish, hashTag );
				}
                , 0
			);
		}
		else
		{
			this.activeViewController = view;
			this.activeViewController.Show( showFinish, 0 );
		}
	}


	/// <summary>
	/// ビュー画面を戻す
	/// </summary>
	public void Pop()
	{
		// With an empty stack Pop does nothing, so the root view cannot be popped.
		if( 0 < this.viewStack.Count )
		{
			this.activeViewController.Hide( delegate()
			{
					this.activeViewController = this.viewStack.Pop();
					this.activeViewController.Show( null, 0 );
			}
                , 0
            );
		}
	}


	/// <summary>
	/// ビュースタックの数を返す
	/// </summary>
	/// <returns>The count.</returns>
	public int ViewCount()
	{
		return this.viewStack.Count;
	}


	/// <summary>
	/// Clears the stack.
	/// </summary>
	public void ClearStack()
	{
		// Clears references only and does not hide any view.
		this.activeViewController = null;
		this.viewStack.Clear ();
	}
}
