/*
 * Component with an empty Start, so attaching it does nothing.
 */
using UnityEngine;

public class UnityAnalyticsIntegration : MonoBehaviour
{
void Start () {
	
}
}
