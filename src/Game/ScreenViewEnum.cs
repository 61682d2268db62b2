/*
 * Screen ids, where Main is 0 and Demo1 to Demo4 are 1 to 4.
 */
namespace Game
{
    public enum ScreenViewEnum
    {
        Main,
        Demo1,
        Demo2,
        Demo3,
        Demo4,
    }
}
