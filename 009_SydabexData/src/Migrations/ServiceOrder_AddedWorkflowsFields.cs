using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220120155954_ServiceOrder_AddedWorkflowsFields")]
    public partial class ServiceOrder_AddedWorkflowsFields : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "RequestWorkflowId",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WorkflowId",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: true);
        }
    }
}
