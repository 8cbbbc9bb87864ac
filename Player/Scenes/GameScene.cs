using UnityEngine;
using static Build;

public static class GameScene
{
    public static void Build()
    {
    }

}
