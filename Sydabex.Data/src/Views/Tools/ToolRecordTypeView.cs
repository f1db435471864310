/*
 * Query row that links an asset service record to a tool and its type, with an optional tool
 * service record id and service date.
 */
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Data.Views.Tools
{

    public class ToolRecordTypeView: IQueryView
    {
        public int AssetServiceRecordId { get; set; }
        public string ToolTypeName { get; set; }
        public int ToolId { get; set; }
        public int ToolTypeId { get; set; }
        public int? ToolServiceRecordId { get; set; }
        public DateTime? ToolServiceDate { get; set; }
    }

}
