#region Using Directives


using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using Sydabex.Data.Persistence.Context;

#endregion

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220118162841_ServiceScheduleSegment_Changed")]
    public partial class ServiceScheduleSegment_Changed : Migration
    {
    }
}
