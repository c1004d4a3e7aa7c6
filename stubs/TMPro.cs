// Stand-in for TextMeshPro's UI text (engine UI, not rebuilt): it holds its text and renders nothing.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
