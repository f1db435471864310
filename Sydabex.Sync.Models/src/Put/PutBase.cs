/*
 * Abstract base that gives each derived write model an integer Id and a Guid UniqueId.
 */
using System;

namespace Sydabex.Sync.Models.Put
{
    public abstract class PutBase
    {
        public int Id { get; set; }
        public Guid UniqueId { get; set; }
    }
}
