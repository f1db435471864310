/*
 * Exposes a SQLite database path and a debug flag for that database.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Database.Context;

namespace Sydabex.Database.Interfaces
{
    /// <summary>
    /// ISqLite
    /// </summary>
    public interface ISqLite
    {
        bool DbDebug { get; }

        string DbPath { get;}
    }
}
