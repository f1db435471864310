/*
 * Gives the base parsed-name container its own model type, passing name, field type and template
 * unchanged to the base constructor.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Utils.StringPattern.Containers;
namespace Sydabex.Services.Models
{
	public class ChecklistFieldParsedModel : TaskChecklistNameParsedContainer
	{
		public ChecklistFieldParsedModel(string name, ChecklistFieldType type, string template = "") : base(name, type, template)
		{

		}

		/// <summary>
		/// Same as calling the constructor; an omitted template becomes an empty string.
		/// </summary>
		public static ChecklistFieldParsedModel Create(string name, ChecklistFieldType type, string template = "")
		{
			return new ChecklistFieldParsedModel(name, type, template);
		}
	}
}
