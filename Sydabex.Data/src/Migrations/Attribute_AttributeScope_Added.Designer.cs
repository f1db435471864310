using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20201022150000_Attribute_AttributeScope_Added")]
    public partial class Attribute_AttributeScope_Added: Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_Attribute_Name_CompanyId",
                table: "Attribute");

            migrationBuilder.AddColumn<int>(
                name: "AttributeScope",
                table: "Attribute",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.CreateIndex(
                name: "IX_Attribute_Name_CompanyId_AttributeScope",
                table: "Attribute",
                columns: new[] { "Name", "CompanyId", "AttributeScope" },
                unique: true);
        }
    }
}
