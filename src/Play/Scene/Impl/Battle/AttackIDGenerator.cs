/*
 * Issues attack IDs from one counter shared by all callers; the first ID returned is 1.
 */
namespace Play.Scene.Impl.Battle
{
    /*
     * 攻击ID生成器 
     * */
    public class AttackIDGenerator
    {
        private static int mId = 0;

        public static int CreateID()
        {
            return ++mId;
        }

    }
}
