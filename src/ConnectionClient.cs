/*
 * Sends a request through WWWManager, optionally behind a connection dialog, and sorts the
 * response into one of these outcomes: client update, server maintenance, master data update,
 * error dialog, or success. The caller sets the flags and events first, calls WWWPost, and must
 * route the request's response callback to OnReceivedPostResult, as ClientUpdate does. The
 * isShowConnection field carries the dialog choice from WWWPost to OnReceivedPostResult. Success,
 * retry and cancel are reported only through the three events.
 */
using p31.models;
using System;

/** 接続クラス */
public class ConnectionClient
{
    // 接続終了通知
    public Action<WWWReceivedBaseModel> OnSuccessEvent;
    /// <summary>
    /// Called by the retry button of an error dialog; the handler is expected to post again, as
    /// ClientUpdate's handler does.
    /// </summary>
    public Action OnRetryEvent;
    public Action OnCancelEvent;

    // リトライとキャンセルを押せないようにするフラグ
    public bool IsDontCancel;
    /// <summary>
    /// When set, ShowError shows a single OK button that calls Cancel, and IsDontCancel has no
    /// effect.
    /// </summary>
    public bool IsDontRetry;
    public bool AllowFailure;
    /// <summary>
    /// When set, a newer data_update in the header does not trigger a master download; the response
    /// goes on to the error check.
    /// </summary>
    public bool DontCheckMasterVersion;

    /** リクエスト */
    public void WWWPost(IWWWOperator operation, WWWPostBaseModel post, bool _isShowConnection = true, float delay = 1.0f)
    {
        // Kept in a field because OnReceivedPostResult needs it later; a second WWWPost before the
        // response arrives overwrites it.
        isShowConnection = _isShowConnection;
        if (isShowConnection)
        {
            DialogManager dialogMgr = AbstractManager<DialogManager>.GetInstance();
            dialogMgr.ShowConnectionDialog(delay);
        }
        WWWManager wwwMgr = AbstractManager<WWWManager>.GetInstance();
        wwwMgr.RequestPost(operation, post);
    }
    /** リクエスト結果 */
    public virtual void OnReceivedPostResult(HttpTransaction transaction, WWWReceivedBaseModel received)
    {
        // Without the dialog, header codes, master version and error dialogs are all skipped; only
        // the transport state chooses Success or Cancel.
        if (isShowConnection)
        {
            DialogManager dialogMgr = AbstractManager<DialogManager>.GetInstance();
            // The checks run only after the connection dialog has closed, so any follow-up dialog
            // opens after it.
            dialogMgr.HideConnectionDialog(delegate()
            {
                // Order matters: resCode 3 wins over 1 or 2, and both win over the version check,
                // so resCode 1 with newer data goes to maintenance.
                if (received.Header.resCode == 3)
                {
                    ClientUpdate(received);
                }
                else if (received.Header.resCode == 1 ||
                    received.Header.resCode == 2)
                {
                    ServerMaintenance(received);
                }
                else if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.MasterUpdateVersion < received.Header.data_update &&
                    !DontCheckMasterVersion)
                {
                    // For example, a local MasterUpdateVersion of 5 and a data_update of 6 lead
                    // here.
                    MasterUpdate(transaction, received);
                }
                else
                {
                    // エラーチェック
                    Optional<DialogBuilder> builder = ErrorViewer.GetConnectionError(transaction, received.Header);
                    // A valid builder means the request failed; ShowError adds the buttons before
                    // showing it.
                    if (builder.IsValid)
                    {
                        ShowError(builder.Value);
                    }
                    else
                    {
                        Success(received);
                    }
                }
            }
            );
        }
        else
        {
            // 何も表示しない
            if (transaction.State == eHttpState.Success)
            {
                Success(received);
            }
            else
            {
                Cancel();
            }
        }
    }
    /** クライアントアップデート */
    private void ClientUpdate(WWWReceivedBaseModel received)
    {
        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(received.Header.msg);
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
        delegate()
        {
            // A separate client fetches the download list: the version check is off and Cancel is
            // hidden, so the user can only retry.
            ConnectionClient client = new ConnectionClient();
            ClientDownloadListPost post = new ClientDownloadListPost();
            client.DontCheckMasterVersion = true;
            client.IsDontCancel = true;
            client.OnRetryEvent = delegate()
            {
                // Retry re-sends the same post object through the same client.
                client.WWWPost(post, post, true);
            };
            // Without this wiring the new client would never receive the list response.
            post.OnReceivedResponseEvent = client.OnReceivedPostResult;
            client.OnSuccessEvent = delegate(WWWReceivedBaseModel w)
            {
                ClientDownloadListReceived clientDlList = w as ClientDownloadListReceived;
                UnityEngine.Application.OpenURL(clientDlList.URL);
            };
            client.WWWPost(post, post, true);
        }
        );
        DialogManager dialogMgr = AbstractManager<DialogManager>.GetInstance();
        dialogMgr.ShowDialog(builder, false);
    }
    /** サーバーメンテナンス */
    private void ServerMaintenance(WWWReceivedBaseModel received)
    {
        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(received.Header.msg);
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
        delegate()
        {
            SceneManager sceneMgr = AbstractManager<SceneManager>.GetInstance();
            // After maintenance the game goes back to the Boot scene.
            sceneMgr.ChangeScene(SceneManager.eSceneType.Boot);
        }
        );
        DialogManager dialogMgr = AbstractManager<DialogManager>.GetInstance();
        dialogMgr.ShowDialog(builder, false);
        {
            TitleManager mgr = AbstractManager<TitleManager>.GetInstance();
            // The title manager may not exist outside the title flow, so it is stopped only when
            // present.
            if (mgr != null)
            {
                mgr.Stop();
            }
        }
    }
    /** マスターアップデート */
    private void MasterUpdate(HttpTransaction transaction, WWWReceivedBaseModel received)
    {
        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(LocalizedTextManager.GetLocalizedText("DATA_UPDATE"));
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
        delegate()
        {
            MasterDownloader downloader = MasterDownloader.Factory();
            downloader.DownloadMasters((result) => {
                // The downloader object is destroyed before the original response is handled.
                UnityEngine.Object.Destroy(downloader.gameObject);
                // The error check runs on the original response, not on the download result, so an
                // error header still shows a dialog after the update.
                Optional<DialogBuilder> allOkBuilder = ErrorViewer.GetConnectionError(transaction, received.Header);
                if (allOkBuilder.IsValid)
                {
                    ShowError(allOkBuilder.Value);
                }
                else
                {
                    Success(received);
                }
            });
        }
        );
        DialogManager dialogMgr = AbstractManager<DialogManager>.GetInstance();
        dialogMgr.ShowDialog(builder, false);
    }
    /** 成功 */
    protected void Success(WWWReceivedBaseModel received)
    {
        // Each event is optional; an unset event means the outcome is silently dropped.
        if (OnSuccessEvent != null)
        {
            OnSuccessEvent(received);
        }
    }
    /** リトライ */
    protected void Retry()
    {
        if (OnRetryEvent != null)
        {
            OnRetryEvent();
        }
    }
    /** キャンセル */
    protected void Cancel()
    {
        if (OnCancelEvent != null)
        {
            OnCancelEvent();
        }
    }
    /** エラー表示 */
    protected void ShowError(DialogBuilder builder)
    {
        LocalizedTextManager localizedMgr;
        if (IsDontRetry)
        {
            localizedMgr = AbstractManager<LocalizedTextManager>.GetInstance();
            builder.SetPositiveButton(localizedMgr.GetText("OK_TEXT"), Cancel);
        }
        else
        {
            localizedMgr = AbstractManager<LocalizedTextManager>.GetInstance();
            builder.SetPositiveButton(localizedMgr.GetText("CONNECTION_RETRY_TEXT"), Retry);
            if (!IsDontCancel)
            {
                builder.SetNegativeButton(localizedMgr.GetText("CONNECTION_CANCEL_TEXT"), Cancel);
            }
        }
        DialogManager dialogMgr = AbstractManager<DialogManager>.GetInstance();
        dialogMgr.ShowDialog(builder, false);
    }
    private bool isShowConnection; // 表示するかどうか
}
