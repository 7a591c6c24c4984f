/*
 * Runs a fixed list of sub-commands in order. The next one starts only from the previous one's
 * Success callback, and each result becomes the next command's content. When the last one
 * succeeds, the macro reports the final result through its own Success.
 */
using System.Collections.Generic;

namespace Common.Command
{
    /// <summary>
    /// 宏命令：依次执行子命令，前一个成功后执行下一个
    /// </summary>
    public abstract class MacroCommand<T> : Command<T>
    {
        private List<Command<T>> mSubCommands = new List<Command<T>>();

        /// <summary>
        /// InitCommand is called from this base constructor, so it runs before the subclass
        /// constructor body and cannot rely on values set there.
        /// </summary>
        protected MacroCommand()
        {
            InitCommand();
        }

        /// <summary>
        /// 添加子命令
        /// </summary>
        protected abstract void InitCommand();

        protected void AddSubCommand(Command<T> command)
        {
            mSubCommands.Add(command);
        }

        protected override void OnExecute()
        {
            ExecuteSubCommand(0, content);
        }

        private void ExecuteSubCommand(int index, T content)
        {
            if (index < mSubCommands.Count)
            {
                // A sub-command that never calls Success halts the chain at that point. With no
                // sub-commands, Success fires at once with the input content.
                mSubCommands[index].Execute(content, result => ExecuteSubCommand(index + 1, result));
            }
            else
            {
                Success(content);
            }
        }
    }
}
