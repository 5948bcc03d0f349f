/// <summary>
/// 起動中だけ保持するプレイヤーのデータ (保存しない)
/// </summary>
public class RunningModel
{
}
