/*
 * Enumerates two garbage collector choices and two runtime backend choices.
 */
#nullable disable
using NiceIO;

namespace Unity.IL2CPP.Common
{
    public enum RuntimeGC
    {
        BDWGC,
        SGEN
    }

    public enum RuntimeBackend
    {
        LibIL2CPP,
        LibMono
    }
}
