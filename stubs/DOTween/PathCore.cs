// Stand-in for DOTween's DG.Tweening.Plugins.Core.PathCore namespace (DOTween cannot be had here): one type so
// that a using of it compiles; path tweens are not made.
namespace DG.Tweening.Plugins.Core.PathCore
{

    /// <summary>
    /// A tween path (unused)
    /// </summary>
    public class Path
    {
    }

}
