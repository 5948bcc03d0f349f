/// <summary>
/// ゲリラダンジョンの開催グループ (ユーザーの group_id)
/// </summary>
public enum eGROUP_ID
{
    A = 1,
    B,
    C,
    D,
    E,
    F,
}
