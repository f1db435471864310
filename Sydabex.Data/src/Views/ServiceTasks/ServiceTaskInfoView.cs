/*
 * Query row for one task of a service level, with its optional option link, availability and
 * checklist settings, text value, document reference, task and level descriptions, display order,
 * and three flags for whether pricing goes by category, channel or attribute.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.ServiceTasks
{
    public sealed class ServiceTaskInfoView : IQueryView
    {
        public int ServiceLevelId { get; set; }
        public int ServiceTaskId { get; set; }
        public int? ServiceOptionId { get; set; }
        public ServiceTaskAvailability ServiceTaskAvailability { get; set; }
        /// <summary>
        /// A nullable bool, so besides pass and fail the setting can be left unset.
        /// </summary>
        public bool? ChecklistPassFail { get; set; }
        public string ServiceOptionName { get; set; }
        public string ServiceLevelName { get; set; }
        public bool HideFromChecklist { get; set; }
        public string ServiceTaskTextValue { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
        public string TaskDescription { get; set; }
        public string LevelDescription { get; set; }
        public int DisplayOrder { get; set; }
        public bool PriceByCategory { get; set; }
        public bool PriceByChannel { get; set; }
        public bool PriceByAttribute { get; set; }
    }
}
