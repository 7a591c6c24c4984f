/*
 * A single component on its own GameObject, created on first use of the class, that non-component
 * code can start coroutines on.
 */
using UnityEngine;

namespace Common.Manager
{
    /// <summary>
    /// 协程管理器，供非MonoBehaviour启动协程
    /// </summary>
    public class CoroutineManager : MonoBehaviour
    {
        public static readonly CoroutineManager Instance = new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
    }
}
