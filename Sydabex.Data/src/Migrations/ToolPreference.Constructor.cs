/*
 * Gives the ToolPreference migration a parameterless constructor; the attributes tie the migration
 * to DatabaseContext and give it its migration id.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190202103629_ToolPreference")]
    public partial class ToolPreference : Migration
    {
        /// <summary>
        /// Runs only the base Migration constructor and sets no state of its own.
        /// </summary>
        public ToolPreference()
        {
        }
    }
}
