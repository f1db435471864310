/*
 * Adds a required integer ServiceTaxation column to the ServiceContract table and removes it again
 * on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
  [DbContext(typeof(DatabaseContext))]
  [Migration("20220526134640_ServiceContract_ServiceTaxation_Added")]
  public partial class ServiceContract_ServiceTaxation_Added : Migration
  {
    protected override void Up(MigrationBuilder migrationBuilder)
    {
      // Existing rows receive 0, because a non-nullable column needs a value for rows already
      // present.
      migrationBuilder.AddColumn<int>(name: "ServiceTaxation", table: "ServiceContract", nullable: false, defaultValue: 0);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
      // Dropping the column discards every value stored in it since Up ran.
      migrationBuilder.DropColumn(name: "ServiceTaxation", table: "ServiceContract");
    }
  }
}
