/*
 * Entity Framework Core migration that adds a nullable string column, AvailableCompaniesIds, to
 * the User table when applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(Sydabex.Data.Persistence.Context.DatabaseContext))]
    [Migration("20201006151330_User_AddedField")]
    public partial class User_AddedField : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so rows already in User stay valid without needing a default
            // value.
            migrationBuilder.AddColumn<string>(
                name: "AvailableCompaniesIds",
                table: "User",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder) { }
    }
}
