using Sydabex.Mobile.Mvvm.Models;

namespace Sydabex.Mobile.DataModels
{
    /// <summary>
    /// Base of the screen data models: change notification and the dispose-once pattern of
    /// BaseModel.
    /// </summary>
    public class BaseDataModel : BaseModel
    {
    }
}
