/*
 * String constants for bar code and QR code settings. Each nested class lists setting names such
 * as Code128CharSet, DisplayCode, AngleDegree, EncodeMode and ErrorCorrection, with value strings
 * declared after them.
 */
using System;

namespace Sydabex.Report.Reports
{
    public class BarcodeBase
    {
        public BarcodeBase()
        {
        }

        public static class BarCodeStatic
        {
            public const string Code128CharSet = "Code128CharSet";
            public const string A = "A";
            public const string B = "B";
            public const string C = "C";
            public const string Auto = "Auto";
            public const string DisplayCode = "DisplayCode";
            public const string True = "True";
            public const string False = "False";

            public const string AngleDegree = "AngleDegree";
        }

        /// <summary>
        /// The four error correction levels follow the QR code standard, where L is the lowest and
        /// H the highest; here H is declared first, so declaration order is not level order.
        /// </summary>
        public static class QrCodeStatic
        {
            public const string EncodeMode = "EncodeMode";
            public const string Byte = "Byte";
            public const string AlphaNumeric = "AlphaNumeric";
            public const string Numeric = "Numeric";

            public const string ErrorCorrection = "ErrorCorrection";
            public const string H = "H";
            public const string L = "L";
            public const string M = "M";
            public const string Q = "Q";
        }
    }
}
