/*
 * A menu dialog that adds four buttons of its own to the base dialog and closes through the dialog
 * manager's menu-specific hide. Button subscriptions are added in OnEnable and removed in
 * OnDisable, so each activation has exactly one subscription per button. The four extra buttons
 * call their stored handlers directly, without a sound, an animation check or closing the dialog.
 * Only the inherited positive, negative and neutral buttons go through CallButtonHandler and
 * HideMenuDialog.
 */
using UnityEngine;
using System;

/// <summary>
/// メインメニュー用ダイアログコントローラ
/// </summary>
public class MenuDialogController : DialogController
{
    /// <summary>
    /// 防衛隊表示ボタン
    /// </summary>
    [SerializeField]
    private tk2dButtonPhysics2D fieldAttributeButton;

    /// <summary>
    /// 冒険の書投却ボタン
    /// </summary>
    [SerializeField]
    private tk2dButtonPhysics2D giveUpButton;

    /// <summary>
    /// ダイアログ表示を終わるボタン
    /// </summary>
    [SerializeField]
    private tk2dButtonPhysics2D returnButton;

    /// <summary>
    /// 防衛隊表示ボタンのラベル
    /// </summary>
    [SerializeField]
    private tk2dTextMesh fieldAttributeButtonText;

    /// <summary>
    /// 冒険の書投却ボタンのラベル
    /// </summary>
    [SerializeField]
    private tk2dTextMesh giveUpButtonText;

    /// <summary>
    /// ダイアログ終了ボタンのラベル
    /// </summary>
    [SerializeField]
    private tk2dTextMesh returnButtonText;

    /// <summary>
    /// 番外編タブを覗くボタン
    /// </summary>
    [SerializeField]
    private tk2dButtonPhysics2D helpButton;


    /// <summary>
    /// 防衛隊表示ボタンが押された時のイベント通知ハンドラ
    /// </summary>
    private Action onPressedFieldAttributeButtonHandler;

    /// <summary>
    /// 冒険の書投却ボタンが押された時のイベント通知ハンドラ
    /// </summary>
    private Action onPressedGiveUpButtonHandler;

    /// <summary>
    /// ダイアログ終了ボタンが押された時のイベント通知ハンドラ
    /// </summary>
    private Action onPressedReturnButtonHandler;

    /// <summary>
    /// ヘルプボタンが押された時のイベント通知ハンドラ
    /// </summary>
    private Action onPressedHelpButtonHandler;


    /// <summary>
    /// 初期化
    /// </summary>
    private void OnEnable()
    {
        // All four buttons must be assigned before the object is enabled, because each is
        // dereferenced here.
        this.fieldAttributeButton.ButtonUpEvent += this.OnPressedFieldAttributeButton;
        this.giveUpButton.ButtonUpEvent += this.OnPressedGiveUpButton;
        this.returnButton.ButtonUpEvent += this.OnPressedReturnButton;
        this.helpButton.ButtonUpEvent += this.OnPressedHelpButton;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void OnDisable()
    {
        // Removing the same methods that OnEnable added keeps repeated enable and disable cycles
        // from stacking duplicate calls.
        this.fieldAttributeButton.ButtonUpEvent -= this.OnPressedFieldAttributeButton;
        this.giveUpButton.ButtonUpEvent -= this.OnPressedGiveUpButton;
        this.returnButton.ButtonUpEvent -= this.OnPressedReturnButton;
        this.helpButton.ButtonUpEvent -= this.OnPressedHelpButton;

        // The base class's own disable handling still runs after the unsubscriptions.
        base.OnDisable();
    }

    /// <summary>
    /// メニュー用ダイアログを閉じるため上書き
    /// </summary>
    protected override void CallButtonHandler(Action handler)
    {
        // Drops clicks during an animation as the base does, but the close goes through
        // HideMenuDialog instead of the general Hide.
        if (IsAnimation) {
            return;
        }

        AbstractManager<DialogManager>.GetInstance().HideMenuDialog(() =>
        {
            if (handler != null)
            {
                handler();
            }
        });
    }

    /// <summary>
    /// 防衛隊表示ボタンのセットアップ
    /// </summary>
    public void SetFieldAttributeButton(string text, Action handler, bool isEnable) {
        this.fieldAttributeButtonText.text = text;
        this.onPressedFieldAttributeButtonHandler = handler;
        // Passing false for isEnable hides this button; the label and handler are still stored.
        this.fieldAttributeButton.gameObject.SetActive (isEnable);
    }

    /// <summary>
    /// 冒険の書投却ボタンのセットアップ
    /// </summary>
    public void SetGiveUpButton(string text, Action handler) {
        this.giveUpButtonText.text = text;
        this.onPressedGiveUpButtonHandler = handler;
    }

    /// <summary>
    /// ダイアログ終了ボタンのセットアップ
    /// </summary>
    public void SetReturnButton(string text, Action handler) {
        this.returnButtonText.text = text;
        this.onPressedReturnButtonHandler = handler;
    }

    /// <summary>
    /// ヘルプボタンのセットアップ
    /// </summary>
    public void SetHelpButtonHandler(Action handler) {
        // The help button has no label to set, only a handler.
        this.onPressedHelpButtonHandler = handler;
    }


    /// <summary>
    /// 防衛隊表示ボタンが押されたイベント通知ハンドラ
    /// </summary>
    private void OnPressedFieldAttributeButton(tk2dButtonPhysics2D button) {
        // A null handler makes the press do nothing; the dialog stays open unless the handler
        // closes it.
        if (this.onPressedFieldAttributeButtonHandler != null) {
            this.onPressedFieldAttributeButtonHandler ();
        }
    }

    /// <summary>
    /// 冒険の書投却ボタンが押されたイベント通知ハンドラ
    /// </summary>
    private void OnPressedGiveUpButton(tk2dButtonPhysics2D button) {
        if (this.onPressedGiveUpButtonHandler != null) {
            this.onPressedGiveUpButtonHandler ();
        }
    }

    /// <summary>
    /// ダイアログ終了ボタンが押されたイベント通知ハンドラ
    /// </summary>
    private void OnPressedReturnButton(tk2dButtonPhysics2D button) {
        if (this.onPressedReturnButtonHandler != null) {
            this.onPressedReturnButtonHandler ();
        }
    }

    /// <summary>
    /// ヘルプボタンが押されたイベント通知ハンドラ
    /// </summary>
    private void OnPressedHelpButton(tk2dButtonPhysics2D button) {
        if (this.onPressedHelpButtonHandler != null) {
            this.onPressedHelpButtonHandler ();
        }
    }
}
