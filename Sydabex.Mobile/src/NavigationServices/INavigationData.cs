namespace Sydabex.Mobile.NavigationServices
{
    /// <summary>
    /// The data a view model receives in InitializeAsync when it is navigated to.
    /// </summary>
    public interface INavigationData
    {
        TData GetDataOfType<TData>() where TData : class, INavigationData;
    }
}
