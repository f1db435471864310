/*
 * Configures the ServiceOrder table for EF Core: a generated key, optional foreign keys, decimal
 * precision for tax and discount amounts, lookup indexes on status and shipping columns, and 26
 * relationships. Most links use SetNull, so deleting a vendor, site, address, definition or other
 * referenced row leaves the order in place with that key cleared. CreatedBy and Currency use
 * Cascade instead. Deleting one of those rows deletes its orders, and through the Cascade rules in
 * the note and task mappings, those orders' notes and tasks as well.
 */
using Sydabex.Database.Extensions;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Price;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderMap : IEntityTypeConfiguration<ServiceOrder>
    {
        public void Configure(EntityTypeBuilder<ServiceOrder> builder)
        {
            builder.ToTable("ServiceOrder");
            builder.HasKey(s => s.Id);

            //Configura o Id com auto-incremento
            builder.Property(s => s.Id).ValueGeneratedOnAdd();

            // Marked optional so the column allows null, which the SetNull rule on ServiceContract
            // below relies on. When a contract is deleted, its orders remain with this key set to
            // null.
            builder.Property(s => s.ServiceContractId).IsRequired(false);

            // Optional for the same reason, pairing with the SetNull rule on ClientSite.
            builder.Property(s => s.ClientSiteId).IsRequired(false);

            // Precision 10 with scale 6 stores four digits before the point and six after. For
            // example, 0.0825 and 12.5 fit, while 12345.0 does not.
            builder.Property(so => so.EffectiveTaxRate)
                .HasPrecision(10, 6);

            // Twelve digits with four after the point allow values up to 99,999,999.9999.
            // PartsDiscountTotal below uses the same range.
            builder.Property(so => so.TaxAmount)
                .HasPrecision(12, 4);

            // The database column name differs from the property name, so raw SQL and migrations
            // must use CustomerTaxExcempt.
            builder.Property(item => item.IsTaxExempt).HasColumnName("CustomerTaxExcempt");

            builder.Property(item => item.PartsDiscountTotal).HasPrecision(12, 4);

            // These non-unique indexes on the flag, status and shipping columns speed up filtering
            // orders by those values, and many orders may share each value.
            builder.HasIndex(so => so.Internal);

            builder.HasIndex(so => so.OrderStatus);

            builder.HasIndex(so => so.PaymentStatus);

            builder.HasIndex(so => so.ShippingOption);

            builder.HasIndex(so => so.ShipmentStatus);


            // The vendor's ServiceOrders collection is the inverse of this link. Deleting the
            // vendor clears VendorId rather than removing its orders.
            builder.HasOne(so => so.ClientVendor)
                .WithMany(d => d.ServiceOrders)
                .HasForeignKey(so => so.VendorId)
                .OnDelete(DeleteBehavior.SetNull);


            builder.HasOne(so => so.OwnerDepartment)
                .WithMany(item => item.ServiceOrders)
                .HasForeignKey(so => so.OwnerDepartmentId)
                .OnDelete(DeleteBehavior.SetNull);


            // WithMany() with no argument gives the Owner side no navigation back to orders. The
            // same holds for every other WithMany() without an argument below.
            builder.HasOne(so => so.Owner)
               .WithMany()
               .HasForeignKey(so => so.OwnerId)
               .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.ServiceContract)
                .WithMany(serviceContract => serviceContract.ServiceOrders)
                .HasForeignKey(so => so.ServiceContractId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.ClientSite)
                .WithMany(site => site.ServiceOrders)
                .HasForeignKey(so => so.ClientSiteId)
                .OnDelete(DeleteBehavior.SetNull);


            builder.HasOne(so => so.ProviderInvoiceDefinition)
                .WithMany()
                .HasForeignKey(so => so.ProviderInvoiceDefinitionId)
                .OnDelete(DeleteBehavior.SetNull);


            builder.HasOne(so => so.ProviderPackingListDefinition)
                .WithMany(rd => rd.ServiceOrders)
                .HasForeignKey(so => so.ProviderPackingListDefinitionId)
                .OnDelete(DeleteBehavior.SetNull);

            // One of the two Cascade links: deleting the creating employee deletes every order
            // they created. The notes and tasks of those orders go with them, because they cascade
            // from ServiceOrder in their own mappings.
            builder.HasOne(so => so.CreatedBy)
                .WithMany(employee => employee.ServiceOrders)
                .HasForeignKey(so => so.CreatedById)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(so => so.SubmittedBy)
                .WithMany()
                .HasForeignKey(so => so.SubmittedById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.ShippingAddress)
                .WithMany()
                .HasForeignKey(so => so.ShippingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.BillingAddress)
                .WithMany()
                .HasForeignKey(so => so.BillingAddressId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.VendorSite)
                .WithMany()
                .HasForeignKey(so => so.VendorSiteId)
                .OnDelete(DeleteBehavior.SetNull);

            // Also Cascade, so removing a currency removes every order that references it.
            builder.HasOne(item => item.Currency)
                .WithMany(item => item.ServiceOrders)
                .HasForeignKey(item => item.CurrencyId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(so => so.AcceptedBy)
                .WithMany()
                .HasForeignKey(so => so.AcceptedById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.SignOffBy)
                .WithMany()
                .HasForeignKey(so => so.SignOffById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.VendorSignOffBy)
                .WithMany()
                .HasForeignKey(so => so.VendorSignOffById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.CompletedBy)
                .WithMany()
                .HasForeignKey(so => so.CompletedById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.ShippedBy)
                .WithMany()
                .HasForeignKey(so => so.ShippedById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.ApprovedBy)
                .WithMany()
                .HasForeignKey(so => so.ApprovedById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.InvoicedBy)
                .WithMany()
                .HasForeignKey(so => so.InvoicedById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.QualityControlBy)
                .WithMany()
                .HasForeignKey(so => so.QualityControlById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.DeliveredBy)
                .WithMany()
                .HasForeignKey(so => so.DeliveredById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.PaidBy)
                .WithMany()
                .HasForeignKey(so => so.PaidById)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.CancelledBy)
                .WithMany()
                .HasForeignKey(so => so.CancelledById)
                .OnDelete(DeleteBehavior.SetNull);


            // The relationship is marked optional explicitly, so an order can exist without a
            // master template, and likewise without a master agreement below.
            builder.HasOne(so => so.MasterTemplate)
                .WithMany()
                .HasForeignKey(so => so.MasterTemplateId)
                .IsRequired(false)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.MasterAgreement)
                .WithMany()
                .HasForeignKey(so => so.MasterAgreementId)
                .IsRequired(false)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
