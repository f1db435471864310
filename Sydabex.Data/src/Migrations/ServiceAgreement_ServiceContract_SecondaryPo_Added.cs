/*
 * An Entity Framework Core migration that adds a nullable string column, SecondaryPoNumber, to the
 * ServiceAgreement table when applied, and removes it on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Context.DatabaseContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20220606205106_ServiceAgreement_ServiceContract_SecondaryPo_Added")]
    public partial class ServiceAgreement_ServiceContract_SecondaryPo_Added : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no default value.
            migrationBuilder.AddColumn<string>(
                name: "SecondaryPoNumber",
                table: "ServiceAgreement",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it.
            migrationBuilder.DropColumn(
                name: "SecondaryPoNumber",
                table: "ServiceAgreement");
        }
    }
}
