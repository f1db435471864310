/*
 * Holds a company's provider settings: service order and client account number ranges, sync
 * strategy and period, working days and hours, and UTC timestamps. The constructor sets all four
 * number bounds to 1, and GetNextClientAccountNumber derives the next account number from the last
 * one.
 */
using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrderCommon.Domain.Models.Services
{
    public class ServiceProvider : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public string ProviderName { get; set; }
        public int? FirstServiceOrderNumber { get; set; }
        public int? LastServiceOrderNumber { get; set; }
        public int? FirstClientAccountNumber { get; set; }
        public int? LastClientAccountNumber { get; set; }
        public int SyncPeriodDays { get; set; } = 1;
        public SynchronizationStrategy SynchronizationStrategy { get; set; }
        public int CompanyId { get; set; }
        public Company Company { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public DateTime UpdatedOnUtc { get; set; }
        
        public WeekDays WorkingDays { get; set; } = WeekDays.Monday | WeekDays.Tuesday | WeekDays.Wednesday | WeekDays.Thursday | WeekDays.Friday;

        /// <summary>
        /// Whole hours as ints, defaulting to 7 and 18; no ordering between start and end is
        /// enforced here.
        /// </summary>
        public int WorkingHoursStart { get; set; } = 7;

        public int WorkingHoursEnd { get; set; } = 18;

        public ServiceProvider()
        {
            FirstClientAccountNumber = 1;
            FirstServiceOrderNumber = 1;
            LastClientAccountNumber = 1;
            LastServiceOrderNumber = 1;
        }

        public string GetMetadata()
        {
            return $"{ProviderName}|{CompanyId}";
        }

        /// <summary>
        /// Adds one to the last number without storing it, so repeated calls return the same value
        /// until LastClientAccountNumber changes; null counts as 0 giving 1, and the default of 1
        /// gives 2.
        /// </summary>
        public int GetNextClientAccountNumber()
        {
            var nextClientAccountNumber = ((this.LastClientAccountNumber ?? 0) + 1);
            return nextClientAccountNumber;
        }
    }
}
