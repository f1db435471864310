/*
 * Adds a required boolean IsService column to the Attribute table, and binds the migration to
 * DatabaseContext so Entity Framework Core applies it with that context's migrations.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DatabaseContext))]
    [Migration("20201022121430_Attribute_AddedField")]
    public partial class Attribute_AddedField : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows that already exist get false, since a non-nullable column needs a value for
            // each of them.
            migrationBuilder.AddColumn<bool>(
                name: "IsService",
                table: "Attribute",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
