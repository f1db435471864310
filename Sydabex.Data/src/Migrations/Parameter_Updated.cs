/*
 * Applies a schema change for DatabaseContext by adding a nullable ConversionGroup string column
 * to the Parameter table.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221122080952_Parameter_Updated")]
    public partial class Parameter_Updated: Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column lets existing Parameter rows take null without needing a
            // default value.
            migrationBuilder.AddColumn<string>("ConversionGroup", "Parameter", nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
