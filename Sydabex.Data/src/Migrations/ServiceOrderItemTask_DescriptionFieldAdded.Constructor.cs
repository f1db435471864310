/*
 * Declares an Entity Framework Core migration for DatabaseContext, whose attributes let the
 * migrations tooling find it and order it by its identifier.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200818140730_ServiceOrderItemTask_DescriptionFieldAdded")]
    public partial class ServiceOrderItemTask_DescriptionFieldAdded : Migration
    {
        /// <summary>
        /// Takes no arguments, so the tooling can create the migration by reflection.
        /// </summary>
        public ServiceOrderItemTask_DescriptionFieldAdded()
        {
        }
    }
}
