/*
 * Owns one pre-instantiated copy of each dialog prefab and routes show and hide requests to them.
 * Normal dialogs are exclusive: while one is active, further DialogBuilder requests wait on a
 * stack. HideFinish pops and shows the next one after the active dialog finishes hiding. Skill and
 * menu dialogs are tracked by their own flags and are force-hidden when a normal dialog opens. The
 * connection dialog enables a shield collider at once but appears only after a delay, which
 * HideConnectionDialog can cancel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DialogManager : AbstractManager<DialogManager>
{
    public const string LayerName = "Dialog";

	public const int DialogCameraDepth = 45;
	#region Variables

    [SerializeField]
    private Camera dialogCamera;
    [SerializeField]
    private GameObject dialogParent;
    [SerializeField]
    private GameObject normalDialogPrefab;
    [SerializeField]
    private GameObject normalDialogOneLinePrefab;
    [SerializeField]
    private GameObject normalDialogThreeLinePrefab;
    [SerializeField]
    private BoxCollider2D shieldCollider;
    [SerializeField]
    private GameObject skillDialogPrefab;
    [SerializeField]
    private GameObject connectionDialogPrefab;
    [SerializeField]
    private GameObject tutorialDialogPrefab;
    [SerializeField]
    private GameObject menuDialogPrefab;

    /// <summary>
    /// Each controller is fetched once in Awake and reused for every request, so each dialog kind
    /// can show only one instance at a time.
    /// </summary>
    private DialogController normalDialogController;
    private DialogController normalDialogOneLineController;
    private DialogController normalDialogThreeLineController;
    private SkillDialogController skillDialogController;
    /// <summary>
    /// Holds requests that arrive while a normal dialog is active; because it is a stack, the most
    /// recently queued builder is shown first.
    /// </summary>
    private Stack<DialogBuilder> builderStack;
    /// <summary>
    /// Set by ShowDialog and cleared only in HideFinish, so it stays non-null through the hide
    /// animation and new requests keep being queued until then.
    /// </summary>
    private DialogController activeDialogController;
    /// <summary>
    /// Holds the callback passed to Hide until HideFinish runs; a second Hide call before then
    /// replaces it.
    /// </summary>
    private UIViewController.FinishedHideDelegate hideFinishedEvent;
    private ConnectionDialogController connectionDialogController;
    private TutorialDialogController tutorialDialogController;
    private MenuDialogController menuDialogController;

    private DialogBuilder errorBuilder;

    /// <summary>
    /// Checked when the delay coroutine wakes; HideConnectionDialog clears it along with stopping
    /// the coroutine.
    /// </summary>
    private bool connectionDelayRequest;    // 通信中ダイアログを出す処理が要求されている。.
    private bool isShowSkillDialog;         // スキルダイアログが開いているかどうか.

    private bool isShowMenuDialog;          // メニューダイアログが開いているかどうか.
    
    #endregion


    #region Functions

    public bool IsShowSkillDialog
    {
        get { return this.isShowSkillDialog; }
    }

    /// <summary>
    /// メニューダイアログが開いているかどうか.
    /// </summary>
    public bool IsShowMenuDialog
    {
        get { return this.isShowMenuDialog; }
    }

    /// <summary>
    /// Instantiates each dialog prefab once and parents it under dialogParent. Every later show
    /// method reuses these instances, so this must run before any of them.
    /// </summary>
    private void Awake()
    {
        // 通常ダイアログ.
        var instance = Instantiate(normalDialogPrefab) as GameObject;
        instance.AdoptedChild(dialogParent);
        normalDialogController = instance.GetComponent<DialogController>();

        // １行分の通常ダイアログ.
        instance = Instantiate(normalDialogOneLinePrefab) as GameObject;
        instance.AdoptedChild(dialogParent);
        normalDialogOneLineController = instance.GetComponent<DialogController>();

        // ３行分の通常ダイアログ.
        instance = Instantiate(normalDialogThreeLinePrefab) as GameObject;
        instance.AdoptedChild(dialogParent);
        normalDialogThreeLineController = instance.GetComponent<DialogController>();

        // チュートリアルダイアログ
        instance = Instantiate(tutorialDialogPrefab) as GameObject;
        instance.AdoptedChild(dialogParent);
        tutorialDialogController = instance.GetComponent<TutorialDialogController>();


        // スキルダイアログ.
        instance = Instantiate(skillDialogPrefab) as GameObject;
        instance.AdoptedChild(dialogParent);
        skillDialogController = instance.GetComponent<SkillDialogController>();

        // 通信中ダイアログ.
        instance = Instantiate(connectionDialogPrefab) as GameObject;
        connectionDialogController = instance.GetComponent<ConnectionDialogController>();
        instance.AdoptedChild(dialogParent);

        // メニューダイアログ.
        instance = Instantiate(menuDialogPrefab) as GameObject;
        menuDialogController = instance.GetComponent<MenuDialogController>();
        instance.AdoptedChild(dialogParent);

        // スタックに積まれたりしたダイアログを表示するための、各要素データ.
        builderStack = new Stack<DialogBuilder>();

        // 表示している通常ダイアログの状態
        activeDialogController = null;
    }

    /// <summary>
    /// ダイアログを表示する画面表示する;
    /// </summary>
    /// <param name="builder"></param>
    public void ShowDialog(DialogBuilder builder, bool showOption = false)
    {
        // While a dialog is up the request is only stored. The showOption argument is not kept, so
        // a queued builder is later shown by HideFinish with options disabled.
        if (activeDialogController != null)
        {
            builderStack.Push(builder);
            return;
        }

        // Opening a normal dialog forces any open skill or menu dialog away; their flags are not
        // changed here.
        if (isShowSkillDialog)
        {
            skillDialogController.EnforcedHide();
        }

        if (isShowMenuDialog)
        {
            menuDialogController.EnforcedHide();
        }

        // 16.20140718 ダイアログメッセージの改行数に応じてダイアログを出す
        int bBr   = (builder.Message.Length - builder.Message.Replace("<br>", string.Empty).Length) / 4;
        // Each "<br>" removed shortens the message by 4 characters and each "\n" by 1, so the
        // divisions give occurrence counts; for "A<br>B\nC" both bBr and bCrLf are 1.
        int bCrLf = (builder.Message.Length - builder.Message.Replace("\n", string.Empty).Length) / 1;

        int brCount = bBr + bCrLf;
        // A total of 0 or 1 picks the one-line layout, 2 or 3 the three-line layout, and 4 or more
        // keeps the default normal dialog; "A<br>B\nC" totals 2 and gets the three-line layout.
        DialogController dca = this.normalDialogController;
        if (brCount <= 1)
        {
            dca = this.normalDialogOneLineController;
        }
        else if (brCount <= 3)
        {
            dca = this.normalDialogThreeLineController;
        }

        // The type, texts, handlers, camera and extension are all applied before Show, so the
        // dialog appears already filled in.
        dca.SetDialogEnabled(builder.DialogType);
        dca.SetTitle(builder.TitleText);
        {
            dca.SetMessage(builder.Message);
        }

        dca.SetPositiveButton(builder.PositiveText, builder.PositiveHandler);
        dca.SetNegativeButton(builder.NegativeText, builder.NegativeHandler);
        dca.SetNeutralButton(builder.NeutralText, builder.NeutralHandler);
        dca.SetCamera(dialogCamera);
        dca.SetExtension(builder.ExtensionPrefab, tk2dBaseSprite.Anchor.LowerCenter);
        dca.Show(null);
        // Marked active right after Show, so any ShowDialog call from here on is queued.
        activeDialogController = dca;

        if (showOption == true)
        {
            activeDialogController.EnableOption();
        }
        else
        {
            activeDialogController.DisableOption();
        }

        // ダイアログの初期設定を行った後に、処理を差し込みたい場合に実行する;
        if (builder.OnFinishSetupHandler != null)
        {
            // Runs last, after the option state is set, so the handler sees the dialog in its
            // final state.
            builder.OnFinishSetupHandler(activeDialogController);
        }
    }

    /// <summary>
    /// ダイアログを非表示にする.
    /// 非表示になっていないときは、削除する.
    /// </summary>
    /// <returns></returns>
    public void Hide(UIViewController.FinishedHideDelegate hideFinish)
    {
        // Does nothing when no normal dialog is active, and the callback is then never called.
        if (activeDialogController != null)
        {
            this.hideFinishedEvent = hideFinish;

            activeDialogController.Hide(HideFinish);
        }
    }

    /// <summary>
    /// Runs when the active dialog's hide animation finishes. The controller is reset and the
    /// active slot cleared before the stored callback runs, so a ShowDialog call from that callback
    /// displays at once. In that case the builder popped below finds a dialog active and is pushed
    /// back onto the stack.
    /// </summary>
    private void HideFinish()
    {
        activeDialogController.Reset();
        activeDialogController = null;

        // MessageBoxController側で設定したイベントを実行.
        if (this.hideFinishedEvent != null)
        {
            this.hideFinishedEvent();
        }
        this.hideFinishedEvent = null;

        // スタックが積まれていたら、ダイアログを開く.
        if (0 < builderStack.Count)
        {
            // Shows at most one queued builder per hide; the rest wait for the hides that follow.
            ShowDialog(builderStack.Pop());
        }
    }

    /// <summary>
    /// スキルダイアログを表示する.
    /// </summary>
    /// <param name="data"></param>
    public void ShowSkillDialog(DialogBuilder builder, int manaCount, MonsterController monster)
    {
        // The title is the monster's skill name, or the localized SKILL_NONE text when the monster
        // has no skill.
        if (monster.Status.SkillInstance != null)
        {
            skillDialogController.SetTitle(monster.Status.SkillInstance.Name);
        }
        else
        {
            skillDialogController.SetTitle(LocalizedTextManager.GetLocalizedText("SKILL_NONE"));
        }
        skillDialogController.SetMessage(builder.Message);
        skillDialogController.SetPositiveButton(builder.PositiveText, builder.PositiveHandler);
        skillDialogController.SetNegativeButton(builder.NegativeText, builder.NegativeHandler);
        skillDialogController.SetNeutralButton(builder.NeutralText, builder.NeutralHandler);
        skillDialogController.SetManaText(manaCount);
        skillDialogController.SetCamera(dialogCamera);
        skillDialogController.SetMemberData(monster);

        // ダイアログが１種類か２種類かで、OKボタンの位置を調節する.
        if (string.IsNullOrEmpty(builder.PositiveText))
        {
            // A null or empty PositiveText selects the Positive layout; any other text selects the
            // Double layout.
            skillDialogController.SetDialogEnabled(DialogBuilder.eDialogType.Positive);
        }
        else
        {
            skillDialogController.SetDialogEnabled(DialogBuilder.eDialogType.Double);
        }

        skillDialogController.Show(null);

        // Set only after Show; ShowDialog reads this flag to force the dialog away.
        isShowSkillDialog = true;
    }

    /// <summary>
    /// スキルダイアログを非表示にする.
    /// </summary>
    /// <param name="finishedHide"></param>
    public void HideSkillDialog(UIViewController.FinishedHideDelegate finishedHide)
    {
        skillDialogController.Hide(() =>
        {
            if (finishedHide != null)
            {
                finishedHide();
            }

            // Cleared after the caller's callback, so IsShowSkillDialog is still true inside that
            // callback.
            isShowSkillDialog = false;
        });
    }

    /// <summary>
    /// 通信中ダイアログを表示する.
    /// 通信が終わるまで表示し続ける.
    /// </summary>
    public void ShowConnectionDialog(float delay)
    {
        // Same as the two-argument overload, using the default title text.
        ShowConnectionDialog(delay, "通信中...");
    }
    public void ShowConnectionDialog(float delay, string _title)
    {
        // The shield collider is enabled immediately, before the delayed dialog appears, and stays
        // on until HideConnectionDialog.
        this.shieldCollider.enabled = true;

        connectionDialogController.SetDelay();
        connectionDelayRequest = true;

        connectionDialogController.SetTitle(_title);

        // If the connection finishes within delay seconds, HideConnectionDialog stops this
        // coroutine and the dialog never appears.
        StartCoroutine(DelayConnectionDialog(delay));
    }

    public void SetConnectionDialogProgress(int now, int max)
    {
        connectionDialogController.SetProgress(now, max);
    }

    private IEnumerator DelayConnectionDialog(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Skips showing the dialog when the request was withdrawn during the wait.
        if (connectionDelayRequest == true)
        {
            connectionDialogController.ShowDialog(null, delay);
        }
    }

    /// <summary>
    /// チュートリアルダイアログを表示する.
    /// </summary>
    /// <param name="_container"></param>
    public void ShowTutorialDialog(PrefabContainer _container, UIViewController.FinishedShowDelegate _showFinish)
    {
        tutorialDialogController.SetContainer(_container);
        tutorialDialogController.Show(_showFinish);
    }

    /// <summary>
    /// 通信中ダイアログを非表示にする.
    /// </summary>
    /// <returns></returns>
    public void HideConnectionDialog(UIViewController.FinishedHideDelegate hideFinish = null)
    {
        // 遅延ダイアログ表示を制御する.
        StopAllCoroutines();
        // StopAllCoroutines above stops every coroutine running on this DialogManager, not only
        // the connection delay. Clearing the flag as well keeps any waiting delay from showing the
        // dialog.
        connectionDelayRequest = false;

        this.shieldCollider.enabled = false;

        // Hide is requested even when the delay never showed the dialog. Once the hide completes,
        // the object is deactivated and then the caller's callback runs.
        connectionDialogController.Hide(() =>
        {
            connectionDialogController.gameObject.SetActive(false);

            if (hideFinish != null)
            {
                hideFinish.Invoke();
            }
        });
    }

    /// <summary>
    /// メニューダイアログを表示する.
    /// </summary>
    /// <param name="builder"></param>
    /// <param name="onPressedFieldAttribute"></param>
    /// <param name="onPressedGiveUp"></param>
    /// <param name="isEnableFieldAttributeButton"></param>
    public void ShowMenuDialog(DialogBuilder builder
                                            , Action onPressedFieldAttribute
                                            , Action onPressedGiveUp
                                            , Action OnPressedReturn
                                            , Action onPressedHelp
                                            , string fieldAttributeButtonText
                                            , string giveUpButtonText
                                            , string returnButtonText
                                            , bool isEnableFieldAttributeButton)
    {
        // Every part of the shared menu controller is set on each call, overwriting values from a
        // previous opening.
        menuDialogController.SetTitle(builder.TitleText);
        menuDialogController.SetMessage(builder.Message);
        menuDialogController.SetCamera(dialogCamera);
        menuDialogController.SetFieldAttributeButton(fieldAttributeButtonText, onPressedFieldAttribute, isEnableFieldAttributeButton);
        menuDialogController.SetGiveUpButton(giveUpButtonText, onPressedGiveUp);
        menuDialogController.SetReturnButton(returnButtonText, OnPressedReturn);
        menuDialogController.SetHelpButtonHandler(onPressedHelp);
        menuDialogController.Show(null);

        // Like the skill dialog flag, this is set after Show and read by ShowDialog.
        isShowMenuDialog = true;
    }

    /// <summary>
    /// メニューダイアログを非表示にする.
    /// </summary>
    /// <param name="finishedHide"></param>
    public void HideMenuDialog(UIViewController.FinishedHideDelegate finishedHide)
    {
        menuDialogController.Hide(() =>
        {
            if (finishedHide != null)
            {
                finishedHide();
            }

            // Cleared after the caller's callback, so IsShowMenuDialog is still true inside it.
            isShowMenuDialog = false;
        });
    }

    #endregion
}
