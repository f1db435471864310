using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210715180026_AssetVendor_Changes")]
    public partial class AssetVendor_Changes : Migration
    {
    }
}
