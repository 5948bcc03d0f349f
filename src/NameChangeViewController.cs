/*
 * Lets the player enter a new name through a software keyboard, checks it locally and sends it
 * with UserRenamePost. On success it stores the name in the player model, saves, and pops the
 * page. The keyboard's close event feeds OnInputName, which keeps at most 10 characters.
 * OnPressedSend then chooses between a warning dialog and the request based on the kept text. Show
 * resets the text and the placeholder label each time the page opens.
 */
using UnityEngine;

public class NameChangeViewController : UIConnectionViewController
{
    [SerializeField]
    private tk2dButtonPhysics2D inputButton;

    [SerializeField]
    private tk2dButtonPhysics2D sendButton;

    [SerializeField]
    private tk2dTextMesh inputNameText;

    private SoftwareKeyboard keyboard;

    private string inputText = string.Empty;

    protected override void Awake()
    {
        // The keyboard component is added at runtime, and its close event feeds OnInputName.
        this.keyboard = gameObject.AddComponent<SoftwareKeyboard>();
        this.keyboard.OnClosedKeyboardEvent = this.OnInputName;

        this.inputButton.ButtonPressedEvent += OnPressedKeyboard;
        this.sendButton.ButtonPressedEvent += OnPressedSend;

        base.Awake();
    }

    override protected void Start()
    {
        base.Start();
        // The navigation controller is found among the parents after base.Start, so Success can
        // pop this page.
        this.navigationController = this.gameObject.GetComponentInParent<UINavigationController>();
    }

    void OnInputName(string name)
    {
        // Null or empty input keeps the previous name. Example: a 12-character entry keeps its
        // first 10 characters, while a 4-character entry stays whole.
        if (!string.IsNullOrEmpty(name))
        {
            var max = Mathf.Min(name.Length, 10);
            this.inputText = name.Substring(0, max);
            this.inputNameText.text = name.Substring(0, max);
        }
    }

    void OnPressedKeyboard(tk2dButtonPhysics2D button)
    {
        // Opens with the current text, so editing continues from the last entry.
        this.keyboard.Open(TouchScreenKeyboardType.ASCIICapable, this.inputText);
    }

    void OnPressedSend(tk2dButtonPhysics2D button)
    {
        // Checks run in order: empty text first, then a true result from NameChecker.CheckName
        // shows the NG word dialog, then a length from 1 to 10 sends the request.
        if (string.IsNullOrEmpty(this.inputText))
        {
            // 通信なし
            var builder = new DialogBuilder();
            builder.SetMessage(LocalizedTextManager.GetLocalizedText("NOT_INPUT_NAME"));
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"));
            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
        }
        else if (NameChecker.CheckName(this.inputText))
        {
            // 通信なし
            var builder = new DialogBuilder();
            builder.SetMessage(LocalizedTextManager.GetLocalizedText("NG_WORD"));
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"));
            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
        }
        else if (1 <= this.inputText.Length && this.inputText.Length <= 10)
        {
            // 通信通す(途中でダイアログ→遷移はUI定義的に難しい)
            if (!this.IsAnimation)
            {
                this.Retry();
            }
        }
        else
        {
            var builder = new DialogBuilder();
            builder.SetMessage(LocalizedTextManager.GetLocalizedText("INPUT_NAME_LENGTH"));
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"));
            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
        }
    }

    protected override void Retry()
    {
        var post = new UserRenamePost();
        post.SetName(this.inputText);
        post.OnReceivedResponseEvent = this.OnReceivedPostResult;
        this.WWWPost(post, post);
    }

    protected override void Cancel()
    {
    }

    protected override void Success(WWWReceivedBaseModel received)
    {
        // UserRenameAPI.html
        var result = received as UserRenameReceived;
        // Stores the text entered locally, not a value from the response, then saves.
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.Name = this.inputText;
        AbstractManager<PlayerManager>.GetInstance().Save();

        // 遷移
        this.navigationController.Pop();
    }

    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        // 入力内容を初期化
        this.inputText = string.Empty;
        this.inputNameText.text = LocalizedTextManager.GetLocalizedText("INPUT_NAME_DEFAULT_TEXT");

        base.Show(finishedEvent, hashTag);
        this.ShowFinish();
    }

    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
        this.HideFinish();
    }
}
