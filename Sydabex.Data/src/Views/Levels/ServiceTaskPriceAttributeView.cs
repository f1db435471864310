/*
 * Query view giving an attribute value and its optional price for one service task price id.
 */
namespace Sydabex.Data.Views.Levels
{
    using Sydabex.Database.Interfaces;

    public class ServiceTaskPriceAttributeView : IQueryView
    {
        public int ServiceTaskPriceId { get; set; }

        public string AttributeValue { get; set; }

        public decimal? Price { get; set; }
    }
}
