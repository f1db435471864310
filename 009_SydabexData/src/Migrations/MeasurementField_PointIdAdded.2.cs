using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230224103420_MeasurementField_PointIdAdded")]
    public partial class MeasurementField_PointIdAdded : Migration
    {
    }
}
