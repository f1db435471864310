/*
 * Serializable note on a service order: date, owner, short and full message, and a
 * ServiceOrderNoteType.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ServiceOrderNoteReport
    {
        public DateTime Date { get; set; }

        public string Owner { get; set; }

        public string ShortMessage { get; set; }

        public string Message { get; set; }

        public ServiceOrderNoteType Type { get; set; }
    }
}
