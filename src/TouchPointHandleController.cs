/*
 * Lets a UISlider set the handle power. While the slider is dragged, its horizontal rate sets
 * power, refreshes the gauge and moves a touch-point marker to the pointer. On release the same
 * rate is stored as prevPower. The slider is fetched in Start, so Lock, UnLock and the slider
 * handlers depend on Start having run.
 */
using UnityEngine;

public class TouchPointHandleController : HandleController {

	private UISlider slider;
	[SerializeField]
	Transform touchPointParent;
	Transform thisTransform;

	protected override void Awake() {
		base.Awake();
		thisTransform = transform;
	}

	protected override void Start() {
		//はっているスライダーのイベントにこのクラスの関数を登録をする
		slider = this.gameObject.GetComponent<UISlider>();
		// Handlers are attached before base.Start draws the initial gauge.
		slider.OnSliderEvent += SliderUpdate;
		slider.OnSliderReleasedEvent += SliderReleased;

		base.Start();
	}

	void SliderUpdate(Vector2 rate) {
		power = rate.x * HandlePowerMax;
		// A rate of 0.02 with a maximum of 20 gives 0.4, which is raised to 1, and 1.5 gives 30,
		// which is capped at 20; power never drops below 1.
		power = Mathf.Clamp(power, 1, HandlePowerMax);
		handleGauge.SetGaugeValue(power, HandlePowerMax);
		SetTouchPointPosition();
	}

	//スライダーが離されたときにプレビュー策定用パワーを更新
	void SliderReleased(Vector2 rate) {
		prevPower = rate.x * HandlePowerMax;
		prevPower = Mathf.Clamp(prevPower, 1, HandlePowerMax);
	}

	void SetTouchPointPosition() {
		//カメラ座標　viewport->screen->world->local
		Vector2 screenPos = Input.mousePosition;
		//マウス位置をスライダー用カメラにあわせて、ワールド座標で取得
		Vector3 touchPointPos = slider.RenderCamera.ScreenToWorldPoint(screenPos);
		//Zはポイントのある位置に合わせる
		touchPointPos.z = thisTransform.position.z;
		touchPointParent.position = touchPointPos;
	}

	public void Lock() {
		slider.enabled = false;
	}

	public void UnLock() {
		slider.enabled = true;
	}

	public void SetVisible(bool visible) {
		touchPointParent.gameObject.SetActive(visible);
	}
}
