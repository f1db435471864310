/*
 * Flags describing a template's kind, with derived properties for master application.
 */
namespace Sydabex.Data.Views.ServiceGroups
{
    public sealed class TemplateAccessibilityView
    {
        public bool IsServiceTemplate { get; set; }
        public bool IsOrderTemplate { get; set; }
        public bool ApplyAsMaster { get; set; }
        /// <summary>
        /// An order template can always apply as master, but a service template only with
        /// ApplyAsMaster set; IsServiceTemplate true and ApplyAsMaster false gives false.
        /// </summary>
        public bool CanApplyAsMasterTemplate => IsOrderTemplate || (IsServiceTemplate && ApplyAsMaster);
        public bool CannotApplyAsMasterTemplate => !CanApplyAsMasterTemplate;
    }
}
