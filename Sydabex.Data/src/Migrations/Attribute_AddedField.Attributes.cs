using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

// ReSharper disable once CheckNamespace
namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20201022121430_Attribute_AddedField")]
    public partial class Attribute_AddedField : Migration
    {
    }
}
