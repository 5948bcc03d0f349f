/*
 * Holds per-gimmick inspector settings shared by all gimmick types, plus GimmickParams key/value
 * pairs. Awake turns CustomParams into a dictionary exposed through ParamsDict. Start adds a plain
 * GimmickBaseController when the object has none, so a model on its own still gets base collision
 * handling. Subclass models add their own controller in Awake, which runs before Start, so no
 * extra base controller is added. CopyParams copies the shared fields from another model, and
 * subclasses extend it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GimmickParams
{
	public string Key;
	public string Value;
}

public class GimmickBaseModel : MonoBehaviour
{
	/// <summary>
	/// タップ機能を提供するオブジェクトの絶対参照を提供する。
	/// 未割当の場合はGimmickEntity型の付与されたオブジェクトの絶対参照を使用する。
	/// </summary>
	public GameObject RootObject;
	/// <summary>
	/// Gimmickのパーティクルを提供するベースPrefabの絶対参照を提供する。
	/// </summary>
	public GameObject EffectPrefab;
	/// <summary>
	/// Gimmickの既定耐久力を提供する。-1の場合は破壊を許可しない。
	/// </summary>
	public int DefaultEndurance = 1;
	/// <summary>
	/// 衝突時にBallを破壊するかどうかの条件を提供する。
	/// </summary>
	public bool IsDestoryBall = false;
	/// <summary>
	/// 明示的な指定がない場合は本オブジェクト自身が使用される。
	/// </summary>
	public GameObject AnimationObject;
	/// <summary>
	/// 初期化時にGimmickの固有パラメーターの注入を提供します。
	/// </summary>
	[SerializeField]
	public List<GimmickParams> CustomParams;

	/*****************************************
	 * Properties.
	 *****************************************/

	/// <summary>
	/// ParamsDict のプロパティ
	/// 本GimmickにAttachしたCustomGimmickパラメーターをkeyValue形式で返却する。
	/// </summary>
	public Dictionary<string, string> ParamsDict { get { return customParamsDict; } }

	/// <summary>
	/// 初期化時にCustomGimmickパラメーターをkeyValue形式で保持する。
	/// </summary>
	private Dictionary<string, string> customParamsDict;

	/*----------------------------------------
	 * Mono Functions.
	 *----------------------------------------*/
	protected virtual void Awake()
	{
		customParamsDict = new Dictionary<string, string>();

		// When CustomParams is null, ParamsDict is left empty rather than null.
		if (CustomParams != null)
		{
			foreach (GimmickParams gimmick in CustomParams)
			{
				// 同じKeyが既に存在する場合は追加しない
				if (!customParamsDict.ContainsKey(gimmick.Key))
				{
					customParamsDict.Add(gimmick.Key, gimmick.Value);
				}
			}
		}
	}
	void Start()
	{
		// 対象のオブジェクトがGimmickBaseControllerを直接付与されていない場合
		// 型を保持しているBaseControllerを付与しておく。
		GimmickBaseController gbc = gameObject.GetComponent<GimmickBaseController>();

		if (gbc == null)
		{
			gameObject.AddComponent<GimmickBaseController>();
		}
	}

	public virtual void CopyParams(GimmickBaseModel source)
	{
		RootObject = source.RootObject;
		DefaultEndurance = source.DefaultEndurance;
		EffectPrefab = source.EffectPrefab;
		IsDestoryBall = source.IsDestoryBall;
		AnimationObject = source.AnimationObject;
		// Assigns the source's list reference; ParamsDict is not rebuilt from it here.
		CustomParams = source.CustomParams;
	}
}
