/*
 * Turns touch input, or mouse input in the Unity editor when SimulateTouch is on, into two 2D
 * values each frame: a movement value from an on-screen NGUI joystick or device tilt, and a
 * rotation value from screen drags, a second joystick, tilt or the gyroscope. Start runs a setup
 * routine for the chosen joystick type and rotation type. Each Update then runs the matching input
 * readers, hide/show effects, release decay and optional smoothing, and pushes both values into an
 * FPTouchControllerValue component that Start adds to this GameObject. JoystickfinderId and
 * RotationfinderId record who holds each control, with -1 meaning nobody. The static setters
 * re-run the setup routines through the shared instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPTouchControllerNGUI : MonoBehaviour {
	public bool SimulateTouch;
	public Camera NGUICamera;

	// Joystick
	public enum JoystickEnum{
		Dynamic,
		Static,
		Acceleration
	};
	public JoystickEnum JoystickType;
	public UISprite JoystickBackground;
	public UISprite Stick;
	[System.Serializable]
	public class DynamicJoystickClass{
		public float HideAlpha;			// hide alphachannel
		public bool CustomMotionArea;	// dynamic joystick won't use full screen
		/// <summary>
		/// Screen pixels with a bottom-left origin, the same space as Touch.position and
		/// Input.mousePosition; replaced at startup when CustomMotionArea is false.
		/// </summary>
		public Rect MotionArea;			// the size where the joystick can be created
		public float MaxDistance = 0.3f;// max distance the controller can reach from the default position

		public bool HideShowEffect = true;// if move or no move
		public float HideSpeed = 20;	// hide speed
		public float ShowSpeed = 20;	// show speed
		public float ShowAlpha = 1;		// Show alphachannel
	};
	public DynamicJoystickClass DynamicJoystick;
	[System.Serializable]
	public class StaticJoystickClass{
		/// <summary>
		/// A zero Position means the background sprite's current position is used;
		/// StartStaticJoystick writes that position back here.
		/// </summary>
		public Vector3 Position;
		/// <summary>
		/// World-space radius the stick may travel from the background centre; the output scale is
		/// 1/MaxDistance, so it is expected to be positive.
		/// </summary>
		public float MaxDistance = 0.3f;
		
		public bool HideShowEffect = true;
		public float HideSpeed = 20;
		public float HideAlpha = 0.1f;
		public float ShowSpeed = 20;
		public float ShowAlpha = 1f;
	};
	public StaticJoystickClass StaticJoystick;
	private FPTouchControllerValue Value;	// will be use to send values to FPTouchControllerInput
	/// <summary>
	/// Sent to Value every Update; each axis reaches about ±1 at full deflection, and after release
	/// the value is kept until Update decays it to zero.
	/// </summary>
	private Vector2 JoystickValue;
	/// <summary>
	/// The mouse paths use 1 to mark ownership.
	/// </summary>
	private int JoystickfinderId = -1;		// finger id
	/// <summary>
	/// Turns the stick's world offset into the output range; the default 3.33 matches 1/0.3 and is
	/// overwritten by the Start* routines.
	/// </summary>
	private float PositionMultiplier = 3.33f;



	// Rotation
	public enum RotationEnum{
		Classic,
		Joystick,
		Acceleration,
		Gyroscope
	};
	public RotationEnum RotationType;
	public bool isRotationSmooth;
	/// <summary>
	/// Scales every rotation source: classic drag applies it twice per axis, joystick rotation
	/// halves it, and tilt and gyro divide it by 3.
	/// </summary>
	public Vector2 Sensitivity = new Vector2(1,1);
	/// <summary>
	/// Rate at which RotationSmooth pulls the averaged value to zero while no finger holds
	/// rotation.
	/// </summary>
	public float RotationSmoothSlowDown = 35;
	/// <summary>
	/// Sample window for RotationSmooth; the list keeps RotationSmoothSteps-1 samples, so the value
	/// needs to be at least 2.
	/// </summary>
	public int RotationSmoothSteps = 20;
	[System.Serializable]
	public class ClassicRotationClass{
		public bool CustomRotationArea;	// classic rotation won't use full screen
		/// <summary>
		/// Screen pixels, bottom-left origin; a finger must begin inside this rectangle to take
		/// rotation.
		/// </summary>
		public Rect RotationMotionArea;	// the size where the rotation can be started
	};
	public ClassicRotationClass ClassicRotation;
	[System.Serializable]
	public class JoystickRotationClass{
		public UISprite JoystickBackground;
		public UISprite Stick;
		public Vector3 Position;
		public float MaxDistance = 0.3f;
		
		public bool HideShowEffect = true;
		public float HideSpeed = 20;
		public float HideAlpha = 0.1f;
		public float ShowSpeed = 20;
		public float ShowAlpha = 1;
	};
	public JoystickRotationClass JoystickRotation;
	/// <summary>
	/// -1 when nothing owns rotation; the mouse paths use 1 as their marker.
	/// </summary>
	private int RotationfinderId = -1;
	/// <summary>
	/// Previous mouse position, used only by simulated classic rotation to get a per-frame drag
	/// delta.
	/// </summary>
	private Vector3 RotationLastPos;
	/// <summary>
	/// Screen.dpi divided by 100, so 160 dpi gives 1.6; Start uses 1.6 when Unity reports 0.
	/// </summary>
	private float dpi;
	private Vector2 RotationValue;
	/// <summary>
	/// Recent rotation samples that RotationSmooth averages.
	/// </summary>
	private List<Vector2> RotationSmoothArray = new List<Vector2>();
	private float PositionMultiplierRotation = 3.33f;
	





	/// <summary>
	/// Set in Start. The static setters reach the component through it, so they work only after
	/// Start has run, and with several components the last one started wins.
	/// </summary>
	public static FPTouchControllerNGUI instance;
	void Start () {
		instance = this;
		// Replaces the inspector value with NGUI's main UI camera, which every touch-to-world
		// conversion uses.
		NGUICamera = UICamera.mainCamera;
		switch(JoystickType){
		case JoystickEnum.Dynamic:
			StartDynamicJoystick();
			break;
		case JoystickEnum.Static:
			StartStaticJoystick();
			break;
		case JoystickEnum.Acceleration:
			StartAccelerationJoystick();
			break;
		}
		
		switch(RotationType){
		case RotationEnum.Classic:
			StartClassicRotation();
			break;
		case RotationEnum.Acceleration:
			StartAccelerationRotation();
			break;
		case RotationEnum.Joystick:
			StartJoystickRotation();
			break;
		case RotationEnum.Gyroscope:
			StartGyroscopeRotation();
			break;
		}

		// dpi divides the classic drag value, so denser screens need more pixels of drag for the
		// same rotation.
		dpi = Screen.dpi/100;
		if(dpi == 0)dpi = 1.6f;
		// Created at runtime; Update writes into it every frame, which works because Unity runs
		// Start before the first Update.
		Value = gameObject.AddComponent<FPTouchControllerValue>();
		// Mouse simulation stays possible only in the Windows and macOS editors; player builds
		// always read real touches.
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor){
			SimulateTouch = false;
		}
	}
	
	// start joystick function
	void StartDynamicJoystick(){
		if(!DynamicJoystick.CustomMotionArea){
			// Default area is the left of the screen, ending 50 px before the centre; on a 1000 px
			// wide screen it covers x 0 to 450.
			DynamicJoystick.MotionArea = new Rect(0,0,Screen.width/2-50,Screen.height);
		}
		StartStaticJoystick();
		// Set after StartStaticJoystick, which sets 1/StaticJoystick.MaxDistance: the dynamic
		// stick's travel is clamped by DynamicJoystick.MaxDistance, so its output is scaled by it.
		PositionMultiplier = 1/DynamicJoystick.MaxDistance;
	}
	
	void StartAccelerationJoystick(){
		// Tilt control shows no stick, so both sprites get alpha 0; StartStaticJoystick still
		// positions them.
		JoystickBackground.color = new Color(JoystickBackground.color.r,JoystickBackground.color.g,JoystickBackground.color.b,0);
		Stick.color = new Color(Stick.color.r,Stick.color.g,Stick.color.b,0);
		StartStaticJoystick();
	}
	
	void StartStaticJoystick(){
		if(StaticJoystick.Position == Vector3.zero){
			StaticJoystick.Position = JoystickBackground.transform.position;
		}
		JoystickBackground.transform.position = StaticJoystick.Position;
		Stick.transform.position = StaticJoystick.Position;
		// Full deflection maps to 1: with MaxDistance 0.3 the multiplier is 3.33, and a 0.3 offset
		// yields 1.0.
		PositionMultiplier = 1/StaticJoystick.MaxDistance;
	}

	// start rotation function
	void StartClassicRotation(){
		if(!ClassicRotation.CustomRotationArea){
			// Default area starts 45 px left of centre and is width/2+45 wide, so it reaches the
			// right edge; on a 1000 px screen it spans x 455 to 1000, 5 px after the default
			// dynamic joystick area ends.
			ClassicRotation.RotationMotionArea = new Rect(Screen.width/2-45,0,Screen.width/2+45, Screen.height);
		}
		// The rotation joystick sprites are optional in this mode, hence the null checks; they are
		// hidden by setting alpha to 0.
		if(JoystickRotation.JoystickBackground != null)JoystickRotation.JoystickBackground.color = new Color(JoystickRotation.JoystickBackground.color.r,JoystickRotation.JoystickBackground.color.g,JoystickRotation.JoystickBackground.color.b,0);
		if(JoystickRotation.Stick != null)JoystickRotation.Stick.color = new Color(JoystickRotation.Stick.color.r,JoystickRotation.Stick.color.g,JoystickRotation.Stick.color.b,0);
	}

	void StartJoystickRotation(){
		// Unlike the other rotation setups this one has no null checks, so both rotation joystick
		// sprites must be assigned.
		if(JoystickRotation.Position == Vector3.zero){
			JoystickRotation.Position = JoystickRotation.JoystickBackground.transform.position;
		}
		JoystickRotation.JoystickBackground.transform.position = JoystickRotation.Position;
		JoystickRotation.Stick.transform.position = JoystickRotation.Position;
		PositionMultiplierRotation = 1/JoystickRotation.MaxDistance;
	}

	void StartAccelerationRotation(){
		if(JoystickRotation.JoystickBackground != null)JoystickRotation.JoystickBackground.color = new Color(JoystickRotation.JoystickBackground.color.r,JoystickRotation.JoystickBackground.color.g,JoystickRotation.JoystickBackground.color.b,0);
		if(JoystickRotation.Stick != null)JoystickRotation.Stick.color = new Color(JoystickRotation.Stick.color.r,JoystickRotation.Stick.color.g,JoystickRotation.Stick.color.b,0);
	}

	void StartGyroscopeRotation(){
		// Without gyroscope support the gyro stays disabled, and InputGyroscopeRotation then
		// leaves RotationValue untouched.
		if(SystemInfo.supportsGyroscope){
			Input.gyro.enabled = true;
		}
		if(JoystickRotation.JoystickBackground != null)JoystickRotation.JoystickBackground.color = new Color(JoystickRotation.JoystickBackground.color.r,JoystickRotation.JoystickBackground.color.g,JoystickRotation.JoystickBackground.color.b,0);
		if(JoystickRotation.Stick != null)JoystickRotation.Stick.color = new Color(JoystickRotation.Stick.color.r,JoystickRotation.Stick.color.g,JoystickRotation.Stick.color.b,0);
	}

	void Update () {
		if(SimulateTouch){
			InputSimulate();
		}else{
			InputMobile();
		}

		// if no controller input slowlier will be stop (but not immediatly); the tilt joystick has
		// no finger and keeps the value it read
		if(JoystickfinderId == -1 && JoystickType != JoystickEnum.Acceleration){
			// t is deltaTime*20, so at 60 fps about a third of the remaining value goes each
			// frame; Lerp clamps t, so a frame longer than 0.05 s zeroes it at once.
			JoystickValue = Vector2.Lerp(JoystickValue,Vector2.zero,Time.deltaTime*20);
		}
		
		// Rotation Smooth
		if(isRotationSmooth){
			// Runs before the values are sent, so Value receives the averaged rotation.
			RotationSmooth();
		}

		// update the input value
		Value.SetJoystickValue(JoystickValue);
		Value.SetRotationValue(RotationValue);
	}
	
	// input mobile Function
	void InputMobile(){
		// Each joystick reader is paired with its hide/show effect so the sprites react in the
		// same frame; tilt and gyro have no visuals to update.
		switch(JoystickType){
		case JoystickEnum.Dynamic:
			InputDynamicJoystick();
			HideShowDynamicJoystick();
			break;
		case JoystickEnum.Static:
			InputStaticJoystick();
			HideShowStaticJoystick();
			break;
		case JoystickEnum.Acceleration:
			InputAccelerationJoystick();
			break;
		}
		switch(RotationType){
		case RotationEnum.Classic:
			InputClassicRotation();
			break;
		case RotationEnum.Acceleration:
			InputAccelerationRotation();
			break;
		case RotationEnum.Gyroscope:
			InputGyroscopeRotation();
			break;
		case RotationEnum.Joystick:
			InputJoystickRotation();
			HideShowJoystickRotation();
			break;
		}
	}
	
	// Static Joystick Input (NGUI)
	void InputStaticJoystick(){
		// Every active touch is scanned. The joystick goes to a finger that begins over the
		// background or stick widget, as NGUI's hovered object reports, and a later finger doing
		// the same takes it over.
		for(int i=0,max=Input.touchCount;i<max;i++){
			Touch touch = Input.GetTouch(i);
			
			if(touch.phase == TouchPhase.Began){
				
				if(UICamera.hoveredObject == JoystickBackground.gameObject || UICamera.hoveredObject == Stick.gameObject){
					JoystickfinderId = touch.fingerId;
					// touch.position is in pixels; dividing by the screen size and clamping gives
					// 0..1 viewport coordinates with z 0 for the NGUI camera.
					Vector3 pos = touch.position;
					pos.x = Mathf.Clamp01(pos.x/Screen.width);
					pos.y = Mathf.Clamp01(pos.y/Screen.height);
					// On the grab frame the stick jumps to the finger without clamping; clamping
					// starts with the next Moved or Stationary phase.
					Stick.transform.position = NGUICamera.ViewportToWorldPoint(pos);
				}
			}
			if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved){
				if(JoystickfinderId == touch.fingerId){
					Vector3 pos = touch.position;
					pos.x = Mathf.Clamp01(pos.x/Screen.width);
					pos.y = Mathf.Clamp01(pos.y/Screen.height);
					Vector3 newpos = NGUICamera.ViewportToWorldPoint(pos);
					// The stick is kept within MaxDistance of the background, and its offset times
					// PositionMultiplier becomes the value, with z dropped by the Vector2 cast.
					Stick.transform.position = Clamp(JoystickBackground.transform.position,newpos,StaticJoystick.MaxDistance);
					Vector2 pos2 = (Vector2)(Stick.transform.position-JoystickBackground.transform.position)*PositionMultiplier;
					JoystickValue = pos2;
				}
			}
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				// Only the owning finger releases; JoystickValue is left as it is and decays in
				// Update.
				if(JoystickfinderId == touch.fingerId){
					JoystickfinderId = -1;
				}
			}
		}
	}

	// Dynamic Joystick
	void InputDynamicJoystick(){
		for(int i=0,max=Input.touchCount;i<max;i++){
			Touch touch = Input.GetTouch(i);
			
			if(touch.phase == TouchPhase.Began){
				// The joystick base is placed wherever a finger begins inside MotionArea, so the
				// value starts from zero at the touch point.
				if(DynamicJoystick.MotionArea.Contains(touch.position)){
					JoystickfinderId = touch.fingerId;
					Vector3 pos = touch.position;
					pos.x = Mathf.Clamp01(pos.x/Screen.width);
					pos.y = Mathf.Clamp01(pos.y/Screen.height);
					JoystickBackground.transform.position = NGUICamera.ViewportToWorldPoint(pos);
				}
			}
			if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved){
				if(JoystickfinderId == touch.fingerId){
					Vector3 pos = touch.position;
					pos.x = Mathf.Clamp01(pos.x/Screen.width);
					pos.y = Mathf.Clamp01(pos.y/Screen.height);
					Vector3 newpos = NGUICamera.ViewportToWorldPoint(pos);
					// Travel is measured from the moved base and limited by
					// DynamicJoystick.MaxDistance, matching the multiplier StartDynamicJoystick
					// set.
					Stick.transform.position = Clamp(JoystickBackground.transform.position,newpos,DynamicJoystick.MaxDistance);
					Vector2 pos2 = (Vector2)(Stick.transform.position-JoystickBackground.transform.position)*PositionMultiplier;
					JoystickValue = pos2;
				}
			}
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				if(JoystickfinderId == touch.fingerId){
					JoystickfinderId = -1;
				}
			}
		}
	}

	// Acceleration Joystick
	void InputAccelerationJoystick(){
		// Tilt is read every frame without smoothing or sensitivity; the device's x and y
		// acceleration become the value directly.
		JoystickValue = new Vector2(Input.acceleration.x,Input.acceleration.y);
	}

	// Classic Rotation Input
	void InputClassicRotation(){
		for(int i=0,max=Input.touchCount;i<max;i++){
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began){
				if(ClassicRotation.RotationMotionArea.Contains(touch.position)){
					RotationfinderId = touch.fingerId;
				}
			}
			if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved){
				if(RotationfinderId == touch.fingerId){
					// deltaPosition is the pixel movement since the last frame, so a stationary
					// finger yields 0.
					Vector3 pos = touch.deltaPosition;
					// Sensitivity enters twice, so it acts squared; a 10 px drag with Sensitivity
					// 1, a 0.016 s frame and dpi 1.6 gives 10*0.016/1.6 = 0.1.
					RotationValue.x = pos.x*Sensitivity.x*Time.deltaTime*(Sensitivity.x/dpi);
					RotationValue.y = pos.y*Sensitivity.y*Time.deltaTime*(Sensitivity.y/dpi);
				}
			}
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				if(RotationfinderId == touch.fingerId){
					RotationfinderId = -1;
					// Rotation stops at once on release, while the movement value decays instead.
					RotationValue = Vector2.zero;
				}
			}
		}
	}

	void InputAccelerationRotation(){
		// Tilt maps to look with the y axis inverted and a fixed divisor of 3.
		RotationValue = new Vector2(Input.acceleration.x*Sensitivity.x/3,-Input.acceleration.y*Sensitivity.y/3);
	}

	void InputGyroscopeRotation(){
		if(SystemInfo.supportsGyroscope){
			// Rotation rate around the device's y axis drives horizontal look, negated, and rate
			// around x drives vertical look.
			RotationValue = new Vector2(-Input.gyro.rotationRate.y*Sensitivity.x/3, Input.gyro.rotationRate.x*Sensitivity.y/3);
		}
	}

	void InputJoystickRotation(){
		for(int i=0,max=Input.touchCount;i<max;i++){
			Touch touch = Input.GetTouch(i);
			
			if(touch.phase == TouchPhase.Began){
				
				if(UICamera.hoveredObject == JoystickRotation.JoystickBackground.gameObject || UICamera.hoveredObject == JoystickRotation.Stick.gameObject){
					RotationfinderId = touch.fingerId;
					Vector3 pos = touch.position;
					pos.x = Mathf.Clamp01(pos.x/Screen.width);
					pos.y = Mathf.Clamp01(pos.y/Screen.height);
					JoystickRotation.Stick.transform.position = NGUICamera.ViewportToWorldPoint(pos);
				}
			}
			if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved){
				if(RotationfinderId == touch.fingerId){
					Vector3 pos = touch.position;
					pos.x = Mathf.Clamp01(pos.x/Screen.width);
					pos.y = Mathf.Clamp01(pos.y/Screen.height);
					Vector3 newpos = NGUICamera.ViewportToWorldPoint(pos);
					JoystickRotation.Stick.transform.position = Clamp(JoystickRotation.JoystickBackground.transform.position,newpos,JoystickRotation.MaxDistance);
					Vector2 pos2 = (Vector2)(JoystickRotation.Stick.transform.position-JoystickRotation.JoystickBackground.transform.position)*PositionMultiplierRotation;
					// At full deflection with Sensitivity 1, each axis reaches 0.5 here.
					pos2.x*= Sensitivity.x/2;
					pos2.y*= Sensitivity.y/2;
					RotationValue = pos2;
				}
			}
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				if(RotationfinderId == touch.fingerId){
					RotationValue = Vector2.zero;
					RotationfinderId = -1;
				}
			}
		}
	}
	

	void InputSimulate(){
		// Only the touch-driven types have mouse paths; with tilt or gyroscope selected,
		// simulation leaves those values as they are.
		switch(JoystickType){
		case JoystickEnum.Dynamic:
			InputSimulateDynamicJoystick();
			HideShowDynamicJoystick();
			break;
		case JoystickEnum.Static:
			InputSimulateStaticJoystick();
			HideShowStaticJoystick();
			break;
		}

		switch(RotationType){
		case RotationEnum.Classic:
			InputSimulateClassicRotation();
			break;
		case RotationEnum.Joystick:
			InputSimulateJoystickRotation();
			HideShowJoystickRotation();
			break;
		}
	}

	void InputSimulateClassicRotation(){
		if(Input.GetMouseButtonDown(0)){
			if(ClassicRotation.RotationMotionArea.Contains(Input.mousePosition)){
				// The mouse has no finger id, so 1 marks it as owner.
				RotationfinderId = 1;
				RotationLastPos = Input.mousePosition;
			}
		}
		if(Input.GetMouseButton(0)){
			if(RotationfinderId == 1){
				// The drag delta is taken from the previous mouse position, and RotationLastPos
				// then moves on so the next frame measures only new movement.
				Vector3 pos = Input.mousePosition-RotationLastPos;
				RotationValue.x = pos.x*Sensitivity.x*Time.deltaTime*(Sensitivity.x/dpi);
				RotationValue.y = pos.y*Sensitivity.y*Time.deltaTime*(Sensitivity.y/dpi);
				RotationLastPos = Input.mousePosition;
			}
		}
		if(Input.GetMouseButtonUp(0)){
			if(RotationfinderId == 1){
				RotationfinderId = -1;
				RotationValue = Vector2.zero;
			}
		}
	}

	void InputSimulateJoystickRotation(){
		if(Input.GetMouseButtonDown(0)){
			if(UICamera.hoveredObject == JoystickRotation.JoystickBackground.gameObject || UICamera.hoveredObject == JoystickRotation.Stick.gameObject){
				RotationfinderId = 1;
				Vector3 pos = Input.mousePosition;
				pos.x = Mathf.Clamp01(pos.x/Screen.width);
				pos.y = Mathf.Clamp01(pos.y/Screen.height);
				JoystickRotation.Stick.transform.position = NGUICamera.ViewportToWorldPoint(pos);
			}
		}
		if(Input.GetMouseButton(0)){
			if(RotationfinderId == 1){
				Vector3 pos = Input.mousePosition;
				pos.x = Mathf.Clamp01(pos.x/Screen.width);
				pos.y = Mathf.Clamp01(pos.y/Screen.height);
				Vector3 newpos = NGUICamera.ViewportToWorldPoint(pos);
				JoystickRotation.Stick.transform.position = Clamp(JoystickRotation.JoystickBackground.transform.position,newpos,JoystickRotation.MaxDistance);
				Vector2 pos2 = (Vector2)(JoystickRotation.Stick.transform.position-JoystickRotation.JoystickBackground.transform.position)*PositionMultiplierRotation;
				pos2.x*= Sensitivity.x/2;
				pos2.y*= Sensitivity.y/2;
				RotationValue = pos2;
			}
		}
		if(Input.GetMouseButtonUp(0)){
			// Any mouse release clears rotation, even when the press began on the movement
			// joystick.
			RotationValue = Vector2.zero;
			RotationfinderId = -1;
		}
	}

	void InputSimulateStaticJoystick(){
		if(Input.GetMouseButtonDown(0)){
			
			if(UICamera.hoveredObject == JoystickBackground.gameObject || UICamera.hoveredObject == Stick.gameObject){
				JoystickfinderId = 1;
				Vector3 pos = Input.mousePosition;
				pos.x = Mathf.Clamp01(pos.x/Screen.width);
				pos.y = Mathf.Clamp01(pos.y/Screen.height);
				Stick.transform.position = NGUICamera.ViewportToWorldPoint(pos);
			}
		}
		// GetMouseButton is also true on the press frame, so unlike the touch path the stick is
		// clamped in the same frame it is grabbed.
		if(Input.GetMouseButton(0) && JoystickfinderId != -1){
				Vector3 pos = Input.mousePosition;
				pos.x = Mathf.Clamp01(pos.x/Screen.width);
				pos.y = Mathf.Clamp01(pos.y/Screen.height);
				Vector3 newpos = NGUICamera.ViewportToWorldPoint(pos);
				Stick.transform.position = Clamp(JoystickBackground.transform.position,newpos,StaticJoystick.MaxDistance);
				Vector2 pos2 = (Vector2)(Stick.transform.position-JoystickBackground.transform.position)*PositionMultiplier;
				JoystickValue = pos2;
			}
		
		if(Input.GetMouseButtonUp(0)){
			// Release clears ownership wherever the press began; JoystickValue then decays in
			// Update.
			JoystickfinderId = -1;
		}
	}
	
	void InputSimulateDynamicJoystick(){
		if(Input.GetMouseButtonDown(0)){
			// Input.mousePosition is in pixels with a bottom-left origin, the same space as
			// MotionArea.
			if(DynamicJoystick.MotionArea.Contains(Input.mousePosition)){
				JoystickfinderId = 1;
				Vector3 pos = Input.mousePosition;
				pos.x = Mathf.Clamp01(pos.x/Screen.width);
				pos.y = Mathf.Clamp01(pos.y/Screen.height);
				JoystickBackground.transform.position = NGUICamera.ViewportToWorldPoint(pos);
			}
		}
		if(Input.GetMouseButton(0) && JoystickfinderId != -1){
				Vector3 pos = Input.mousePosition;
				pos.x = Mathf.Clamp01(pos.x/Screen.width);
				pos.y = Mathf.Clamp01(pos.y/Screen.height);
				Vector3 newpos = NGUICamera.ViewportToWorldPoint(pos);
				Stick.transform.position = Clamp(JoystickBackground.transform.position,newpos,DynamicJoystick.MaxDistance);
				Vector2 pos2 = (Vector2)(Stick.transform.position-JoystickBackground.transform.position)*PositionMultiplier;
				JoystickValue = pos2;
			}

		if(Input.GetMouseButtonUp(0)){
			JoystickfinderId = -1;
		}
	}
	
	void HideShowDynamicJoystick(){	
		// While held, the sprites fade towards ShowAlpha. When free they fade towards HideAlpha
		// and the stick eases back to the base centre. Lerp clamps t, so a speed of 20 at 60 fps
		// covers about a third of the gap per frame.
		if(JoystickfinderId!=-1){
			if(DynamicJoystick.HideShowEffect){
				JoystickBackground.color = Color.Lerp(JoystickBackground.color, new Color(JoystickBackground.color.r,JoystickBackground.color.g,JoystickBackground.color.b,DynamicJoystick.ShowAlpha), Time.deltaTime*DynamicJoystick.ShowSpeed);
				Stick.color = Color.Lerp(Stick.color, new Color(Stick.color.r,Stick.color.g,Stick.color.b,DynamicJoystick.ShowAlpha), Time.deltaTime*DynamicJoystick.ShowSpeed);
			}
		}else{
			if(DynamicJoystick.HideShowEffect){
				JoystickBackground.color = Color.Lerp(JoystickBackground.color, new Color(JoystickBackground.color.r,JoystickBackground.color.g,JoystickBackground.color.b,DynamicJoystick.HideAlpha), Time.deltaTime*DynamicJoystick.HideSpeed);
				Stick.color = Color.Lerp(Stick.color, new Color(Stick.color.r,Stick.color.g,Stick.color.b,DynamicJoystick.HideAlpha), Time.deltaTime*DynamicJoystick.HideSpeed);
				Stick.transform.position = Vector3.Lerp(Stick.transform.position, JoystickBackground.transform.position, Time.smoothDeltaTime*20);
			}else{
				// Without the effect, colors are left alone and the stick snaps back to the base
				// at once.
				Stick.transform.position = JoystickBackground.transform.position;
			}
		}
	}
	
	void HideShowStaticJoystick(){	
		// Same fade and recentre rules as the dynamic joystick, using the StaticJoystick settings.
		if(JoystickfinderId!=-1){
			if(StaticJoystick.HideShowEffect){
				JoystickBackground.color = Color.Lerp(JoystickBackground.color, new Color(JoystickBackground.color.r,JoystickBackground.color.g,JoystickBackground.color.b,StaticJoystick.ShowAlpha), Time.deltaTime*StaticJoystick.ShowSpeed);
				Stick.color = Color.Lerp(Stick.color, new Color(Stick.color.r,Stick.color.g,Stick.color.b,StaticJoystick.ShowAlpha), Time.deltaTime*StaticJoystick.ShowSpeed);
			}
		}else{
			if(StaticJoystick.HideShowEffect){
				JoystickBackground.color = Color.Lerp(JoystickBackground.color, new Color(JoystickBackground.color.r,JoystickBackground.color.g,JoystickBackground.color.b,StaticJoystick.HideAlpha), Time.deltaTime*StaticJoystick.HideSpeed);
				Stick.color = Color.Lerp(Stick.color, new Color(Stick.color.r,Stick.color.g,Stick.color.b,StaticJoystick.HideAlpha), Time.deltaTime*StaticJoystick.HideSpeed);
				Stick.transform.position = Vector3.Lerp(Stick.transform.position, JoystickBackground.transform.position, Time.smoothDeltaTime*20);
			}else{
				Stick.transform.position = JoystickBackground.transform.position;
			}
		}
	}

	void HideShowJoystickRotation(){	
		// Same rules for the rotation joystick, keyed on RotationfinderId and the JoystickRotation
		// settings.
		if(RotationfinderId!=-1){
			if(JoystickRotation.HideShowEffect){
				JoystickRotation.JoystickBackground.color = Color.Lerp(JoystickRotation.JoystickBackground.color, new Color(JoystickRotation.JoystickBackground.color.r,JoystickRotation.JoystickBackground.color.g,JoystickRotation.JoystickBackground.color.b,JoystickRotation.ShowAlpha), Time.deltaTime*JoystickRotation.ShowSpeed);
				JoystickRotation.Stick.color = Color.Lerp(JoystickRotation.Stick.color, new Color(JoystickRotation.Stick.color.r,JoystickRotation.Stick.color.g,JoystickRotation.Stick.color.b,JoystickRotation.ShowAlpha), Time.deltaTime*JoystickRotation.ShowSpeed);
			}
		}else{
			if(JoystickRotation.HideShowEffect){
				JoystickRotation.JoystickBackground.color = Color.Lerp(JoystickRotation.JoystickBackground.color, new Color(JoystickRotation.JoystickBackground.color.r,JoystickRotation.JoystickBackground.color.g,JoystickRotation.JoystickBackground.color.b,JoystickRotation.HideAlpha), Time.deltaTime*JoystickRotation.HideSpeed);
				JoystickRotation.Stick.color = Color.Lerp(JoystickRotation.Stick.color, new Color(JoystickRotation.Stick.color.r,JoystickRotation.Stick.color.g,JoystickRotation.Stick.color.b,JoystickRotation.HideAlpha), Time.deltaTime*JoystickRotation.HideSpeed);
				JoystickRotation.Stick.transform.position = Vector3.Lerp(JoystickRotation.Stick.transform.position, JoystickRotation.JoystickBackground.transform.position, Time.smoothDeltaTime*20);
			}else{
				JoystickRotation.Stick.transform.position = JoystickRotation.JoystickBackground.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Returns y unless it lies farther than maxdistance from p; then it returns the point
	/// maxdistance from p in the direction of y. With p (0,0,0), y (0.6,0,0) and max 0.3 it gives
	/// (0.3,0,0); when p equals y, y is returned.
	/// </summary>
	Vector3 Clamp(Vector3 p, Vector3 y, float maxdistance){
		if(Vector3.Distance(p,y)>maxdistance){
			Vector3 dif = y-p;
			dif.Normalize();
			return dif*maxdistance+p;
		}else{
			return y;
		}
	}

	// set the type of Joystick
	public static void SetJoystickType(JoystickEnum type){
		// Needs instance from Start; it runs only the new type's setup and does not undo changes
		// made by the previous type's setup.
		instance.JoystickType = type;
		switch(type){
		case JoystickEnum.Dynamic:
			instance.StartDynamicJoystick();
			break;
		case JoystickEnum.Static:
			instance.StartStaticJoystick();
			break;
		case JoystickEnum.Acceleration:
			instance.StartAccelerationJoystick();
			break;
		}
	}

	// set the type of Rotation
	public static void SetRotationType(RotationEnum type){
		// Same pattern for rotation; Sensitivity and smoothing settings stay as they are.
		instance.RotationType = type;
		switch(type){
		case RotationEnum.Classic:
			instance.StartClassicRotation();
			break;
		case RotationEnum.Acceleration:
			instance.StartAccelerationRotation();
			break;
		case RotationEnum.Joystick:
			instance.StartJoystickRotation();
			break;
		case RotationEnum.Gyroscope:
			instance.StartGyroscopeRotation();
			break;
		}
	}

	// function for smooth the rotation between 0-20 steps (about 0.33 sec)
	// the smooth is an average between the steps. Each step is a rotation value movement. It good work with slowly movements
	void RotationSmooth(){
		// The newest value is added, the oldest is dropped once the list reaches
		// RotationSmoothSteps, and the mean of the rest becomes RotationValue; with 20 steps the
		// list holds 19 samples.
		Vector2 current = Vector2.zero;
		RotationSmoothArray.Add(RotationValue);
		if(RotationSmoothArray.Count >= RotationSmoothSteps){
			RotationSmoothArray.RemoveAt(0);
		}
		
		for(int i=0;i<RotationSmoothArray.Count;i++){
			current+=RotationSmoothArray[i];
		}
		current/= RotationSmoothArray.Count;
		// The average is written back, so when no input overwrites RotationValue the next frame
		// adds that average again; the slowdown below is what brings it to zero.
		RotationValue = current;

		// slow down the effect if no finger is touch
		if(RotationfinderId == -1)RotationValue = Vector3.Lerp(RotationValue,Vector3.zero,Time.deltaTime*RotationSmoothSlowDown);
	}
}
