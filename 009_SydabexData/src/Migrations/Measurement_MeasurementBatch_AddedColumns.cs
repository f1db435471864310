using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Sqlite.Metadata;

namespace Sydabex.Data.Migrations
{
    public partial class Measurement_MeasurementBatch_AddedColumns : Migration
    {
    }
}
