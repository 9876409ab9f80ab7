using System;
using UnityEngine;

namespace Basic
{
    /// <summary>
    /// Helper struct -- links hash codes to next locations.
    /// </summary>

    internal struct Link
    {
        /// <summary>
        /// Next indexes the following Link in the same chain.
        /// </summary>
        public int HashCode;
        public int Next;
    }
}
