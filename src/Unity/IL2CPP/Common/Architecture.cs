/*
 * Models target processor types as subclasses that each report a word size in bits and a display
 * name, and it can pick one for the running process or build one from a Type. Equality depends
 * only on the runtime type, so any two instances of the same subclass compare equal and hash
 * alike. This lets separately created values be compared with == or used as dictionary keys.
 */
using System;

namespace Unity.IL2CPP.Common
{
    public abstract class Architecture
    {
        protected Architecture() {}

        public abstract int Bits { get; }
        public abstract string Name { get; }

        /// <summary>
        /// A 4-byte pointer means a 32-bit process and yields x86; any other size, such as 8,
        /// yields x64.
        /// </summary>
        public static Architecture OfCurrentProcess { get { return IntPtr.Size == 4 ? new x86Architecture() : new x64Architecture(); } }

        public static Architecture BestThisMachineCanRun { get { return new x64Architecture();} }

        public static Architecture Create(Type architectureType)
        {
            // The type must derive from Architecture and have a public parameterless constructor;
            // otherwise either the creation or the cast throws.
            return (Architecture)Activator.CreateInstance(architectureType);
        }

        public static bool operator ==(Architecture left, Architecture right)
        {
            // Two nulls compare equal; a null and an instance do not.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return ReferenceEquals(left, right);

            return left.GetType() == right.GetType();
        }

        public static bool operator !=(Architecture left, Architecture right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            return GetType() == obj.GetType();
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }
    }

    public class x86Architecture : Architecture
    {
        public override int Bits { get { return 32; } }
        public override string Name { get { return "x86"; } }
    }

    public class x64Architecture : Architecture
    {
        public override int Bits { get { return 64; } }
        public override string Name { get { return "x64"; } }
    }

    public class ARMv7Architecture : Architecture
    {
        public override int Bits { get { return 32; } }
        public override string Name { get { return "ARMv7"; } }
    }

    public class ARM64Architecture : Architecture
    {
        public override int Bits { get { return 64; } }
        public override string Name { get { return "ARM64"; } }
    }

    public class EmscriptenJavaScriptArchitecture : Architecture
    {
        public override int Bits { get { return 32; } }
        public override string Name { get { return "EmscriptenJavaScript"; } }
    }
}
