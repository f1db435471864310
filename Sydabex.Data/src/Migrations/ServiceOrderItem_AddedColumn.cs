/*
 * Adds a nullable string column VendorTag to the ServiceOrderItem table when Entity Framework Core
 * applies this migration to the linked database context.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations;
[DbContext(typeof(Persistence.Context.DatabaseContext))]
[Migration("20210903082238_ServiceOrderItem_AddedColumn")]
public partial class ServiceOrderItem_AddedColumn : Migration {
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Being nullable, existing rows take the new column without a default and hold null until
        // set.
        migrationBuilder.AddColumn<string>(
             name: "VendorTag",
             table: "ServiceOrderItem",
             nullable: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
}
