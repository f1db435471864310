/*
 * Many names here share a number: Default, InStock, Visible, Included, Yes, Both, Published and
 * ForAllScope are all 0, and Optional's aliases are 2.
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Availability of a service task on an order item.
    /// </summary>
    public enum ServiceTaskAvailability
    {
        Default = 0,
        InStock = Default,
        Visible = Default,
        Optional = 2,
        Included = Default,
        Yes = Included,
        IfSelected = Optional,
        Mandatory = 5,
        None = 6,
        NotAvailable = None,
        AsFound = 7,
        AsLeft = 8,
        Unselected = 9,
        TextBox = 10,
        Active = 11,
        /// <summary>
        /// Both resolves to Default even though Both is declared further down, so Published is 0.
        /// </summary>
        Published = Both,
        ForApprovalComment = OptionOnly,
        AlwaysChecked = 14,
        WorkOrderAndQuoteOnly = LevelOrOption,
        Both = Default,
        OptionOnly = Optional,
        LevelOrOption = 18,
        ForAllScope = Default,
        ForAnyInstallation = Optional,
        ForLaboratory = 21,
        MandatoryOnWorkOrder = Optional,
        Calibration = 23,
        StateCertification = 24
    }
}
