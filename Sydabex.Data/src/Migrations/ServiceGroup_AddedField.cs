/*
 * Entity Framework Core migration that adds a required boolean column to the ServiceGroup table,
 * applied through the DatabaseContext model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230213173811_ServiceGroup_AddedField")]
    public partial class ServiceGroup_AddedField : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows already in ServiceGroup need a value when it is
            // added; defaultValue false gives every existing row false.
            migrationBuilder.AddColumn<bool>(
                name: "AllowClientSelectAsMasterTemplate",
                table: "ServiceGroup",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
