using UnityEngine;
using System;


[RequireComponent(typeof(tk2dButtonPhysics2D))]
/// <summary>
/// Toggle button controller.
/// </summary>
public class ToggleButtonController : MonoBehaviour
{

	/// <summary>
	/// enable状態のオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject enableObject;

	/// <summary>
	/// disable状態のオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject disableObject;

	/// <summary>
	/// The default enabled.
	/// </summary>
	[SerializeField]
	private bool defaultEnabled = true;
	public bool DefaultEnabled
	{
		get{ return this.defaultEnabled; }
		set{ this.defaultEnabled = value; }
	}


	public Action<bool> OnToggleEvent;


	private tk2dButtonPhysics2D button = null;

	/// <summary>
	/// The active enabled.
	/// </summary>
	private bool activeEnabled;
	/// <summary>
	/// Gets a value indicating whether this <see cref="ToggleButtonController"/> is enabled.
	/// </summary>
	/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
	public bool Enabled
	{
		get{ return this.activeEnabled; }
	}


	/// <summary>
	/// アウェイク
	/// </summary>
	private void Awake()
	{
		// The serialized default seeds the live state once; changing DefaultEnabled after Awake
		// does not affect Enabled.
		this.activeEnabled = this.defaultEnabled;

		this.button = this.gameObject.GetComponent<tk2dButtonPhysics2D> ();
		// Subscribed once and never removed, so the handler stays attached for the life of the
		// component.
		this.button.ButtonPressedEvent += this.OnPressedEvent;

		// Applies the starting state to both objects so exactly one of them is active from the
		// first frame.
		this.Reset ();
	}



	/// <summary>
	/// Raises the pressed event event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedEvent( tk2dButtonPhysics2D button )
	{
		// State is flipped before the visuals are refreshed and before listeners run, so
		// OnToggleEvent always receives the new value.
		this.activeEnabled = !this.activeEnabled;
		this.Reset ();

		if( this.OnToggleEvent != null )
		{
			this.OnToggleEvent( this.activeEnabled );
		}
	}


	private void Reset()
	{
		if (this.activeEnabled)
		{
			this.On ();
		}
		else
		{
			this.Off ();
		}
	}


	/// <summary>
	/// オン
	/// </summary>
	public void On()
	{
		this.activeEnabled = true;
		this.enableObject.SetActive (true);
		this.disableObject.SetActive (false);
	}


	/// <summary>
	/// オフ
	/// </summary>
	public void Off()
	{
		this.activeEnabled = false;
		this.enableObject.SetActive (false);
		this.disableObject.SetActive (true);
	}

}
