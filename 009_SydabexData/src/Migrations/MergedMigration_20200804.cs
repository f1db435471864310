using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(Persistence.Context.DatabaseContext))]
    [Migration("20200804100620_MergedMigration_20200804")]
    public partial class MergedMigration_20200804 : Migration
    {
    }
}
