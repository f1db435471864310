/*
 * Declares an Entity Framework Core migration tied to DatabaseContext through its attributes, with
 * a constructor that takes no arguments and does nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220520210113_Specification_ResolutionFormula")]
    public partial class Specification_ResolutionFormula : Migration
    {
        /// <summary>
        /// The body is empty, so creating the migration sets up no state of its own.
        /// </summary>
        public Specification_ResolutionFormula()
        {
        }
    }
}
