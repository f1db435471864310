using SimpleInjector;

namespace Sydabex.Core.DependencyInjection
{
    /// <summary>
    /// Implemented by each assembly's registrar; Register adds that assembly's services to the
    /// shared container before anything is resolved from it.
    /// </summary>
    public interface IDependencyRegistrar
    {
        void Register(Container container);
    }
}
