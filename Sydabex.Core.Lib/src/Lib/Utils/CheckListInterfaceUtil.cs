namespace Sydabex.Core.Lib.Utils
{
    public static class CheckListInterfaceUtil
    {
        /// <summary>
        /// A checklist is commenced once someone has checked it.
        /// </summary>
        public static bool IsCommenced(int? checkedById)
        {
            return checkedById.HasValue;
        }
    }
}
