/// <summary>
/// バナー遷移マスター (banner_transition_masters の1行)
/// </summary>
public class BannerTransitionMaster
{
}
