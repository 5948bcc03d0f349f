/*
 * Lets the player type a nine-digit friend ID on a numeric keyboard and look that user up. The
 * player's own ID is shown as a grouped number derived from their UID. A valid closed keyboard
 * value is stored as raw text, and Retry converts it with GameDefines.GetFriendId and posts a
 * user-info request. On success, any returned friend is handed to the check view, which then
 * opens. Show and hide complete on their first update, with no animation.
 */
using UnityEngine;

public class FriendRequestViewController : UIConnectionViewController {

    [SerializeField]
    private tk2dTextMesh userIdText;

    [SerializeField]
    private tk2dButtonPhysics2D searchButton;

    [SerializeField]
    private tk2dTextMesh friendIdText;

    [SerializeField]
    private tk2dButtonPhysics2D friendIdArea;

    [SerializeField]
    private SoftwareKeyboard keyboard;

    [SerializeField]
    private UISubViewPrefab friendRequestCheckPrefab;

    private FriendRequestCheckViewController friendRequestCheckController;
    /// <summary>
    /// Keeps the last accepted ID as unformatted digits, so it can be parsed again and passed back
    /// to the keyboard as its starting text.
    /// </summary>
    private string inputText = string.Empty;
    protected override void Awake() {
        friendRequestCheckController = friendRequestCheckPrefab.Instance.GetComponent<FriendRequestCheckViewController>();
        searchButton.ButtonDownEvent += OnPressedSearchButton;
        friendIdArea.ButtonDownEvent += OnTappedInputArea;
        keyboard.OnClosedKeyboardEvent = OnClosedKeyboard;
        // A formatted nine-digit ID such as 123,456,789 is 11 characters, which fits under this
        // limit.
        friendIdText.maxChars = 12;
        base.Awake();
    }

    private void OnPressedSearchButton(tk2dButtonPhysics2D button) {
        Retry();
    }

    private void OnTappedInputArea(tk2dButtonPhysics2D button) {
        Debug.Log("tapped");
        keyboard.Open(TouchScreenKeyboardType.NumberPad, inputText);
    }
    /// <summary>
    /// Empty text is ignored and keeps the previous ID. Otherwise the value must be exactly nine
    /// characters and parse as an int. For example, "000012345" parses to 12345, and the
    /// "000,000,000" format shows it as "000,012,345", restoring the leading zeros.
    /// </summary>
    private void OnClosedKeyboard(string text) {   
        if(!string.IsNullOrEmpty(text)) {
            if(text.Length == 9) {
                int tmp;
                if(int.TryParse(text, out tmp)) {
                    inputText = text;
                    friendIdText.text = string.Format("{0:000,000,000}", tmp);
                } else {
                    ShowError(LocalizedTextManager.GetLocalizedText("FRIEND_REQUEST_ID_NOT_NUMBER"));
                }
            } else {
                ShowError(LocalizedTextManager.GetLocalizedText("FRIEND_REQUEST_ID_NOT_LENGTH"));
            }
        }
    }

    private void ShowError(string msg) {
        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(msg);
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null);
        DialogManager.GetInstance().ShowDialog(builder);
    }
    /// <summary>
    /// The own-ID label stays empty unless both the player manager and its player model exist.
    /// </summary>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
        userIdText.text = string.Empty;
        PlayerManager manager = PlayerManager.GetInstance();
        if(manager != null) {
            PlayerModelMaster model = manager.PlayerModel;
            if(model != null) {
                int fakeId = GameDefines.GetFakeId(manager.UserData.UID);
                userIdText.text = string.Format("{0:000,000,000}", fakeId);
            }
        }
        friendIdText.text = string.Empty;
        base.Show(finishedEvent, hashTag);
    }

    protected override void ShowUpdate(float deltaTime) {
        ShowFinish();
    }

    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
        base.Hide(finishedEvent, hashTag);
    }

    protected override void HideUpdate(float deltaTime) {
        HideFinish();
    }

    /// <summary>
    /// If no ID has been accepted yet, inputText is empty, TryParse fails and a not-a-number dialog
    /// is shown instead of posting.
    /// </summary>
    protected override void Retry() {
        int result;
        if(int.TryParse(inputText, out result)) {
            // The typed number is converted before it is sent, so the request carries
            // GetFriendId's result, not the displayed digits.
            result = GameDefines.GetFriendId(result);
            GetUserInfoPost post = new GetUserInfoPost();
            post.SetFriendId(result);
            post.OnReceivedResponseEvent = OnReceivedPostResult;       
            WWWPost(post, post);
        } else {
            LocalizedTextManager manager = LocalizedTextManager.GetInstance();
            DialogBuilder builder = new DialogBuilder();
            builder.SetMessage(manager.GetText("FRIEND_REQUEST_CONNECTION_ID_NOT_NUMBER"));
            builder.SetPositiveButton(manager.GetText("OK_TEXT"),null);
            DialogManager.GetInstance().ShowDialog(builder);
        }
    }
    /// <summary>
    /// When Friends is null, no dialog is shown and the check view stays closed.
    /// </summary>
    protected override void Success(WWWReceivedBaseModel received) {
        GetUserInfoReceived userInfo = received as GetUserInfoReceived;
        if(userInfo.Friends != null) {
            friendRequestCheckController.SetFriend(userInfo.Friends);
            friendRequestCheckController.Show(null);
        }
    }
    /// <summary>
    /// Has no body, so nothing runs when this view cancels.
    /// </summary>
    protected override void Cancel() {
        
    }
}
