using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210715180026_AssetVendor_Changes")]
    public partial class AssetVendor_Changes : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Marked as the row version for concurrency checks. Existing rows start with null.
            migrationBuilder.AddColumn<byte[]>(
                name: "DataVersion",
                table: "AssetVendor",
                type: "BLOB",
                rowVersion: true,
                nullable: true);

            // Not nullable, so existing rows get DateTime's minimum (year 1), stored as TEXT.
            migrationBuilder.AddColumn<DateTime>(
                name: "UpdatedOnUtc",
                table: "AssetVendor",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }
    }
}
