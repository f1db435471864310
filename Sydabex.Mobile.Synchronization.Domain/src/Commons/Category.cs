/*
 * A named category with a CategoryType, a Deleted flag, a required ParentCategoryId and an
 * optional RootCategoryId.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
	public class Category : BaseEntity
	{
		public string Name { get; set; }
		public int ParentCategoryId { get; set; }
		public bool Deleted { get; set; }
		public int? RootCategoryId { get; set; }
		public CategoryType CategoryType { get; set; }
	}
}
