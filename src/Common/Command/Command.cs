/*
 * Base class for commands that take content of type T. The work runs in OnExecute, and completion
 * is reported by calling Success, which hands a result to the callback given to Execute. Success
 * may be called after Execute has returned.
 */
using UnityEngine.Events;

namespace Common.Command
{
    /// <summary>
    /// 命令基类
    /// </summary>
    public abstract class Command<T>
    {
        protected T content;
        private UnityAction<T> mOnSuccess;

        /// <summary>
        /// 执行命令，完成时回调onSuccess
        /// </summary>
        public void Execute(T content, UnityAction<T> onSuccess = null)
        {
            this.content = content;
            mOnSuccess = onSuccess;
            OnExecute();
        }

        protected abstract void OnExecute();

        /// <summary>
        /// 通知调用者命令已完成
        /// </summary>
        protected void Success(T content)
        {
            if (mOnSuccess != null)
            {
                mOnSuccess(content);
            }
        }
    }
}
