/*
 * Describes one task on a service order item: name, descriptions, text value, checklist visibility
 * and pass or fail, availability, order, pricing and time, as-found and as-left details, updater,
 * an override flag, a version array and a UTC update time.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public sealed class ServiceOrderItemTask : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        public string             TaskName                     { get; set; }
        public string             Description                  { get; set; }
        public string             ServiceLevelDescription      { get; set; }
        public string             TextValue                    { get; set; }
        public bool               HideFromChecklist            { get; set; }
        public ServiceTaskAvailability Availability            { get; set; }
        /// <summary>
        /// ChecklistPassFail is a nullable bool, so it holds pass, fail or no answer.
        /// </summary>
        public bool?              ChecklistPassFail            { get; set; }
        public int                DisplayOrder                 { get; set; }
        /// <summary>
        /// ServiceTaskId is optional, while ServiceOrderItemId is required and reads 0 until set.
        /// </summary>
        public int?               ServiceTaskId                { get; set; }
        public int                ServiceOrderItemId           { get; set; }
        /// <summary>
        /// ServiceCharge, TimeSpent, IsHourly, Price and Override are stored separately, and no
        /// charge is derived from time or price here.
        /// </summary>
        public decimal?           ServiceCharge                { get; set; }
        public decimal?           TimeSpent                    { get; set; }
        public bool               IsHourly                     { get; set; }
        public decimal?           Price                        { get; set; }
        public string             AsFoundDetails               { get; set; }
        public string             AsLeftDetails                { get; set; }
        public string             UpdatedBy                    { get; set; }
        public byte[]             DataVersion                  { get; set; }
        public bool               Override                     { get; set; }
        public DateTime           UpdatedOnUtc                 { get; set; }
    }
}
