using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220607132248_ToolRange_MeasurementPoint_Tool_Drift_Uniformity_Stability_Added")]
    public partial class ToolRange_MeasurementPoint_Tool_Drift_Uniformity_Stability_Added : Migration
    {
    }
}
