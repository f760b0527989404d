using System;
using System.Runtime.InteropServices;

namespace LordeNo.Common
{
    public static class Marshalling
    {
        /// <summary>
        /// Serializes given structure into the memory (given buffer) at the offset. The offset index gets increased at the at the passed reference
        /// by the size of the given structure.
        /// </summary>
        /// <typeparam name="T">Struct typer</typeparam>
        /// <param name="structure">the struct instance to serialize.</param>
        /// <param name="buffer">the destination buffer to hold the serialized style</param>
        /// <param name="offset">index of the buffer where the serialized structure written to.</param>
        internal static void WriteStructure<T>(T structure, byte[] buffer, ref int offset)
        {
            // Marshal.SizeOf uses the unmanaged layout of the struct, which can differ from its
            // managed size, so the byte count follows the marshalled form.
            int size = Marshal.SizeOf(structure);
            IntPtr pBuffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(structure, pBuffer, false);
            // The buffer must hold at least offset plus size bytes from here, otherwise
            // Marshal.Copy throws and the unmanaged block is never freed.
            Marshal.Copy(pBuffer, buffer, offset, size);
            Marshal.FreeHGlobal(pBuffer);
            // Advancing the offset only after the copy lets callers chain several writes; for an 8
            // byte struct at offset 4 the offset becomes 12.
            offset += size;
        }

        /// <summary>
        /// Serializes given structure into the memory (given buffer) at the offset. The offset index gets increased by the size of the given structure.
        /// </summary>
        /// <typeparam name="T">Struct typer</typeparam>
        /// <param name="structure">the struct instance to serialize.</param>
        /// <param name="buffer">the destination buffer to hold the serialized style</param>
        /// <param name="offset">index of the buffer where the serialized structure written to.</param>
        internal static void WriteStructure<T>(T structure, byte[] buffer, int offset)
        {
            // This overload leaves the caller's offset untouched, so consecutive writes need the
            // offset moved by the caller.
            int size = Marshal.SizeOf(structure);
            IntPtr pBuffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(structure, pBuffer, false);
            Marshal.Copy(pBuffer, buffer, offset, size);
            Marshal.FreeHGlobal(pBuffer);
        }

        /// <summary>
        /// Deserializes a structure from memory (given buffer) into a structure instance.
        /// </summary>
        /// <typeparam name="T">structure type</typeparam>
        /// <param name="buffer">the serialized source</param>
        /// <param name="offset">offset the buffer where to start</param>
        /// <param name="structure">destination structure to hold the deserialized structure</param>
        internal static void ReadStructure<T>(byte[] buffer, ref int offset, ref T structure)
        {

            // The size is taken from the instance passed in, so for a reference type the structure
            // argument must not be null.
            int size = Marshal.SizeOf(structure);
            IntPtr pBuffer = Marshal.AllocHGlobal(size);
            // The source range from offset to offset plus size must lie inside the buffer, or the
            // copy throws before the free below runs.
            Marshal.Copy(buffer, offset, pBuffer, size);
            // A fresh instance is built from the copied bytes and replaces whatever the caller
            // passed in.
            structure = (T)Marshal.PtrToStructure(pBuffer, typeof(T));
            Marshal.FreeHGlobal(pBuffer);
            offset += size;
        }

        /// <summary>
        /// Deserializes a structure from memory (given buffer) into a structure instance.
        /// </summary>
        /// <typeparam name="T">structure type</typeparam>
        /// <param name="buffer">the serialized source</param>
        /// <param name="offset">offset the buffer where to start</param>
        /// <param name="structure">destination structure to hold the deserialized structure</param>
        internal static void ReadStructure<T>(byte[] buffer, int offset, ref T structure)
        {

            // Same read as above, but the offset stays where it is, so the caller has to add the
            // struct size itself.
            int size = Marshal.SizeOf(structure);
            IntPtr pBuffer = Marshal.AllocHGlobal(size);
            Marshal.Copy(buffer, offset, pBuffer, size);
            structure = (T)Marshal.PtrToStructure(pBuffer, typeof(T));
            Marshal.FreeHGlobal(pBuffer);
        }
    }

}
