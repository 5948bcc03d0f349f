/// <summary>
/// キャンペーンターゲットマスターのターゲットタイプ (CampaignTargetMaster.TargetType)
/// </summary>
public enum eTARGET_TYPE
{
    /// <summary>全ユーザー</summary>
    OnlyAnnounced = 0,
    /// <summary>初回プレイヤー</summary>
    FirstUseUser = 1,
    /// <summary>プレイヤーレベル判定</summary>
    PlayerLevel = 2,
    /// <summary>端末情報送信可能プレイヤー</summary>
    AgreementForDeviceInfoSending = 5,
}
