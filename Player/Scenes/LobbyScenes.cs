using UnityEngine;
using static Build;

public static class LobbyScenes
{
    public static void Lobby()
    {
    }

    public static void Character()
    {
    }

    public static void Weapon()
    {
    }

    public static void Mine()
    {
    }

}
