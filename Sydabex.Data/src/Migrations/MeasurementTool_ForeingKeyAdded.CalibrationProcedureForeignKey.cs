/*
 * An EF Core migration for DatabaseContext that adds a foreign key from
 * MeasurementTools.CalibrationProcedureId to CalibrationProcedures.Id, and drops it on rollback.
 * Up and Down use the same constraint name, so Down can find the key that Up created.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200831162842_MeasurementTool_ForeingKeyAdded")]
    public partial class MeasurementTool_ForeingKeyAdded : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // With Cascade, deleting a calibration procedure also deletes every measurement tool
            // that references it.
            migrationBuilder.AddForeignKey(
                name: "FK_MeasurementTools_CalibrationProcedures_CalibrationProcedur~",
                table: "MeasurementTools",
                column: "CalibrationProcedureId",
                principalTable: "CalibrationProcedures",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This drops only the constraint; the CalibrationProcedureId column and its values
            // stay.
            migrationBuilder.DropForeignKey(
                name: "FK_MeasurementTools_CalibrationProcedures_CalibrationProcedur~",
                table: "MeasurementTools");
        }
    }
}
