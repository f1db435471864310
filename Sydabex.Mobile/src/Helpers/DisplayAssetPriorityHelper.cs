/*
 * Parses an asset display priority string into a DisplayAssetPriorityDataModel. The first
 * bracketed group gives the field keys, the second the header line and the third the keys whose
 * changes are flagged. GetHeaders maps locale tokens to resource titles joined by slashes.
 */
using Sydabex.Mobile.DataModels;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sydabex.Mobile.Helpers
{
    public class DisplayAssetPriorityHelper
    {
        public static DisplayAssetPriorityDataModel ComposeDisplayAssetPriorityModel(string assetDisplayPriorityString)
        {

            // Each match is an opening bracket plus everything up to the next closing bracket; at
            // least three groups are required, otherwise the indexing below throws.
            MatchCollection collection = Regex.Matches(assetDisplayPriorityString, @"\[[^\]]*");
            DisplayAssetPriorityDataModel model = new DisplayAssetPriorityDataModel();
            model.Header = GetHeaders(collection[1].Value.Split(','));

            // Tabs, line breaks, the bracket and single quotes are stripped before splitting, so
            // "['SerialNumber', 'AssetTag'" yields SerialNumber and AssetTag.
            var keys = Regex.Replace(collection[0].Value, @"\t|\n|\r|\[|'", "").Split(',').Select(item => item.Trim()).ToList();
            var changeKeys = Regex.Replace(collection[2].Value, @"\t|\n|\r|\[|'", "").Split(',').Select(item => item.Trim()).ToList();
            // A key is marked true when the third group holds the same key with "Change" appended,
            // for example SerialNumber with SerialNumberChange.
            model.Keys = keys.Select(key => new System.Collections.Generic.KeyValuePair<string, bool>(key, changeKeys.Contains(key + "Change"))).ToList();
            return model;
        }

        private static string GetHeaders(string[] headers)
        {
            string titles = string.Empty;
            foreach (string item in headers)
            {
                // Items matching none of the tokens are dropped, and titles keep the input order.
                if (item.Contains("sydabex.locales.ASSET_TITLE.Serial"))
                {
                    titles += Localization.Properties.Resources.Sydabex_Asset_SerialNumber_Short + " / ";
                }
                else if (item.Contains("sydabex.locales.ASSET_TITLE.Tag"))
                {
                    titles += Localization.Properties.Resources.Sydabex_Asset_Tag + " / ";
                }
                else if (item.Contains("sydabex.locales.ASSET_TITLE.User"))
                {
                    titles += Localization.Properties.Resources.Sydabex_Asset_User + " / ";
                }
                else if (item.Contains("sydabex.locales.ASSET_TITLE.Equipment"))
                {
                    titles += Localization.Properties.Resources.Sydabex_Asset_EquipmentId + " / ";
                }
                else if (item.Contains("sydabex.locales.ASSET_TITLE.Legacy"))
                {
                    titles += Localization.Properties.Resources.Sydabex_Asset_LegacyId + " / ";
                }
            }
            // Cutting at the last slash removes the final separator but keeps one trailing space,
            // so Serial and Tag give "Serial / Tag "; with no match the result is an empty string.
            int separatorIndex = titles.LastIndexOf('/');
            return separatorIndex < 0 ? titles : titles.Remove(separatorIndex);
        }
    }
}
