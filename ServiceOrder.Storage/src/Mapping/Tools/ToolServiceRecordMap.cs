/*
 * Maps ToolServiceRecord to a table of the same name, leaving IsLocallyAdded out of the schema; no
 * relations are configured here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Tools;

namespace ServiceOrder.Storage.Mapping.Tools;

public class ToolServiceRecordMap: IEntityTypeConfiguration<ToolServiceRecord>
{
    public void Configure(EntityTypeBuilder<ToolServiceRecord> builder)
    {
        builder.ToTable(nameof(ToolServiceRecord));
        builder.Ignore(item => item.IsLocallyAdded);
 

    }
}
