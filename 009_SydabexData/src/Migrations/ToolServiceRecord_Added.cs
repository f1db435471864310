using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
  [DbContext(typeof(DatabaseContext))]
  [Migration("20201102103609_ToolServiceRecord_Added")]
  public partial class ToolServiceRecord_Added : Migration
  {
  }
}
