/*
 * Employee id and display names held by the order context; either name may be null.
 */
namespace ServiceOrderCommon.Service.Context.Views
{
    public sealed class OrderContextEmployeeView
    {
        public int Id { get; set; }
        public string? AliasFullName { get; set; }
        public string? FullName { get; set; }
    }
}
