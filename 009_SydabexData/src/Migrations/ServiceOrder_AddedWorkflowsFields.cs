using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220120155954_ServiceOrder_AddedWorkflowsFields")]
    public partial class ServiceOrder_AddedWorkflowsFields : Migration
    {

    }
}
