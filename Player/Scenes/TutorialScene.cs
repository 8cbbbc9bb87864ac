using UnityEngine;
using static Build;

public static class TutorialScene
{
    public static void Build()
    {
    }

}
