using UnityEngine.Events;

namespace AdMob
{

    /// <summary>
    /// 广告事件类型
    /// </summary>
    /// <typeparam name="T">广告的参数类型</typeparam>
    public class AdEvent<T> : UnityEvent<object, T> { }

}
