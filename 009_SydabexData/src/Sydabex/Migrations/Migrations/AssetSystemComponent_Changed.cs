using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Migrations.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200724084725_AssetSystemComponent_Changed")]
    public partial class AssetSystemComponent_Changed : Migration
    {
    }
}
