using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class MeasurementPoint_ExpectedValueRaw_Add : Migration
    {
    }
}
