using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#pragma warning disable 1591

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210208092657_ServiceOrderItem_Changes")]
    public partial class ServiceOrderItem_Changes : Migration
    {
    }
}
#pragma warning restore 1591
