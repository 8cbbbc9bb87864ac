using UnityEngine;
using static Build;

public static class MapSelectScene
{
    public static void Build()
    {
    }

}
