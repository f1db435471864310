using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221117135924_MeasurementSet_Changed")]
    public partial class MeasurementSet_Changed : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The MeasurementSet columns of this change are added by MeasurementSet_AddedFields.
        }
    }
}
