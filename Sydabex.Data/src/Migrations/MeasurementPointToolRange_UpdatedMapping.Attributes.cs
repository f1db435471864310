using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230213133358_MeasurementPointToolRange_UpdatedMapping")]
    public partial class MeasurementPointToolRange_UpdatedMapping : Migration
    {

    }
}
