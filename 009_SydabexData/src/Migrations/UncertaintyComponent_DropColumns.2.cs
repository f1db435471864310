namespace Sydabex.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Sydabex.Data.Persistence.Context;

    [DbContext(typeof(DatabaseContext))]
    [Migration("20200312080803_UncertaintyComponent_DropColumns")]
    public partial class UncertaintyComponent_DropColumns : Migration
    {

    }
}
