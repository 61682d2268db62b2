/*
 * A service contract with a single Log method, in the windows DI demo namespace.
 */
namespace Game.demo6_UFlux._07.Windows_DI
{
    public interface ITestService
    {
        void Log();
    }
}
