using Sydabex.Core.Entity;

namespace Sydabex.Entities.Commons
{
    /// <summary>
    /// Represents a client company of a vendor company.
    /// </summary>
    public class Client : BaseEntity
    {
        /// <summary>
        /// One row per vendor and client company pair.
        /// </summary>
        public int VendorCompanyId { get; set; }

        public int ClientCompanyId { get; set; }

        /// <summary>
        /// When true, the next synchronization sends this client's full data instead of changes
        /// only.
        /// </summary>
        public bool NeedSynchronize { get; set; } //if true, we need to synchronize full data by this company

        public void UpdateSynchronizationFlag(bool needSynchronize)
        {
            NeedSynchronize = needSynchronize;
        }

        /// <summary>
        /// Factory for a new pair; the caller chooses whether a full sync is due.
        /// </summary>
        public static Client CreateNewClient(int vendorCompanyId, int clientCompanyId, bool needSynchronize)
        {
            return new Client()
            {
                VendorCompanyId = vendorCompanyId,
                ClientCompanyId = clientCompanyId,
                NeedSynchronize = needSynchronize
            };
        }
    }
}
