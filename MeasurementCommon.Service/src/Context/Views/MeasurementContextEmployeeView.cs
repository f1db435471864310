/*
 * Flat view of an employee: id, alias full name and full name.
 */
namespace MeasurementCommon.Service.Context.Views;

public sealed class MeasurementContextEmployeeView
{
    public int Id { get; set; }

    public string AliasFullName { get; set; }

    public string FullName { get; set; }
}
