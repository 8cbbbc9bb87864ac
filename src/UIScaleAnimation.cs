/*
 * Makes a UI element grow in when enabled: Awake hides it at zero scale, each OnEnable tweens its
 * scale to 1 over two seconds after a 0.2 second delay, and OnDisable returns it to zero.
 */
using UnityEngine;

public class UIScaleAnimation : MonoBehaviour {
	
	// Variables
	float duration = 2.0f;
	float startDelay = 0.2f;

	Vector3 scaleTo = new Vector3(1f, 1f, 1f);
	
	/// <summary>
	/// The curve passes 1.2 at 70% of the tween, overshooting before it settles at 1.
	/// </summary>
	AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(0.7f, 1.2f, 1.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));

	void Awake(){
		setDisable();
	}
	
	void OnEnable()
	{	
		open();
	}
	
	void OnDisable()
	{
		close();
	}

	void open()
	{
		init();
	}
	
	void init(){
		// Scale Animation
		TweenScale ts = TweenScale.Begin(gameObject, duration, scaleTo);
		ts.duration = duration;
		ts.delay = startDelay;
		ts.animationCurve = animationCurve;
	}

	public void close(){
		setDisable();
	}
	
	private void setDisable(){
		gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
		gameObject.SetActive(false);
	}
}
