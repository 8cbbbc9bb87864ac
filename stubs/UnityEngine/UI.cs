// Stand-in for the Unity engine (UnityEngine.UI): the Image the game fills and tints.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
    }
}
