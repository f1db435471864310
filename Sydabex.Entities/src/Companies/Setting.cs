using Sydabex.Core.Entity;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// Represents general company setting.
    /// </summary>
    public class Setting : BaseEntity
    {
        #region Properties

        /// <summary>
        /// Gets or sets setting key.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets setting value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the store identifier with which this setting is associated.
        /// </summary>
        public int StoreId { get; set; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Returns setting key.
        /// </summary>
        /// <returns>Setting key.</returns>
        public override string ToString()
        {
            // Returns only the key, so logs and debug views show the setting name, not its value.
            return Name;
        }

        #endregion // Methods
    }
}
