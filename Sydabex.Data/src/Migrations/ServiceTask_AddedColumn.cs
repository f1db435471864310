using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20201102120000_ServiceTask_AddedColumn")]
    public partial class ServiceTask_AddedColumn : Migration
    {
        /// <summary>
        /// Both columns are nullable TEXT, so SQLite adds them without a default and existing tasks
        /// hold NULL.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "DocumentNumber",
                table: "ServiceTask",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DocumentSection",
                table: "ServiceTask",
                type: "TEXT",
                nullable: true);
        }
    }
}
