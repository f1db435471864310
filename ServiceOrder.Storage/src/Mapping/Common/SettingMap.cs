/*
 * Maps Setting to a table named Setting. All other properties are stored by convention, while
 * IsLocallyAdded lives only on the loaded object.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ServiceOrder.Storage.Mapping.Common
{
    public class SettingMap : IEntityTypeConfiguration<ServiceOrderCommon.Domain.Models.Common.Setting>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderCommon.Domain.Models.Common.Setting> builder)
        {
            builder.ToTable($"{typeof(ServiceOrderCommon.Domain.Models.Common.Setting).Name}");

            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
