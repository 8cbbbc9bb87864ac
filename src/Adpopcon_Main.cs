using UnityEngine;

/// <summary>
/// Starts the plugin first, then the time counter and the session.
/// </summary>
public class Adpopcon_Main : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//Initialize Plugin
		IgaworksUnityPluginAOS.InitPlugin ();
		
		// Start Time Counter
		IgaworksUnityPluginAOS.Common.startApplication ();
		
		// Set Session
		IgaworksUnityPluginAOS.Common.startSession ();
		}
	
	// Update is called once per frame
	void Update () {
	
	}


}
