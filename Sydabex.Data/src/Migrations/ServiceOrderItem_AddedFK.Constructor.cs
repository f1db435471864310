/*
 * Declares one part of an EF Core migration class, tied to DatabaseContext by its attributes,
 * whose migration ID fixes its place in the apply order.
 */
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210903073542_ServiceOrderItem_AddedFK")]
    public partial class ServiceOrderItem_AddedFK : Migration
    {
        /// <summary>
        /// Does no work; EF Core creates migrations through a parameterless constructor, so this
        /// one must stay public and take no arguments.
        /// </summary>
        public ServiceOrderItem_AddedFK()
        {

        }

    }
}
