// Stand-in for TextMeshPro, which comes with the Unity engine: a label holds its text; nothing is drawn.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
