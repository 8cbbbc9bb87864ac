using UnityEngine;
using static Build;

public static class ShopScene
{
    public static void Build()
    {
    }

}
