using UnityEngine;

/// <summary>
/// 2D物理のコライダで押下を判定するボタン.
/// A press that starts on the collider raises ButtonDownEvent; releasing it over the collider raises
/// ButtonUpEvent and then ButtonPressedEvent. Held over the collider for LongPressTime, it raises
/// ButtonLongPressedEvent once instead, and that release raises nothing more.
/// </summary>
public class tk2dButtonPhysics2D : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButtonPhysics2D source);

	/// <summary>
	/// 長押しと判定するまでの秒数.
	/// </summary>
	private const float LongPressTime = 0.5f;

	/// <summary>
	/// 押下判定に使うカメラ. Unset, the camera above the button, or else the main camera, is taken at Start.
	/// </summary>
	public Camera viewCamera;

	/// <summary>
	/// 呼び出し元が使う識別用のタグ.
	/// </summary>
	public int TagID;

	/// <summary>
	/// 押下時にmessageNameのメッセージをTagID付きで送る先 (handlers such as UITabController.OnTabBack(int tagID)).
	/// </summary>
	public GameObject targetObject;
	public string messageName = string.Empty;

	public event ButtonHandlerDelegate ButtonPressedEvent;
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;
	public event ButtonHandlerDelegate ButtonLongPressedEvent;

	private Collider2D buttonCollider;
	private bool isDown = false;
	private bool isLongPressed = false;
	private float downTime = 0f;

	private void Start()
	{
		if (this.viewCamera == null)
		{
			for (Transform node = this.transform; node != null && this.viewCamera == null; node = node.parent)
			{
				this.viewCamera = node.GetComponent<Camera>();
			}
			if (this.viewCamera == null)
			{
				this.viewCamera = Camera.main;
			}
		}
	}

	private void OnDisable()
	{
		// A press in progress is dropped, so a button shown again starts from released.
		this.isDown = false;
	}

	private void Update()
	{
		if (this.buttonCollider == null)
		{
			this.buttonCollider = this.GetComponent<Collider2D>();
		}
		if (this.buttonCollider == null || this.viewCamera == null)
		{
			return;
		}

		if (!this.isDown)
		{
			if (Physics2DHelper.IsContainsJustTouch(this.buttonCollider, this.viewCamera))
			{
				this.isDown = true;
				this.isLongPressed = false;
				this.downTime = Time.realtimeSinceStartup;
				if (this.ButtonDownEvent != null)
				{
					this.ButtonDownEvent(this);
				}
			}
			return;
		}

		if (Input.GetMouseButton(0))
		{
			// Sliding off the collider cancels the long press; the time counts from the press.
			if (!this.isLongPressed && Physics2DHelper.IsContainsTouch(this.buttonCollider, this.viewCamera)
				&& LongPressTime <= Time.realtimeSinceStartup - this.downTime)
			{
				this.isLongPressed = true;
				if (this.ButtonLongPressedEvent != null)
				{
					this.ButtonLongPressedEvent(this);
				}
			}
			return;
		}

		// 離された: counts as a press only when released over the collider and not after a long press.
		this.isDown = false;
		if (this.isLongPressed || !Physics2DHelper.IsContains(this.buttonCollider, this.viewCamera))
		{
			return;
		}
		if (this.targetObject != null && !string.IsNullOrEmpty(this.messageName))
		{
			this.targetObject.SendMessage(this.messageName, this.TagID);
		}
		if (this.ButtonUpEvent != null)
		{
			this.ButtonUpEvent(this);
		}
		if (this.ButtonPressedEvent != null)
		{
			this.ButtonPressedEvent(this);
		}
	}
}
