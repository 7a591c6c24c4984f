namespace Play.Scene
{
    /// <summary>
    /// 场景上下文
    /// </summary>
    public interface IContext
    {
        SceneInfo Info { get; }
    }
}
