/*
 * Holds the name, alias, email and title of one person assigned to a service order, all as
 * optional strings.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ServiceOrderAssigneeReport
    {
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? Alias { get; set;}
        public string? Email { get; set; }
        public string? Title { get; set; }
    }
}
