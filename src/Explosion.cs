/*
 * Destroys its own object one second after it starts.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	
	float explosionTime = 1;
	
	void Start() {
		
		Destroy (gameObject, explosionTime);
	}
}
