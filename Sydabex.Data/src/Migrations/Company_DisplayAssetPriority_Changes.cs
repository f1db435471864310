/*
 * Adds a nullable text column DisplayAssetPriority to the Company table and drops it on rollback;
 * the attributes bind this migration to DatabaseContext and give EF Core its identifier for
 * ordering.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200512124354_Company_DisplayAssetPriority_Changes")]
    public partial class Company_DisplayAssetPriority_Changes : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable lets existing Company rows take the column without any default value.
            migrationBuilder.AddColumn<string>(
                name: "DisplayAssetPriority",
                table: "Company",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes the column along with every value stored in it.
            migrationBuilder.DropColumn(
                name: "DisplayAssetPriority",
                table: "Company");
        }
    }
}
