using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class OrderItemStatusTables_Added : Migration
    {
        /// <summary>
        /// Rolling back this migration makes no schema changes, so anything it added stays in
        /// place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
           
        }
    }
}
