namespace ServiceOrderCommon.Domain.Models.Common
{
    /// <summary>
    /// Named setting value of one store (company).
    /// </summary>
    public class Setting : BaseServiceOrderCommonEntity<int>
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public int StoreId { get; set; }
    }
}
