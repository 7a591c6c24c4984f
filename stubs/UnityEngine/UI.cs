// Stand-in for Unity's UI, event-system and scene-management types (Unity cannot be had here): Text and Image
// only keep their text and color (nothing is drawn), a click reaches an IPointerClickHandler only when the host
// calls it, and SceneManagement has just an empty SceneManager.
namespace UnityEngine.UI
{
    /// <summary>A UI label.</summary>
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    /// <summary>A UI picture, tinted by its color.</summary>
    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Data of a pointer event.</summary>
    public class PointerEventData
    {
    }

    /// <summary>Receives clicks on its object.</summary>
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Unity's scene loading; not used here (the game loads its scenes itself).</summary>
    public static class SceneManager
    {
    }
}
