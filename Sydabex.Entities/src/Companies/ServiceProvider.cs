/*
 * Holds a company's service provider settings: a name, optional service order and client account
 * number ranges, a sync period and strategy, working days and hours, and creation and update
 * times.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Entities.Companies
{
    public class ServiceProvider : BaseEntity
    {
        public string ProviderName { get; set; }

        /// <summary>
        /// Each first and last bound is nullable, and nothing here checks that first is below last.
        /// </summary>
        public int? FirstServiceOrderNumber { get; set; }

        public int? LastServiceOrderNumber { get; set; }

        public int? FirstClientAccountNumber { get; set; }

        public int? LastClientAccountNumber { get; set; }

        /// <summary>
        /// New instances start with SyncPeriodDays 1, working days Monday to Friday combined as
        /// WeekDays flags, and hours 7 to 18.
        /// </summary>
        public int SyncPeriodDays { get; set; } = 1;

        public SynchronizationStrategy SynchronizationStrategy { get; set; }

        public WeekDays WorkingDays { get; set; } = WeekDays.Monday | WeekDays.Tuesday | WeekDays.Wednesday | WeekDays.Thursday | WeekDays.Friday;

        // Working hours
        public int WorkingHoursStart { get; set; } = 7;

        public int WorkingHoursEnd { get; set; } = 18;

        public DateTime CreatedOnUtc { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        #region Navigation Properties

        public int CompanyId { get; set; }

        public virtual Company Company { get; set; }

        #endregion
    }
}
