/*
 * Plain record tying an employee and a session timestamp to one row of a named table, with a
 * version byte array and a UTC creation time; unlike the other post models it does not derive from
 * PostBase.
 */
using System;

namespace Sydabex.Sync.Models.Post
{
    public class DataReservation : IVersionable, Core.Entities.ICreatedOnUtc
    {
        public DateTime     SessionId    { get; set; }
        public int          EmployeeId   { get; set; }
        public string       TableName    { get; set; }
        public int          RowId        { get; set; }
        public Byte[]       DataVersion  { get; set; }
        public DateTime     CreatedOnUtc { get; set; }
    }
}
