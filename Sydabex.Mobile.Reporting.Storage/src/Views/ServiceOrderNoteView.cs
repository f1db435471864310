/*
 * Holds one service order note with its date, owner, short and full message, and its
 * ServiceOrderNoteType; Date is non-nullable.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public class ServiceOrderNoteView : Sydabex.Database.Interfaces.IQueryView
    {
        public DateTime Date { get; set; }
        public string Owner { get; set; }
        public string ShortMessage { get; set; }
        public string Message { get; set; }
        public ServiceOrderNoteType Type { get; set; }
    }
}
