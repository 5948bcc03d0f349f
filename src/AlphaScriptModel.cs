/*
 * Holds the fade-cycle settings read by AlphaScriptController and attaches that controller in
 * Awake. Awake sets DefaultEndurance to -1 after base.Awake. CopyParams copies the timings, the
 * alpha limits and the hit flag from another AlphaScriptModel. AlphaObject is left unchanged.
 */
using UnityEngine;

public class AlphaScriptModel : GimmickBaseModel {

	#region プロパティ
	public GameObject[] AlphaObject;//透明にするオブジェクト
    public float Time; //移動時間
    public float ReturnTime;//往復時間
    public float WaitTime;//停止待機時間
    public float ReturnWaitTime;//戻り停止待機時間
    public bool IsHit_Visible;	//あたったら出るか(true 出る) (false 出ない）
	public float MinAlpha;	//アルファ最小値
	/// <summary>
	/// Starting value of the fade. Time interpolates from this toward MinAlpha.
	/// </summary>
	public float MaxAlpha = 1.0f;	//アルファ最大値
	#endregion



	#region MonoBehaviour
	protected override void Awake(){
		base.Awake();
        AlphaScriptController alpha = this.gameObject.AddComponent<AlphaScriptController>();
		alpha.enabled = true;
		
		DefaultEndurance = -1;
	}
	#endregion

	#region 公開メソッド
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		// The source must be an AlphaScriptModel. Otherwise `as` yields null and the next line
		// throws NullReferenceException.
		var sc = source as AlphaScriptModel;
		Time = sc.Time;
        ReturnTime = sc.ReturnTime;
        WaitTime = sc.WaitTime;
        ReturnWaitTime = sc.ReturnWaitTime;
		IsHit_Visible= sc.IsHit_Visible;
		MaxAlpha = sc.MaxAlpha;	
		MinAlpha = sc.MinAlpha;	
	}

	#endregion
}
