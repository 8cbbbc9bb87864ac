/*
 * Shows a gain on ThisLabel as "+" and the amount, so 50 becomes "+50".
 */
using UnityEngine;

public class Label_Goldup : MonoBehaviour
{
    public UILabel ThisLabel;

    void GOLDUP(int i)
    {
        ThisLabel.text = "+" + i;
    }
}
