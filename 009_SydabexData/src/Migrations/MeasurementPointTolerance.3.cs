using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    public partial class MeasurementPointTolerance : Migration
    {
    }
}
