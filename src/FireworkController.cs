/*
 * Launches a firework once life runs out. The firework object rises while shaking from side to
 * side, then fires balls in stages taken from BallCount. It hides afterwards and comes back after
 * RefreshTime. isRun blocks new launches for the whole sequence.
 */
using UnityEngine;
using System.Collections;

public class FireworkController : GimmickBaseController {

	private FireworkModel model;
	private Vector3	base_pos;
	private bool isRun;
	private int life;
	private AnimationPlayer animationPlayer;
	private Transform fireTransform;

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		model = gameObject.GetComponent<FireworkModel>();
		animationPlayer = gameObject.ReliableGetComponent<AnimationPlayer>();
		life = model.Life;

		fireTransform = model.FireworkObject.transform;
		base_pos = fireTransform.localPosition;
	}

	void Update()
	{

	}

	protected override void OnCollisionBall(BallController ballController)
	{
		// The base handler runs on every hit, even while a launch is in progress.
		base.OnCollisionBall(ballController);

		if(isRun)
		{
			return;
		}

		life -- ;
		// life is reset as the launch starts, so with the default Life of 1 every hit on an idle
		// firework launches it.
		if(life <= 0)
		{
			life = model.Life;
			isRun = true;
			StartCoroutine(FireworkTask());
		}
	}

	private IEnumerator FireworkTask()
	{
		var time = 0f;
		var angle = 0f;
		var pos = fireTransform.localPosition;

		var eCount = model.BallCount.Length;

		var shake = 0.01f;
		var shake_time = 0.2f;
		var s_time = 0f;

		var isLeft = false;
		while (time < model.MoveTime) {
			// While paused the loop only yields, so neither the rise nor the shake timer moves
			// forward.
			if(!isPauseOn) {
				var y = Mathf.Lerp(0.0f, model.Length, time / model.MoveTime);
				pos.y = base_pos.y + y;

				// x ramps from 0 to 0.01 over 0.2 s and is added every frame, so the sideways
				// drift speeds up and then changes direction every 0.2 s.
				var x = Mathf.Lerp(0.0f, shake, s_time / shake_time);
				if(isLeft) {
					pos.x += x;
				}else{
					pos.x -= x;
				}
				if (shake_time <= s_time) {
					s_time = 0;
					isLeft = !isLeft;
				}

				fireTransform.localPosition = pos;

				time += Time.deltaTime;
				s_time += Time.deltaTime;
			}
			yield return 0;
		}
		fireTransform.SetX(base_pos.x);

		if(animationPlayer != null) {
			animationPlayer.Play(1);
		}

		for (var i = 0;  i < eCount; i++) {
			for (var j = 0; j < model.BallCount[i]; j ++) {
				var obj = AbstractFactory<BallFactory>.GetInstance().GetBall(1);
				var ball_transform = obj.transform;
				ball_transform.position = fireTransform.position;
				ball_transform.SetZ(59.5f);
				obj.SetActive(true);
				// Balls in a stage are spread evenly around a circle, and each stage is offset by
				// 30 degrees per index. For counts {4, 4}, stage 0 uses 0, 90, 180 and 270 degrees
				// and stage 1 uses 30, 120, 210 and 300, all then turned by the local z angle.
				angle = i * 30 + 360.0f * j / model.BallCount[i];
				var dir = (Vector2)fireTransform.up;
				dir.Normalize();
				dir.x = Mathf.Cos(Mathf.Deg2Rad * (angle + fireTransform.localRotation.eulerAngles.z));
				dir.y = Mathf.Sin(Mathf.Deg2Rad * (angle + fireTransform.localRotation.eulerAngles.z));
				ball_transform.position += (Vector3)dir * 0.1f;// 球同士が重ならない様に少しずらす

				var force = dir * model.Power;
				obj.rigidbody2D.gravityScale = model.BallGravity;
				obj.rigidbody2D.AddForce(force);
			}
			// A stage that has no matching ExplosionDelayTime entry waits only one frame before
			// the next stage.
			if(i < model.ExplosionDelayTime.Length) {
				yield return new WaitForSeconds(model.ExplosionDelayTime[i]);
			}else{
				yield return 0;
			}
		}

		yield return new WaitForSeconds(0.5f);
		model.FireworkObject.SetActive(false);
		fireTransform.localPosition = base_pos;


		yield return new WaitForSeconds(model.RefreshTime);
		isRun = false;
		model.FireworkObject.SetActive(true);

	}
}
