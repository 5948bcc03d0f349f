/*
 * Animates a number on the attached text mesh. CounterStart shows the start value, then a
 * coroutine eases the displayed number toward the target over Duration seconds and finally writes
 * the exact target. A call made while a count is running is ignored.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(tk2dTextMesh))]
[ExecuteInEditMode]
public class DamageCounter : MonoBehaviour {

	#region field
	public tk2dTextMesh Text
	{
		get{
			return this.textMesh;
		}
	}

	public float Duration = 1.0f;
	public int MaxValue;

	private tk2dTextMesh textMesh;
	private int fromValue;
	private int toValue;
	private bool isRunning;

	private float elapsedTime;
	#endregion

	#region method
	// Use this for initialization
	void Awake () 
	{
		textMesh = gameObject.GetComponent<tk2dTextMesh>();
		// Falls back to MaxValue only when no target was set before Awake ran.
		if(toValue == 0)
		{
			SetMaxValue(MaxValue);
		}
	}
	
	public void SetMaxValue(int value)
	{
		toValue = value;
	}

	public void CounterStart(int from , int to)
	{
		if(isRunning) return;

		isRunning = true;
		textMesh.text = from.ToString();
		toValue = to;
		fromValue = from;
		StartCoroutine(CounterTask());
	}

	private IEnumerator CounterTask()
	{
		elapsedTime = 0;

		while(elapsedTime < Duration)
		{
			float dt = elapsedTime / Duration;
			// Squaring the time fraction eases in. Counting 0 to 1000 over one second shows 250 at
			// the half-second mark, and the int cast truncates any fraction.
			var value = (int)Mathf.Lerp(fromValue, toValue, dt*dt);
			elapsedTime += Time.deltaTime;
			textMesh.text = value.ToString();
			yield return 0;
		}
		
		textMesh.text = toValue.ToString();
		isRunning = false;
	}
	#endregion
}
