/*
 * Empty component whose Start does nothing, so attaching it has no effect.
 */
using UnityEngine;

public class GameCenter_Main_ : MonoBehaviour
{
void Start () {

}
}
