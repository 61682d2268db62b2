/*
 * A screen with an integer Name, a load flag, and begin-init and begin-exit steps.
 */
namespace BDFramework.ScreenView
{
    public interface IScreenView
    {
        int Name { get; set; }
        bool IsLoad { get; }
        void BeginInit();
        void BeginExit();
    }
}
