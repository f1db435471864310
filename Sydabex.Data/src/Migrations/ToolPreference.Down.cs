/*
 * Defines the rollback step of the ToolPreference Entity Framework Core migration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    public partial class ToolPreference : Migration
    {
        /// <summary>
        /// The body is empty, so reverting this migration issues no schema operations.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
