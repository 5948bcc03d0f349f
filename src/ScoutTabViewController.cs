/*
 * Wraps one scout view inside a tab, gives it the tab controller on Start, and forwards show and
 * hide to it.
 */
using UnityEngine;

public class ScoutTabViewController : UITabViewController
{
    [SerializeField]
    private UISubViewPrefab scoutView;

    private ScoutViewController scoutViewController;

    protected override void Awake()
    {
        this.scoutViewController = this.scoutView.Instance.GetComponent<ScoutViewController>();
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        this.scoutViewController.SetTabController(this.tabController);
    }

    public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        // The caller's finished callback is handed to the scout view, so that view signals when
        // showing is complete.
        this.scoutViewController.Show(finishedEvent, 0);
    }

    public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
        // The empty HideUpdate override below leaves HideFinish to this callback, which runs after
        // the scout view has hidden.
        this.scoutViewController.Hide(delegate
        {
            this.HideFinish();
        }, 0);
    }

    protected override void HideUpdate(float deltaTime)
    {
    }
}
