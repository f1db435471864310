using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class Attribute_ServiceMeasurementField : Migration
    {
    }
}
