// Engine stand-in (not the engine itself): the UI image whose rect the health bars resize.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public RectTransform rectTransform { get; } = new RectTransform();
    }
}
