/*
 * Records a tool that an employee selected, as primary or auxiliary. The selection can be narrowed
 * to a parameter, an asset, a service order or a session token, and it carries a selection scope
 * and a date. Two factory methods build new selections with the role flags preset and leave every
 * other field, timestamps included, at its default.
 */
namespace MeasurementCommon.Domain.Models.Tools
{
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System;

    public class EmployeeToolSelection : BaseMeasurementCommonEntity<int>, ICreatedOnUtc, IUpdatedOnUtc, ILogMetadata, IRowVersion
    {
        public int EmployeeId { get; set; }
        public int ToolId { get; set; }
        public int? ParameterId { get; set; }
        public bool IsPrimaryTool { get; set; }
        public bool IsAuxiliaryTool { get; set; }
        public RuleSelectionScope SelectionScope { get; set; }
        public int? AssetId { get; set; }
        public int? ServiceOrderId { get; set; }
        public string SessionToken { get; set; }
        public DateTime? SelectionDate { get; set; }
        public virtual Tool Tool { get; set; }
        public virtual Parameter Parameter { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Tool id first, then employee id: tool 12 chosen by employee 5 gives "12|5".
        /// </summary>
        public string GetMetadata() => string.Format("{0}|{1}", this.ToolId, this.EmployeeId);
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Builds a non-auxiliary selection whose primary status comes from the argument; ToolId
        /// stays 0 and has to be assigned separately.
        /// </summary>
        public static EmployeeToolSelection Create(int employeeId, bool isPrimaryTool)
        {
            return new EmployeeToolSelection
            {
                EmployeeId = employeeId,
                IsPrimaryTool = isPrimaryTool,
                IsAuxiliaryTool = false
            };
        }

        /// <summary>
        /// Builds an auxiliary selection for the given tool; IsPrimaryTool is forced to false, so
        /// on this path the two role flags never hold together.
        /// </summary>
        public static EmployeeToolSelection CreateAuxiliary(int employeeId, int newToolId)
        {
            return new EmployeeToolSelection
            {
                EmployeeId = employeeId,
                IsPrimaryTool = false,
                IsAuxiliaryTool = true,
                ToolId = newToolId
            };
        }
    }
}
