/*
 * Holds only a category name beyond what BaseEntity supplies.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;


namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ServiceCategory : BaseEntity
    {
        public string CategoryName { get; set; }
    }
}
