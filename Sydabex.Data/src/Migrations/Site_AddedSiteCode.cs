/*
 * Adds a nullable string SiteCode column to the Site table when Entity Framework Core applies this
 * migration against DatabaseContext.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20211202135224_Site_AddedSiteCode")]
    public partial class Site_AddedSiteCode : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable so existing Site rows stay valid without a default value.
            migrationBuilder.AddColumn<string>(
                name: "SiteCode",
                table: "Site",
                nullable: true);
        }
    }
}
