using UnityEngine;

/// <summary>
/// Touch effect controller.
/// </summary>
public class TouchEffectController : MonoBehaviour
{
	/// <summary>
	/// フェードの待ち時間
	/// </summary>
	private const float FADE_WAIT_TIME = 0.3f;

	/// <summary>
	/// タッチポイントのスプライト
	/// </summary>
	[SerializeField]
	private tk2dBaseSprite pointSprite;

	/// <summary>
	/// エミット管理のパーティクル
	/// </summary>
	[SerializeField]
	private ParticleSystem[] emitControledParticles;

	/// <summary>
	/// 再生トリガーのパーティクル
	/// </summary>
	[SerializeField]
	private ParticleSystem[] emitTriggeredParticles;

	/// <summary>
	/// The mesh renderer.
	/// </summary>
	private MeshRenderer meshRenderer;

	/// <summary>
	/// The color of the sprite.
	/// </summary>
	private Color spriteColor = Color.white;


	/// <summary>
	/// スタート
	/// </summary>
	private void Start()
	{
		// Starts fully transparent so the marker is hidden until the first touch calls Enable.
		this.spriteColor.a = 0f;
		this.pointSprite.color = this.spriteColor;

		this.meshRenderer = this.pointSprite.GetComponent<MeshRenderer> ();
	}


	/// <summary>
	/// Enable this instance.
	/// </summary>
	public void Enable()
	{
		// Stops a running HideTask first; otherwise a fade still in progress would keep lowering
		// alpha after the sprite is shown again.
		this.StopAllCoroutines ();

		foreach (ParticleSystem particle in this.emitControledParticles)
		{
			particle.enableEmission = true;
			// Emission is re-enabled before Play because Disable turns it off rather than stopping
			// these systems.
			particle.Play ();
		}

		foreach (ParticleSystem particle in this.emitTriggeredParticles)
		{
			particle.Play ();
		}

		// スプライトを表示状態に戻す
		this.spriteColor.a = 1f;
		this.meshRenderer.enabled = true;
		this.pointSprite.color = this.spriteColor;
	}


	/// <summary>
	/// Disable this instance.
	/// </summary>
	public void Disable()
	{
		foreach (ParticleSystem particle in this.emitControledParticles)
		{
			particle.enableEmission = false;
		}

		// スプライトを非表示に向かわせるエフェクトだし開始する。
		this.StopAllCoroutines ();
		// HideTask holds for FADE_WAIT_TIME, then fades alpha from 1 to 0 over another
		// FADE_WAIT_TIME, so about 0.6 s in total.
		this.StartCoroutine (this.HideTask ());
	}


	/// <summary>
	/// Hides the task.
	/// </summary>
	/// <returns>The task.</returns>
	private System.Collections.IEnumerator HideTask()
	{
		// 余韻用
		float time = FADE_WAIT_TIME;

		while (0f < time)
		{
			// Uses RealTimeManager time rather than Time.deltaTime, so the fade timing follows
			// that manager's clock.
			time -= RealTimeManager.DeltaTime;

			yield return 0;
		}


		// フェードアウト処理
		time = FADE_WAIT_TIME;

		while (0f < time)
		{
			time -= RealTimeManager.DeltaTime;

			// Ratio falls from 1 toward 0 and may go slightly negative on the last frame before
			// the loop ends.
			float r = time / FADE_WAIT_TIME;
			this.spriteColor.a = r;
			this.pointSprite.color = this.spriteColor;

			yield return 0;
		}

		// ポイントのメッシュレンダリングを無効化する
		this.meshRenderer.enabled = false;
	}

}
