/*
 * Records changed properties by name and returns the recorded names as an array.
 */
namespace BDFramework.UFlux
{
    public interface IPropertyChange
    {
        void SetPropertyChange(string name);
        string[] GetChangedPropertise();
    }
}
