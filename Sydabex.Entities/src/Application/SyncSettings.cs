/*
 * Data entity holding a company id, an employee id, a table name and a last-sync UTC timestamp,
 * with no behavior of its own.
 */
using System;
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Application
{
    public class SyncSettings : BaseEntity
    {
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string TableName { get; set; }
        public DateTime LastSyncOnUtc { get; set; }
    }
}
