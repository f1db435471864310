/*
 * Records a data collision as two record strings, the table name and a UTC creation time.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Commons
{
    public sealed class DataCollisionResponse : BaseResponse
    {
        public string WinnerRecord { get; set; }
        public string VictimRecord { get; set; }
        public string TableName { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }
}
