using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Commons
{
    /// <summary>
    /// Categoria.
    /// </summary>
    public sealed class CategoryResponse : BaseResponse
    {
        /// <summary>
        /// Indicate the category name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Indicate the id of the parent category.
        /// </summary>
        public int ParentCategoryId { get; set; }


        /// <summary>
        /// A value indicating whether if the category was deleted or not.
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Type of the category, from the CategoryType enum.
        /// </summary>
        public CategoryType CategoryType { get; set; }

        /// <summary>
        /// Gets or sets the root category.
        /// </summary>
        public int? RootCategoryId { get; set; }
    }
}
