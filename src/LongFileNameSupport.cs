using System;

namespace Belveza.IO.FileSystem
{
    /// <summary>
    /// Flags telling which libraries support long filename paths (>260 chars).
    /// </summary>
    [Flags]
    public enum LongFileNameSupport
    {
        None = 0,
        NETRuntime = 1,
        AlphaFS = 2
    }
}
