using System.IO;

namespace CalroVex.CommonComponents.General.FastSerialization
{
    /// <summary>
    /// Receives the problems found while reading.
    /// </summary>
    public interface IFastSerializationLog
    {
    }

    /// <summary>
    /// An object that writes and reads itself in binary form.
    /// </summary>
    public interface IVeryFastSerializable
    {
        void FastWrite(BinaryWriter writer, object o);
        bool FastRead(BinaryReader reader, IFastSerializationLog log, object o);
    }
}
