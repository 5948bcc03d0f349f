using UnityEngine;

/// <summary>
/// Touch marker controller.
/// </summary>
public class TouchMarkerController : MonoBehaviour
{
	/// <summary>
	/// レンダリングに使用するカメラ
	/// </summary>
	[SerializeField]
	private Camera renderCamera;

	/// <summary>
	/// エフェクトオブジェクト
	/// </summary>
	[SerializeField]
	private UISubViewPrefab effectObject;

	/// <summary>
	/// The transform.
	/// </summary>
	private Transform thisTransform;

	/// <summary>
	/// タッチエフェクトコントローラ
	/// </summary>
	private TouchEffectController touchEffectController;

	/// <summary>
	/// The padding.
	/// </summary>
	private readonly Vector2  Padding = new Vector2( -0.5f, -0.5f );


	/// <summary>
	/// 起動
	/// </summary>
	private void Awake()
	{
		this.thisTransform = this.transform;
	}


	/// <summary>
	/// スタート
	/// </summary>
	private void Start()
	{
		// Runs in Start so effectObject has its Instance available; Disable here hides the marker
		// until the first press.
		this.touchEffectController = this.effectObject.Instance.GetComponent<TouchEffectController> ();
		this.touchEffectController.Disable ();
	}


	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		if( Input.GetMouseButton( 0 ) )
		{
			Vector2 pos = Input.mousePosition;
			Vector3 setPosition = this.renderCamera.ScreenToWorldPoint( pos );
			// Flattens depth before placing; SetZ then pushes the marker to -5 so it draws in
			// front of the UI.
			setPosition.z = 0;
			this.thisTransform.transform.position = setPosition;
			this.thisTransform.SetZ( -5 );
		}


		if( Input.GetMouseButtonDown( 0 ) )
		{
			// Enable is called after the position update in the same frame, so the effect starts
			// at the touch point.
			this.touchEffectController.Enable();
		}


		if( Input.GetMouseButtonUp( 0 ) )
		{
			this.touchEffectController.Disable();
		}
	}
}
