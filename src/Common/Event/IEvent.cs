/*
 * Read-only view of a dispatched event: its sender and optional payload.
 */
namespace Common.Event
{
    /// <summary>
    /// 事件：Target为派发者，Data为数据
    /// </summary>
    public interface IEvent
    {
        object Target { get; }
        object Data { get; }
    }
}
