using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Mappings.Prices
{
    public class ServiceAgreementOptionMap : IEntityTypeConfiguration<ServiceAgreementOption>
    {
        public void Configure(EntityTypeBuilder<ServiceAgreementOption> builder)
        {
            builder.ToTable(nameof(ServiceAgreementOption));

            builder.HasKey(ssso => ssso.Id);
            builder.Property(ssso => ssso.Id).ValueGeneratedOnAdd();

            // Both links are required: deleting a service option deletes the agreement options
            // that name it.
            builder.HasOne(ssso => ssso.ServiceOption)
                .WithMany(serviceOption => serviceOption.ServiceAgreementOptions)
                .HasForeignKey(ssso => ssso.ServiceOptionId)
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired(true);

            // Each agreement option belongs to exactly one agreement item and goes with it.
            builder.HasOne(sao => sao.ServiceAgreementItem)
                .WithMany(sss => sss.ServiceAgreementOptions)
                .HasForeignKey(sao => sao.ServiceAgreementItemId)
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired(true);
        }
    }
}
