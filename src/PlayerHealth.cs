/*
 * Tracks the player's health, flashes the screen and points a hit marker toward each hit, and ends
 * the game once health reaches zero. TakeDamage sets the damaged flag, and the next Update clears
 * it after playing a sound and setting the damage image to the flash colour. Later frames fade
 * that image toward clear. Death runs once: it hides the UI and gun camera, triggers the die
 * animations and sets the game state to over.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
	public float startingHealth;
	public float currentHealth;
	public float flashSpeed = 5f;
	
	public UISlider healthSlider;
	public UISprite damageImage;
	
	public Color flashColour = new Color(1f, 0f, 0f, 1f);
	FPTController fptController;
	bool isDead;
	public bool damaged;

	//set gun/ui active off when player ran out of health
	public Camera gunCamera;
	public UIPanel gameUI;
	public UIPanel itemSelectUI;
	public Animator cameraAnimator;
	public Animator handAnimator;
	public AudioClip[] damagedSound;
	AudioSource aidioSource;
	
	public Transform hitRoot;
	public UISprite hitScreenFlash;
	
	public Vector3		hitPos;
	void Start ()
	{
		fptController = GetComponent<FPTController> ();

		aidioSource = GetComponent<AudioSource> ();
		if(PlayerPrefs.GetInt("Skin") == 3) {
			// This runs before currentHealth is set, so the slider uses the raised maximum; for
			// example, 100 becomes 150.
			startingHealth = startingHealth + (startingHealth * 0.5f);   // 영웅스킨 사용시 생명력 50% 추가
		}
		currentHealth = startingHealth;
	}
	
	void Update ()
	{
		if (isDead) {
						return;
		}

		if (damaged) {
						if(PlayerPrefs.GetInt ("effectoff") == 0) {
							// The skin number is the sound index, so each skin number in use needs
							// a clip.
							aidioSource.PlayOneShot (damagedSound [PlayerPrefs.GetInt("Skin")]);
						}
						damageImage.color = flashColour;
				} else {
						damageImage.color = Color.Lerp (damageImage.color, 
			                                Color.clear, 
			                                flashSpeed * Time.deltaTime);
				}
				// The flag is cleared on every frame while alive, so a hit flashes only once.
				damaged = false;
						
	}
	
	public void TakeDamage (int amount)
	{
		damaged = true;
		
		//hitpos set to appropriate red flash on screen according to hit dir
		hitPos = GameManager.Instance.damagePos;
		
		Vector3 dir = fptController.transform.InverseTransformPoint (hitPos);
		// Atan2(x, z) measures from forward toward the right: a hit from the right gives 90, and
		// one from the left gives -90, which becomes 270.
		float angle = Mathf.Atan2 (dir.x, dir.z) * Mathf.Rad2Deg;
		if (angle < 0) angle += 360;

		hitRoot.transform.localEulerAngles = new Vector3 (0, 0, -angle);
		
		UIPlayTween playTween = gameObject.GetComponent<UIPlayTween> ();
		// The tween is added on the first hit and reused afterwards.
		if (playTween == null) playTween = gameObject.AddComponent<UIPlayTween> ();
		playTween.tweenTarget = hitScreenFlash.gameObject;
		playTween.resetOnPlay = true;
		playTween.Play (true);
				
		currentHealth -= amount;
		setPlayerHealthSlider ();

		// The isDead check stops further hits from running Death again.
		if (currentHealth <= 0f && !isDead) {
			Death ();
		}
	}

	public void setPlayerHealthSlider() {
		// A value of 75 out of 150 gives 0.5.
		healthSlider.value = currentHealth / startingHealth;
	}
		
	void Death ()
	{
		isDead = true;
		damageImage.color = flashColour;
		
		gameUI.gameObject.SetActive (false);
		itemSelectUI.gameObject.SetActive (false);
		gunCamera.gameObject.SetActive (false);
		cameraAnimator.SetTrigger ("die");
		handAnimator.SetTrigger ("die");
		
		GameManager.Instance.state = GAME_STATE.OVER;
		
		fptController.enabled = false;
		GameManager.Instance.showGameOverMessage ();
	}

	public void SetBloodImage()
	{
		// Color.Lerp clamps 5 to 1, so the image clears at once.
		damageImage.color = Color.Lerp (damageImage.color, 
		                                Color.clear, 
			                            5f);
	}
}
