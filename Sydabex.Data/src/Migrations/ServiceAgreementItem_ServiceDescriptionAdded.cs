/*
 * Adds a nullable string column named ServiceDescription to the ServiceAgreementItem table when
 * Entity Framework Core applies this migration to the database of DatabaseContext.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220113155935_ServiceAgreementItem_ServiceDescriptionAdded")]
    public partial class ServiceAgreementItem_ServiceDescriptionAdded : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows that already exist stay valid: they get null rather than needing a
            // default value.
            migrationBuilder.AddColumn<string>(
                name: "ServiceDescription",
                table: "ServiceAgreementItem",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
