using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200903143839_Asset_AddField")]
    public partial class Asset_AddField : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Not nullable, so existing assets need a default. False leaves every current row
            // undeleted, stored as 0.
            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "Asset",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }
    }
}
