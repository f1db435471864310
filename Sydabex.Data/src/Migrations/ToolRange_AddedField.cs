/*
 * Schema migration that adds a nullable decimal ReferenceValue column to the ToolRange table;
 * Entity Framework Core finds it through its attributes and runs Up against the DatabaseContext
 * schema.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    /// <summary>
    /// Adiciona campo 'ReferenceValue' nas faixas de ferramenta
    /// </summary>
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200805183905_ToolRange_AddedField")]
    public partial class ToolRange_AddedField : Migration
    {
        #region Methods

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable so that existing ToolRange rows need no value and hold null once the column
            // exists.
            migrationBuilder.AddColumn<decimal>(
                name: "ReferenceValue",
                table: "ToolRange",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        #endregion
    }
}
