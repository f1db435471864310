/*
 * Adds a nullable string column named ResolutionFormula to the Specification table when applied,
 * and drops it again when rolled back. The DbContext attribute binds the migration to
 * DatabaseContext, and the Migration attribute's timestamped id sets its place in the migration
 * order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    /// <summary>
    /// The Specification_ResolutionFormula class.
    /// </summary>
    /// <seealso cref="Microsoft.EntityFrameworkCore.Migrations.Migration" />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220520210113_Specification_ResolutionFormula")]
    public partial class Specification_ResolutionFormula : Migration
    {
        /// <summary>
        /// Builds up.
        /// </summary>
        /// <param name="migrationBuilder">The migration builder.</param>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable lets existing rows get the column without a default value.
            migrationBuilder.AddColumn<string>(
                name: "ResolutionFormula",
                table: "Specification",
                nullable: true);
        }

        /// <summary>
        /// Builds down.
        /// </summary>
        /// <param name="migrationBuilder">The migration builder.</param>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it, so a rollback loses that data.
            migrationBuilder.DropColumn(
                name: "ResolutionFormula",
                table: "Specification");
        }
    }
}
