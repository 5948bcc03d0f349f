/*
 * Shows a chosen friend in a sub-view cell and asks the player to confirm a friend request.
 * SetFriend fills the cell, and Show plays animator state 0, while Hide plays state 1. The state
 * checker's finished callback is pointed at the matching finish method before each animation
 * plays. Confirming posts the request for the shown user, and a success dialog then hides the
 * view; declining hides it directly.
 */
using UnityEngine;

public class FriendRequestCheckViewController : UIConnectionViewController {

    [SerializeField]
    private UISubViewPrefab friendCell;

    [SerializeField]
    private tk2dButtonPhysics2D positiveButton;

    [SerializeField]
    private tk2dButtonPhysics2D negativeButton;

    private FriendCellController friendCellController;

    private AnimatorPlayer animatorPlayer;

    private AnimatorStateChecker stateChecker;

    /// <summary>
    /// Looks up the cell controller from the sub-view prefab instance before base.Awake runs, so it
    /// is ready before any SetFriend or Show call.
    /// </summary>
    protected override void Awake() {
        animatorPlayer = gameObject.GetComponent<AnimatorPlayer>();
        stateChecker = gameObject.GetComponent<AnimatorStateChecker>();
        positiveButton.ButtonPressedEvent += OnPressedPositive;
        negativeButton.ButtonPressedEvent += OnPressedNegative;
        friendCellController = friendCell.Instance.GetComponent<FriendCellController>();
        base.Awake();
    }

    /// <summary>
    /// Must be called before Retry, which reads the user ID from the friend stored here.
    /// </summary>
    public void SetFriend(FriendMaster friend) {
        friendCellController.SetFriendData(friend);
    }

    /// <summary>
    /// The checker callback is set before the animation starts, so the end of state 0 reaches
    /// ShowFinish and not a stale hide callback.
    /// </summary>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
        friendCellController.gameObject.SetActive(true);
        friendCellController.Show();
        base.Show(finishedEvent, hashTag);
        stateChecker.OnFinishedEvent = OnFinishedShow;
        animatorPlayer.Play(0);
    }

    private void OnFinishedShow() {
        ShowFinish();
    }

    /// <summary>
    /// The callback is switched to OnFinishedHide before state 1 plays, so the animation's end
    /// completes the hide.
    /// </summary>
    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
        stateChecker.OnFinishedEvent = OnFinishedHide;
        animatorPlayer.Play(1);
        base.Hide(finishedEvent, hashTag);
    }

    private void OnFinishedHide() {
        HideFinish();
    }

    private void OnPressedPositive(tk2dButtonPhysics2D button) {
        Retry();
    }
    private void OnPressedNegative(tk2dButtonPhysics2D button) {
        Cancel();
    }

    /// <summary>
    /// Also reached from the positive button, so each press sends a new request for the friend
    /// currently in the cell.
    /// </summary>
    protected override void Retry() {
        RequestFriendPost post = new RequestFriendPost();
        post.SetRequestTargetUserId(friendCellController.Friend.UserId);
        post.OnReceivedResponseEvent = OnReceivedPostResult;
        WWWPost(post, post);
    }
    /// <summary>
    /// Closing the success dialog with its OK button hides this view; until then the view stays
    /// shown.
    /// </summary>
    protected override void Success(WWWReceivedBaseModel received) {
        LocalizedTextManager manager = LocalizedTextManager.GetInstance();
        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(manager.GetText("FRIEND_REQUEST_SUCCESS"));
        builder.SetPositiveButton(manager.GetText("OK_TEXT"), () => {
            Hide(null);
        });
        DialogManager.GetInstance().ShowDialog(builder);
    }
    protected override void Cancel() {
        Hide(null);
    }
}
