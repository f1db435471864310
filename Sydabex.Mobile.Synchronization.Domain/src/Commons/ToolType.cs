/*
 * Names a tool type with an optional category id and a navigation collection of the tools of that
 * type.
 */
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
	public class ToolType : BaseEntity
	{
		public string ToolTypeName { get; set; }

		public int? CategoryId { get; set; }

		public virtual ICollection<Tool> Tools { get; set; }
	}
}
