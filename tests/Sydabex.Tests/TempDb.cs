using System;
using System.IO;
using Sydabex.Database.Interfaces;

namespace Sydabex.Tests
{
    /// <summary>A database file of its own for each test.</summary>
    internal sealed class TempDb : ISqLite
    {
        public bool DbDebug => false;
        public string DbPath { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3");
    }
}
