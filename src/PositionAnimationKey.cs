using UnityEngine;

/// <summary>
/// アニメーションでキーを打つ座標. The animation keys the position below; after it, on each axis in use,
/// the object is moved there. ResetPosition sets the key (the start of an in animation) and turns it on;
/// Off leaves the object where it is.
/// </summary>
public class PositionAnimationKey : MonoBehaviour
{
	[SerializeField]
	private Vector3 keyPosition;

	public bool UseX = true;

	[SerializeField]
	private bool useY = false;

	[SerializeField]
	private bool useZ = false;

	/// <summary>
	/// キーの座標を設定する.
	/// </summary>
	public void ResetPosition(float x, float y, float z)
	{
		this.keyPosition = new Vector3(x, y, z);
		this.enabled = true;
		this.LateUpdate();
	}

	/// <summary>
	/// 座標を動かすのをやめる.
	/// </summary>
	public void Off()
	{
		this.enabled = false;
	}

	private void LateUpdate()
	{
		Vector3 position = this.transform.localPosition;
		if (this.UseX)
		{
			position.x = this.keyPosition.x;
		}
		if (this.useY)
		{
			position.y = this.keyPosition.y;
		}
		if (this.useZ)
		{
			position.z = this.keyPosition.z;
		}
		this.transform.localPosition = position;
	}
}
