/*
 * Holds three public integers in a plain object with an empty constructor.
 */
namespace SplodeFramework
{
    public class LoadJointInfo
    {
        public int i;
        public int j;
        public int l;
        public LoadJointInfo()
        { }
    }
}
