/*
 * Entity Framework Core migration that adds a ServiceOrderWorkflow table owned by Company rows. Up
 * creates the table with an integer key, a Guid, a flag, a required company reference and an
 * optional name, then indexes that reference.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220120154037_ServiceOrderWorkflow_Added")]
    public partial class ServiceOrderWorkflow_Added : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Sqlite:Autoincrement annotation is read only by the SQLite provider.
            // WorkflowName is the only nullable column.
            migrationBuilder.CreateTable(
                name: "ServiceOrderWorkflow",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueId = table.Column<Guid>(nullable: false),
                    IsDirty = table.Column<bool>(nullable: false),
                    CompanyId = table.Column<int>(nullable: false),
                    WorkflowName = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderWorkflow", x => x.Id);
                    // Cascade means deleting a Company row also deletes every workflow row whose
                    // CompanyId points to it.
                    table.ForeignKey(
                        name: "FK_ServiceOrderWorkflow_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This runs after CreateTable because the index needs the table to exist. It speeds
            // lookups of workflows by company.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderWorkflow_CompanyId",
                table: "ServiceOrderWorkflow",
                column: "CompanyId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
