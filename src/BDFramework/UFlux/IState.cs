/*
 * A state with an integer Source and field values read by name.
 */
namespace BDFramework.UFlux
{
    public interface IState
    {
        int Source { get; }

        object GetValue(string fieldName);
    }
}
