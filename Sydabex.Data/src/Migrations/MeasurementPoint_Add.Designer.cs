using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200622163112_MeasurementPoint_Add")]
    public partial class MeasurementPoint_Add : Migration
    {
        public MeasurementPoint_Add()
        {
        }

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "ExpectedValueDecimalPlaces",
                table: "MeasurementPoint",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MeasurementPointType",
                table: "MeasurementPoint",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "NominalErrors",
                table: "MeasurementPoint",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToleranceDecimalPlaces",
                table: "MeasurementPoint",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ToleranceErrors",
                table: "MeasurementPoint",
                type: "TEXT",
                nullable: true);
        }
    }
}
