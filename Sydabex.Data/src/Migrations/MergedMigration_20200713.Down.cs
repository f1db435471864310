/*
 * Defines the merged migration's rollback step, whose empty body changes no schema.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class MergedMigration_20200713 : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
