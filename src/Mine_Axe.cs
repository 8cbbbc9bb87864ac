using UnityEngine;

public class Mine_Axe : MonoBehaviour {

	
	public AudioClip SFX_HIT;
	public GameObject FX_HIT;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
    /// <summary>
    /// Every trigger contact spawns the effect and plays the clip, with no filtering. This object
    /// needs an AudioSource.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Instantiate(FX_HIT, transform.position, transform.rotation);
        
		// Plays through the AudioSource on this object.
		GetComponent<AudioSource>().PlayOneShot(SFX_HIT);
        
    }
}
