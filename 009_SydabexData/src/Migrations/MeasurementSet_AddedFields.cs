namespace Sydabex.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;

    public partial class MeasurementSet_AddedFields : Migration
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public MeasurementSet_AddedFields()
            : base()
        {
        }
    }
}
