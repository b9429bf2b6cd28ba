/*
 * Declares an internal class holding only static read-only fields: a plain object, the Int32
 * limits, two memory streams created empty, and a byte never assigned, so it stays zero.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace AlertDialogs
{
    internal class BufferState
    {
        #region Campos
        private static readonly Object O = new Object();
        /// <summary>
        /// With valorMinimo, this spans the full Int32 range, -2147483648 to 2147483647.
        /// </summary>
        private static readonly Int32 valorMaximo = Int32.MaxValue;
        private static readonly Int32 valorMinimo = Int32.MinValue;
        private static readonly MemoryStream padraoPix = new MemoryStream();
        private static readonly MemoryStream padraoCor = new MemoryStream();
        private static readonly Byte valor;
        #endregion
    }
}
