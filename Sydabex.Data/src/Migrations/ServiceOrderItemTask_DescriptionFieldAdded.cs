/*
 * Adds two nullable text columns to the ServiceOrderItemTask table. Entity Framework Core runs Up
 * when migrating past this step, which is ordered by the timestamp in its migration id.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200818140730_ServiceOrderItemTask_DescriptionFieldAdded")]
    public partial class ServiceOrderItemTask_DescriptionFieldAdded : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, it can be added to a table that already has rows,
            // and those rows hold null here.
            migrationBuilder.AddColumn<string>(
                name: "ServiceLevelDescription",
                table: "ServiceOrderItemTask",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ServiceTaskDescription",
                table: "ServiceOrderItemTask",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        { }
    }
}
