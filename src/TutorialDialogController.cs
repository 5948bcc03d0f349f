/*
 * A tutorial dialog that pages through the prefab instances held by a PrefabContainer.
 * SetContainer activates the dialog and reparents the container under the page parent; Show then
 * hides every page and opens the first one. The next and previous buttons swap the single active
 * page and update the page counter and the next label. Going past the last page, or pressing
 * close, hides the dialog, and its completion disposes the container, so a container must be set
 * again before the next Show.
 */
using UnityEngine;

public class TutorialDialogController : DialogController
{
    /// <summary>
    /// ページテキスト
    /// </summary>
    [SerializeField]
    private tk2dTextMesh pageText = null;

    /// <summary>
    /// 前へボタン
    /// </summary>
    [SerializeField]
    private tk2dButtonPhysics2D prevButton = null;

    /// <summary>
    /// 次へボタン
    /// </summary>
    [SerializeField]
    private tk2dButtonPhysics2D nextButton = null;

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    [SerializeField]
    private tk2dButtonPhysics2D closeButton = null;

    /// <summary>
    /// 次へボタンのテキスト
    /// </summary>
    [SerializeField]
    private tk2dTextMesh nextButtonText = null;

    /// <summary>
    /// ページの親
    /// </summary>
    [SerializeField]
    private GameObject pageParent = null;

    /// <summary>
    /// ページのインデックス
    /// </summary>
    private int pageIndex = 0;

    /// <summary>
    /// プレハブコンテナ
    /// </summary>
    private PrefabContainer container = null;

    /// <summary>
    /// 現在アクティブなページのオブジェクト
    /// </summary>
    private GameObject activePageInstance = null;

    /// <summary>
    /// ページ数
    /// </summary>
    private int pageCount = 0;

    /// <summary>
    /// 初期化
    /// </summary>
    private void OnEnable()
    {
        // All three buttons must be assigned; they are subscribed here and removed in OnDisable,
        // so repeated activations do not add duplicate calls.
        this.prevButton.ButtonUpEvent += this.ToPrev;
        this.nextButton.ButtonUpEvent += this.ToNext;
        this.closeButton.ButtonUpEvent += this.Close;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void OnDisable()
    {
        this.prevButton.ButtonUpEvent -= this.ToPrev;
        this.nextButton.ButtonUpEvent -= this.ToNext;
        this.closeButton.ButtonUpEvent -= this.Close;

        base.OnDisable();
    }

    /// <summary>
    /// コンテナのセット
    /// </summary>
    public void SetContainer(PrefabContainer _container)
    {
        if (_container == null)
        {
            // A null container is rejected here, before any state changes, rather than failing
            // later in Show.
            throw new System.NullReferenceException("チュートリアル用のコンテナがNULLです");
        }

        // The dialog object is activated before the container is attached.
        this.gameObject.SetActive(true);

        this.container = _container;
        this.container.gameObject.AdoptedChild(this.pageParent);
        // The page count is fixed here from the container's instances.
        this.pageCount = this.container.Instances.Length;
    }

    /// <summary>
    /// 無効化する
    /// </summary>
    private void Disable()
    {
        // There is nothing to hide before a container is set.
        if (this.container == null)
        {
            return;
        }

        foreach (var instance in this.container.Instances)
        {
            instance.SetActive(false);
        }
    }

    /// <summary>
    /// 次へ
    /// </summary>
    private void ToNext(tk2dButtonPhysics2D button)
    {
        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        // The current page is hidden before the index moves, so at most one page is visible.
        this.activePageInstance.SetActive(false);
        this.pageIndex++;

        if (this.pageIndex < this.pageCount)
        {
            this.activePageInstance = this.container.Instances[this.pageIndex];
            this.activePageInstance.SetActive(true);

            this.UpdatePageText();
        }
        else
        {
            // Pressing next on the last page closes the dialog instead, which matches the close
            // label set for that page.
            this.HideRequest();
        }
    }

    /// <summary>
    /// 前へ
    /// </summary>
    private void ToPrev(tk2dButtonPhysics2D button)
    {
        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        // On the first page, the press only plays the sound.
        if (0 < this.pageIndex)
        {
            this.activePageInstance.SetActive(false);
            this.pageIndex--;

            this.activePageInstance = this.container.Instances[this.pageIndex];
            this.activePageInstance.SetActive(true);

            this.UpdatePageText();
        }
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    private void Close(tk2dButtonPhysics2D button)
    {
        this.HideRequest();
    }

    /// <summary>
    /// 非表示をリクエストする
    /// </summary>
    private void HideRequest()
    {
        this.Hide(() =>
                  {
            // Runs after the hide finishes: the container is disposed and cleared, so Show needs a
            // fresh SetContainer.
            this.container.Dispose();
            this.container = null;
        });
    }

    /// <summary>
    /// ページテキストのアップデート
    /// </summary>
    private void UpdatePageText()
    {
        // The counter is one-based, so index 0 of 4 pages shows 1/4.
        this.pageText.text = string.Format("{0}/{1}", this.pageIndex + 1, this.pageCount);

        if (pageIndex <= 0)
        {
            this.prevButton.gameObject.SetActive(false);
        }
        else
        {
            this.prevButton.gameObject.SetActive(true);
        }

        // On the last page, for example index 3 of 4, the next button shows the close text.
        if (pageCount == pageIndex + 1) {
            this.nextButtonText.text = LocalizedTextManager.GetLocalizedText("TUTORIAL_CLOSE");
        } else {
            this.nextButtonText.text = LocalizedTextManager.GetLocalizedText("TUTORIAL_NEXT");
        }
    }

    /// <summary>
    /// 表示する
    /// </summary>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        // The base Show runs first, starting the fade-in and pausing game time, and then the pages
        // are reset to the first one.
        base.Show(finishedEvent, hashTag);

        // Hides every page, including any left visible from an earlier showing, before the first
        // page is shown.
        this.Disable();
        this.container.gameObject.SetActive(true);

        this.pageIndex = 0;
        this.activePageInstance = this.container.Instances[this.pageIndex];
        this.activePageInstance.SetActive(true);

        this.UpdatePageText();
    }
}
