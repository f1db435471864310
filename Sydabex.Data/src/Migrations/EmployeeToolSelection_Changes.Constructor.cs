/*
 * Gives an Entity Framework Core migration for DatabaseContext a public parameterless constructor;
 * the attributes bind it to that context and supply the identifier that orders it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200916065635_EmployeeToolSelection_Changes")]
    public partial class EmployeeToolSelection_Changes : Migration
    {
        /// <summary>
        /// Only calls the base constructor, so the migration can be created without arguments.
        /// </summary>
        public EmployeeToolSelection_Changes() : base()
        {

        }
    }
}
