/*
 * Keeps a listener list per event type string and calls the listeners synchronously on Dispatch.
 * Each listener receives an IEvent whose Target is this dispatcher and whose Data is the passed
 * value. TouchManager and BattleModel inherit from it.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace Common.Event
{
    /// <summary>
    /// 事件派发器
    /// </summary>
    public class EventDispatcher
    {
        private Dictionary<string, List<UnityAction<IEvent>>> mListeners = new Dictionary<string, List<UnityAction<IEvent>>>();

        public void AddEventListener(string type, UnityAction<IEvent> listener)
        {
            List<UnityAction<IEvent>> listeners;
            if (!mListeners.TryGetValue(type, out listeners))
            {
                listeners = new List<UnityAction<IEvent>>();
                // A type's list is created on first add and kept even after all its listeners are
                // removed.
                mListeners.Add(type, listeners);
            }
            // Duplicates are not checked: a listener added twice is called twice per dispatch, and
            // each Remove takes out one copy.
            listeners.Add(listener);
        }

        public void RemoveEventListener(string type, UnityAction<IEvent> listener)
        {
            List<UnityAction<IEvent>> listeners;
            if (mListeners.TryGetValue(type, out listeners))
            {
                listeners.Remove(listener);
            }
        }

        /// <summary>
        /// 按添加顺序通知监听者；派发中移除的监听者不再被通知
        /// </summary>
        public void Dispatch(string type, object data = null)
        {
            List<UnityAction<IEvent>> listeners;
            if (!mListeners.TryGetValue(type, out listeners))
            {
                return;
            }
            // One event object is shared by every listener of this dispatch.
            IEvent evt = new DispatchedEvent { Target = this, Data = data };
            // Iterating over a snapshot lets listeners add or remove listeners mid-dispatch. Newly
            // added ones wait for the next dispatch, and the Contains check skips any removed
            // before their turn.
            foreach (UnityAction<IEvent> listener in listeners.ToArray())
            {
                if (listeners.Contains(listener))
                {
                    listener(evt);
                }
            }
        }

        private class DispatchedEvent : IEvent
        {
            public object Target { get; set; }
            public object Data { get; set; }
        }
    }
}
