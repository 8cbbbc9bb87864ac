/*
 * Component whose Start and private scoreboard method are both empty, so neither does anything.
 */
using UnityEngine;

public class gameceneter : MonoBehaviour
{
void Start () {

}

void scoreboard ()
	{

	}
}
