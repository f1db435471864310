using System;
using Sydabex.Core.Entity;using Sydabex.Database.Interfaces;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

using MsTool = Sydabex.Mobile.Synchronization.Domain.Models.Assets.Tool;
using MsAsset = Sydabex.Mobile.Synchronization.Domain.Models.Assets.Asset;
using MsServiceOrder = Sydabex.Mobile.Synchronization.Domain.Models.Orders.ServiceOrder;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    /// <summary>
    /// Tracks the tools employees select.
    /// </summary>
    public class EmployeeToolSelection : BaseEntity, IDataVersion, ILogDeleted,  ILocallyAdded
    {
        #region Properties

        /// <summary>
        /// The employee who made the selection.
        /// </summary>
        public int EmployeeId { get; set; }

        /// <summary>
        /// The tool that was selected (primary tool).
        /// </summary>
        public int ToolId { get; set; }

        /// <summary>
        /// The equipment parameter/measurement type this selection was for.
        /// </summary>
        public int? ParameterId { get; set; }

        /// <summary>
        /// Whether this selection is for the primary tool.
        /// </summary>
        public bool IsPrimaryTool { get; set; }

        /// <summary>
        /// Whether this selection includes an auxiliary tool.
        /// </summary>
        public bool IsAuxiliaryTool { get; set; }

        /// <summary>
        /// The scope of this selection.
        /// </summary>
        public RuleSelectionScope SelectionScope { get; set; }

        /// <summary>
        /// Asset ID if scope is PerAsset.
        /// </summary>
        public int? AssetId { get; set; }

        /// <summary>
        /// Service Order ID if scope is PerServiceOrder.
        /// </summary>
        public int? ServiceOrderId { get; set; }

        /// <summary>
        /// The session token for PerServiceOrder scope.
        /// </summary>
        public string SessionToken { get; set; }

        /// <summary>
        /// The date when this selection was made.
        /// </summary>
        public DateTime? SelectionDate { get; set; }

        /// <summary>
        /// True if this entity was created locally and hasn't been synced to the server yet.
        /// </summary>
        public bool IsLocallyAdded { get; set; }

        /// <summary>
        /// Data version for concurrency control.
        /// </summary>
        public byte[] DataVersion { get; set; }
        #endregion

        #region Navigation Properties

        /// <summary>
        /// The tool that was selected.
        /// </summary>
        public virtual MsTool Tool { get; set; }

        /// <summary>
        /// The service order (if scope is PerServiceOrder).
        /// </summary>
        public virtual MsServiceOrder ServiceOrder { get; set; }
        #endregion

        /// <summary>
        /// Deletion description for a tool selection. AssetId and ServiceOrderId are both nullable
        /// here, and the property comments tie each one to a SelectionScope value. Nothing in this
        /// class enforces that pairing.
        /// </summary>
        public string GetDeleteInfo()
        {
            // Using nameof means a rename of EmployeeToolSelection carries through to the label
            // passed to the base helper.
            return ComposeDeletionInfo(nameof(EmployeeToolSelection));
        }
    }
}
