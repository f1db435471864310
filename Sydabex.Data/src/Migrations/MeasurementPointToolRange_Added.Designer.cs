using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    public partial class MeasurementPointToolRange_Added: Microsoft.EntityFrameworkCore.Migrations.Migration
    {

        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
        }
    }
}
