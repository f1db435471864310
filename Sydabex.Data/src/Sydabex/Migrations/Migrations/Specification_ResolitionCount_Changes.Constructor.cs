/*
 * Declares the parameterless constructor for an Entity Framework Core migration tied to
 * DatabaseContext, whose attributes let the migrations tooling find it and order it by its
 * identifier.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Migrations.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190703145303_Specification_ResolitionCount_Changes")]
    public partial class Specification_ResolitionCount_Changes : Migration
    {
        /// <summary>
        /// Sets no state; the migrations tooling creates the class through this constructor.
        /// </summary>
        public Specification_ResolitionCount_Changes()
        {
        }
    }
}
