/*
 * Drives a modal dialog with one, two or three button layouts, a title, a message, an optional
 * extra object and a slot for dialog-specific prefab content. Awake connects every layout's
 * buttons to the same three click methods. Each click method plays a sound and passes the stored
 * positive, negative or neutral handler to CallButtonHandler. CallButtonHandler hides the dialog
 * through the dialog manager and runs the handler from the hide callback. Show starts the fade-in
 * and sets the time scale to zero; Hide plays the fade-out, and HideTask restores the time scale,
 * destroys the extension and hides the option object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// ダイアログのコントローラ
/// </summary>
public class DialogController : UIViewController
{
    #region EDITOR
    [SerializeField]
    private DialogButtonLayout singleLayout;

    [SerializeField]
    private DialogButtonLayout doubleLayout;

    [SerializeField]
    private DialogButtonLayout tripleLayout;

    [SerializeField]
    private GameObject optionObject;

    [SerializeField]
    private GameObject extensionParent;

    #endregion

    #region CONSTS

    protected const float FadeTime = 0.2f;
    protected const float FadeFactor = 0.2f;
    #endregion

    #region フィールド

    /// <summary>
    /// タイトルTextMesh
    /// </summary>
    public tk2dTextMesh TitleText;

    /// <summary>
    /// 肯定ボタンのラベルのリスト
    /// </summary>
    public List<tk2dTextMesh> PositiveText;

    /// <summary>
    /// 否定ボタンのラベルのリスト
    /// </summary>
    public List<tk2dTextMesh> NegativeText;

    /// <summary>
    /// 中立ボタンのラベルのリスト
    /// </summary>
    public List<tk2dTextMesh> NeutralText;

    /// <summary>
    /// 本文TextMesh
    /// </summary>
    public tk2dTextMesh MessageText;

    /// <summary>
    /// ButtonHandler Delegate
    /// </summary>
    private Action onClickPositiveButtonHandler;

    /// <summary>
    /// ButtonHandler Delegate
    /// </summary>
    private Action onClickNegativeButtonHandler;

    /// <summary>
    /// ButtonHandler Delegate
    /// </summary>
    private Action onClickNeutralButtonHandler;

    #endregion

    #region フィールド

    /// <summary>
    /// 固有録のPrefab用のアンカー
    /// </summary>
    private tk2dSlicedSpriteAnchor extensionAnchor;

    /// <summary>
    /// アニメーション用プレイヤー
    /// </summary>
    private AnimatorPlayer animatorPlayer;

    /// <summary>
    /// アニメーションの状態管理オブジェクト
    /// </summary>
    private AnimatorStateChecker animatorStateChecker;

    /// <summary>
    /// ダイアログが実行中かどうか
    /// </summary>
    private bool isRunning;

    /// <summary>
    /// Copy of the prefab passed to SetExtension, parented under extensionParent; it is replaced by
    /// each new SetExtension and destroyed by DestroyExtension.
    /// </summary>
    private GameObject extensionInstance;
    #endregion

    #region PROPERTIES
    public GameObject ExtensionInstance { get { return extensionInstance; } }
    #endregion

    public void Reset()
    {
        // Clears the stored button handlers and the base class's finished show and hide callbacks,
        // so a reused dialog does not fire callbacks from an earlier showing.
        onClickNegativeButtonHandler = null;
        onClickNeutralButtonHandler = null;
        onClickPositiveButtonHandler = null;

        finishedHideEvent = null;
        finishedShowEvent = null;
    }

    #region PROPERTIES
    /// <summary>
    /// ダイアログが実行中かどうか
    /// </summary>
    public bool IsRunning { get { return this.isRunning; } }
    #endregion

    #region INITIALIZE

    /// <summary>
    /// Awake
    /// </summary>
    protected override void Awake()
    {

        // Every layout gets the same three click methods, so whichever layout SetDialogEnabled
        // activates, its buttons reach the same stored handlers.
        if (singleLayout != null)
        {
            singleLayout.SetEvents(OnClickPositive, OnClickNegative, OnClickNeutral);
        }

        if (doubleLayout != null)
        {
            doubleLayout.SetEvents(OnClickPositive, OnClickNegative, OnClickNeutral);
        }

        if (tripleLayout != null)
        {
            tripleLayout.SetEvents(OnClickPositive, OnClickNegative, OnClickNeutral);
        }

        gameObject.ReliableGetComponent<ForciblyAnimator>();

        // animatorPlayer is dereferenced without a check in Show and Hide, so the dialog object
        // must carry an AnimatorPlayer.
        this.animatorPlayer = gameObject.GetComponent<AnimatorPlayer>();
        this.animatorStateChecker = gameObject.ReliableGetComponent<AnimatorStateChecker>();

        // The option object starts hidden; EnableOption shows it, and HideTask hides it again
        // after each close.
        if (optionObject != null)
        {
            optionObject.SetActive(false);
        }

        // extensionAnchor stays null when extensionParent is unassigned, and SetExtension and
        // ChangeAnchor then cannot be used.
        if (extensionParent != null)
        {
            extensionAnchor = extensionParent.GetComponent<tk2dSlicedSpriteAnchor>();
        }

        base.Awake();
    }

    /// <summary>
    /// Forwards the camera to each assigned layout and skips unassigned ones.
    /// </summary>
    public void SetCamera(Camera c)
    {
        if (singleLayout != null)
        {
            singleLayout.SetCamera(c);
        }

        if (doubleLayout != null)
        {
            doubleLayout.SetCamera(c);
        }

        if (tripleLayout != null)
        {
            tripleLayout.SetCamera(c);
        }
    }

    public void SetDialogEnabled(DialogBuilder.eDialogType type)
    {
        // Activates exactly one layout and deactivates the other two; any other enum value leaves
        // all three as they were. Unlike Awake, this assumes all three layouts are assigned.
        switch (type)
        {
            case DialogBuilder.eDialogType.Positive:
                singleLayout.gameObject.SetActive(true);
                doubleLayout.gameObject.SetActive(false);
                tripleLayout.gameObject.SetActive(false);
                break;
            case DialogBuilder.eDialogType.Double:
                singleLayout.gameObject.SetActive(false);
                doubleLayout.gameObject.SetActive(true);
                tripleLayout.gameObject.SetActive(false);
                break;
            case DialogBuilder.eDialogType.Triple:
                singleLayout.gameObject.SetActive(false);
                doubleLayout.gameObject.SetActive(false);
                tripleLayout.gameObject.SetActive(true);
                break;
        }
    }

    #endregion

    /// <summary>
    /// Start
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }

    public void SetExtension(GameObject extensionPrefab, tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.LowerCenter)
    {
        // With a null prefab, the current extension, if any, is kept.
        if (extensionPrefab == null)
        {
            // Nullの場合は何もしない.
            return;
        }
        // Only one extension exists at a time, so the previous copy is destroyed before the new
        // one is made.
        if (extensionInstance != null)
        {
            Destroy(extensionInstance);
        }
        // The anchor is set on the parent's sliced sprite anchor before the copy is attached, so
        // the new content sits at the requested anchor, lower center by default.
        extensionAnchor.Anchor = anchor;
        extensionInstance = Instantiate(extensionPrefab) as GameObject;
        extensionInstance.AdoptedChild(extensionParent);
    }

    public void ChangeAnchor(tk2dBaseSprite.Anchor anchor)
    {
        extensionAnchor.Anchor = anchor;
    }

    private void DestroyExtension()
    {
        if (extensionInstance != null)
        {
            Destroy(extensionInstance);
        }
        extensionInstance = null;
    }

    public void ShowDialog(FinishedShowDelegate finishedEvent, float delay = 0f, int hashTag = 0)
    {
        Show(finishedEvent, hashTag);
    }

    /// <summary>
    /// True until the first Show, and SetDelay sets it again; while it is true, Hide skips the
    /// fade-out and completes at once.
    /// </summary>
    private bool isWaitDelay = true;

    public void SetDelay()
    {
        isWaitDelay = true;
    }

    /// <summary>
    /// ダイアログを表示する
    /// </summary>
    /// <param name="finishedEvent"></param>
    /// <param name="hashTag"></param>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        // Clearing the flag first lets a later Hide take the normal fade-out path.
        isWaitDelay = false;
        base.Show(finishedEvent, hashTag);

        // animatorStateChecker reports the end of the fade-in and then calls ShowFinish through
        // DialogShowFinish; Hide later replaces this same callback with the fade-out one.
        animatorPlayer.Play((int)DialogShowState.FadeIn);
        animatorStateChecker.OnFinishedEvent = delegate{ DialogShowFinish(); };

        // Game time stops while the dialog is up; HideTask sets the time scale back to 1 after the
        // fade-out.
        Time.timeScale = 0;
        this.isRunning = true;

        gameObject.SetActive(true);
    }

    public void EnableOption()
    {
        if (optionObject != null)
        {
            optionObject.SetActive(true);
        }
    }

    public void DisableOption()
    {
        if (optionObject != null)
        {
            optionObject.SetActive(false);
        }
    }

    /// <summary>
    /// ダイアログの表示が終わったときのイベント通知
    /// </summary>
    private void DialogShowFinish()
    {
        ShowFinish();
    }

    /// <summary>
    /// ダイアログを閉じる
    /// </summary>
    /// <param name="finishedEvent"></param>
    /// <param name="hashTag"></param>
    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        // A dialog not shown since SetDelay, or never shown, closes at once: the extension is
        // destroyed and the callback runs without animation or the base Hide.
        if (isWaitDelay)
        {
            DestroyExtension();
            if (finishedEvent != null)
            {
                finishedEvent();
            }
            return;
        }

        // A dialog that is not running, such as one whose HideTask has already finished, closes in
        // the same immediate way.
        if (!isRunning)
        {
            //Treat as leaving.
            DestroyExtension();
            if (finishedEvent != null)
            {
                finishedEvent();
            }

            return;
        }

        base.Hide(finishedEvent, hashTag);

        // The end of the fade-out triggers DialogHideFinish, which schedules HideTask.
        this.animatorPlayer.Play((int)DialogShowState.FadeOut);
        this.animatorStateChecker.OnFinishedEvent = this.DialogHideFinish;
    }

    /// <summary>
    /// ダイアログが消えた時のイベント通知
    /// </summary>
    private void DialogHideFinish()
    {
        // コルーチンにより、消失タスクをスケジュール
        StartCoroutine(HideTask());
    }

    /// <summary>
    /// 消失タスク
    /// </summary>
    /// <returns></returns>
    private IEnumerator HideTask()
    {
        // The cleanup runs one frame after the fade-out reports its end.
        yield return 0;

        // Restores normal game time and marks the dialog idle before the base HideFinish runs, so
        // a Hide call from its listeners takes the immediate path.
        Time.timeScale = 1;
        this.isRunning = false;

        DestroyExtension();

        HideFinish();
        DisableOption();
    }

    /// <summary>
    /// 強制的に閉じるときに、否定ボタンが押されたように閉じます
    /// </summary>
    public void EnforcedHide()
    {
        // Closes through the same path as a negative button press, including the negative handler,
        // but without the cancel sound; it is ignored while IsAnimation is true.
        CallButtonHandler(onClickNegativeButtonHandler);
    }

    /// <summary>
    /// Update
    /// </summary>
    /// <param name="deltaTime"></param>
    protected override void HideUpdate(float deltaTime)
    {
    }

    #region ON_CLICK_ACTION
    /// <summary>
    /// 肯定ボタンが押された
    /// </summary>
    private void OnClickPositive(tk2dButtonPhysics2D button)
    {
        // Positive and neutral play the decide sound and negative plays the cancel sound; the
        // sound plays even when CallButtonHandler then drops the click during an animation.
        AbstractManager<SoundManager>.GetInstance().PlayDecide();
        CallButtonHandler(onClickPositiveButtonHandler);
    }

    /// <summary>
    /// 否定ボタンが押された
    /// </summary>
    private void OnClickNegative(tk2dButtonPhysics2D button)
    {
        AbstractManager<SoundManager>.GetInstance().PlayCancel();
        CallButtonHandler(onClickNegativeButtonHandler);
    }

    /// <summary>
    /// 中立ボタンが押された
    /// </summary>
    private void OnClickNeutral(tk2dButtonPhysics2D button)
    {
        AbstractManager<SoundManager>.GetInstance().PlayDecide();
        CallButtonHandler(onClickNeutralButtonHandler);
    }
    #endregion

    #region CLICK_BUTTON_HANDLER
    /// <summary>
    /// ボタンのイベント通知ハンドララッパー
    /// </summary>
    protected virtual void CallButtonHandler(Action handler)
    {
        // Clicks are dropped while the base class reports an animation, and the handler is not run
        // for them.
        if (IsAnimation)
        {
            return;
        }

        // The handler runs only when the dialog manager invokes this hide callback, not at the
        // moment of the click.
        AbstractManager<DialogManager>.GetInstance().Hide(() =>
        {
            if (handler != null) handler();
        });
    }
    #endregion

    #region BUTTON_CONFIG
    /// <summary>
    /// 肯定ボタンを構成する
    /// </summary>
    public void SetPositiveButton(string text, Action handler)
    {
        // Every label in the list gets the same text, so the button reads the same whichever
        // layout is active; a null list only stores the handler.
        if (PositiveText != null)
        {
            foreach (tk2dTextMesh t in PositiveText) {
                t.text = text;
            }
        }
        this.onClickPositiveButtonHandler = handler;
    }

    /// <summary>
    /// 否定ボタンを構成する
    /// </summary>
    public void SetNegativeButton(string text, Action handler)
    {
        if (NegativeText != null)
        {
            foreach (tk2dTextMesh t in NegativeText) {
                t.text = text;
            }
        }
        this.onClickNegativeButtonHandler = handler;
    }

    /// <summary>
    /// 中立ボタンを構成する
    /// </summary>
    public void SetNeutralButton(string text, Action handler)
    {
        if (NeutralText != null)
        {
            foreach (tk2dTextMesh t in NeutralText) {
                t.text = text;
            }
        }
        this.onClickNeutralButtonHandler = handler;
    }
    #endregion

    /// <summary>
    /// タイトルを設定する。設定すると表示状態になる。
    /// </summary>
    /// <param name="titleText">タイトル</param>
    public void SetTitle(string titleText)
    {
        // A null or empty title hides the title object instead of showing it blank.
        TitleText.text = titleText;
        TitleText.gameObject.SetActive(!string.IsNullOrEmpty(titleText));
    }

    /// <summary>
    /// メッセージを設定する
    /// </summary>
    /// <param name="messageText">本文</param>
    public void SetMessage(string messageText)
    {
        this.MessageText.text = messageText;
    }
}
