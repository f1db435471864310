/*
 * Entity that stores, for a company, an employee and a table name, the UTC time of the last sync.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Application
{
    public class SyncSettings : BaseEntity
    {
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string TableName { get; set; }
        public DateTime LastSyncOnUtc { get; set; }

        /// <summary>
        /// Each new instance gets a fresh Guid as its UniqueId.
        /// </summary>
        public SyncSettings()
        {
            UniqueId = System.Guid.NewGuid();
        }
    }
}
