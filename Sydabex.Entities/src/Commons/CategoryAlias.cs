/*
 * Lets one company give a category its own alias or hide it, with creation and update times.
 * Create builds a new instance and turns a blank alias into null; GetMetadata joins the key fields
 * into one pipe-delimited string.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;
using System;

namespace Sydabex.Entities.Commons
{
    public class CategoryAlias : BaseEntity
    {
        #region Properties
        public int CategoryId { get; set; }

        public int CompanyId { get; set; }

        public string Alias { get; set; }

        public bool IsHidden { get; set; }
        #endregion

        #region Navigation Properties
        public virtual Category Category { get; set; }

        public virtual Company Company { get; set; }
        #endregion

        #region Timestamps

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        #endregion

        #region Utilities

        public string GetMetadata()
        {
            // Example: category 12, company 5, alias "Scales" gives "12|5|Scales"; a null alias
            // leaves a trailing pipe, "12|5|".
            return $"{CategoryId}|{CompanyId}|{Alias}";
        }

        #endregion

        #region Methods
        public static CategoryAlias Create(int companyId, int categoryId, string alias, bool isHidden)
        {
            // A whitespace-only alias such as "  " is stored as null; both timestamps keep the
            // DateTime default, since Create sets neither.
            var categoryAlias = new CategoryAlias()
            {
                CompanyId = companyId,
                CategoryId = categoryId,
                Alias = string.IsNullOrWhiteSpace(alias) ? null : alias,
                IsHidden = isHidden
            };

            return categoryAlias;
        }
        #endregion

    }
}
