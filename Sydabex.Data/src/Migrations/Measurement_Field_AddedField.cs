/*
 * Entity Framework Core migration for DatabaseContext that adds a required boolean Static column
 * to the MeasurementField table.
 */
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230216110938_Measurement_Field_AddedField")]
    public partial class Measurement_Field_AddedField : Migration
    {
        /// <summary>
        /// EF Core runs Up when applying migrations, ordering them by the timestamp prefix of the
        /// Migration attribute's id.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows already in the table need the false default to
            // be valid.
            migrationBuilder.AddColumn<bool>(
                name: "Static",
                table: "MeasurementField",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
