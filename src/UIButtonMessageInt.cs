using UnityEngine;

/// <summary>
/// Attaching this script to an object using NGUI allows you to specify a message to be sent to the
/// specified target object when the button is clicked.
/// 
/// You can do this same thing using delegates but this is more user-friendly.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Message")]
public class UIButtonMessageInt : MonoBehaviour
{
	/// <summary>
	/// Passed as the sole argument to every message sent, so one handler can tell buttons apart.
	/// </summary>
	public int num;

	/// <summary>
	/// The target object on which to call the specified function.
	/// </summary>
	public GameObject target;

	/// <summary>
	/// Name of the function to call on the target.
	/// </summary>

	public string functionName;

	/// <summary>
	/// Send the message to all descendants of the target, or just the target (Send Message will be called only once).
	/// </summary>

	public bool includeChildren = false;

	// Whether this script will actually work
	bool mStarted = false;

	/// <summary>
	/// We need to remain active in order to be notified of mouse-over events.
	/// </summary>

	void Start () { mStarted = true; }

	/// <summary>
	/// Simulate a mouse-over event.
	/// </summary>

	void OnEnable () { if (mStarted) OnHover(UICamera.IsHighlighted(gameObject)); }

	/// <summary>
	/// Mouse-over event is used to detect tooltip activation and deactivation.
	/// </summary>

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			// OnMouseOver sends on hover enter and OnMouseOut on hover exit; other triggers ignore
			// hover.
			if (isOver && trigger == Trigger.OnMouseOver ||
				!isOver && trigger == Trigger.OnMouseOut) Send();
		}
	}

	/// <summary>
	/// Mouse-based input detection event.
	/// </summary>

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (isPressed && trigger == Trigger.OnPress ||
				!isPressed && trigger == Trigger.OnRelease) Send();
		}
	}

	/// <summary>
	/// Controller-based input detection event.
	/// </summary>

	void OnSelect (bool isSelected)
	{
		if (enabled)
		{
			// Selection counts as hover only under the controller scheme, but deselection always
			// counts, so OnMouseOut still fires.
			if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
				OnHover(isSelected);
		}
	}

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
	
	/// <summary>
	/// Trigger condition.
	/// </summary>

	public Trigger trigger = Trigger.OnClick;

	/// <summary>
	/// Activate the specified target object.
	/// </summary>

	void OnClick () { if (enabled && trigger == Trigger.OnClick) Send(); }

	/// <summary>
	/// Activate the specified target object.
	/// </summary>

	void OnDoubleClick () { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

	/// <summary>
	/// Send out the notification message.
	/// </summary>

	void Send ()
	{
		// With no function name nothing is sent; a null target falls back to this object and keeps
		// that value afterwards.
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;

		if (includeChildren)
		{
			// GetComponentsInChildren includes the target itself, so the target receives the
			// message too.
			Transform[] transforms = target.GetComponentsInChildren<Transform>();

			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				// DontRequireReceiver lets objects without a matching method be skipped without an
				// error.
				t.gameObject.SendMessage(functionName,num, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.SendMessage(functionName, num, SendMessageOptions.DontRequireReceiver);
		}
	}
}
