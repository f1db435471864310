using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Migrations.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Sydabex.Data.Persistence.Context.DatabaseContext))]
    [Migration("20190822110822_UncertaintyComponent_Changes")]
    public partial class UncertaintyComponent_Changes : Migration
    {
    }
}
