/*
 * Copies structures to and from byte arrays through a temporary unmanaged block sized by
 * Marshal.SizeOf. The ref-offset overloads move the offset past the structure, so calls in a row
 * read or write fields back to back. The plain-offset overloads leave the position to the caller.
 */
namespace LordeNo.Common
{
    // https://stackoverflow.com/questions/1080802/casting-intptr-as-arbitrary-struct-type

    using System;
    using System.Runtime.InteropServices;

    public static class Marshalling
    {
        /// <summary>
        /// Example: a 12-byte structure written at offset 4 fills bytes 4 to 15 and leaves offset
        /// at 16. Marshal.Copy throws if the buffer lacks room from offset onward.
        /// </summary>
        internal static void WriteStructure<T>(T structure, byte[] buffer, ref int offset)
        {
            int size = Marshal.SizeOf(structure);

            IntPtr temp = Marshal.AllocHGlobal(size);

            // false because the newly allocated block holds no earlier structure whose contents
            // need releasing.
            Marshal.StructureToPtr(structure, temp, false);
            Marshal.Copy(temp, buffer, offset, size);

            Marshal.FreeHGlobal(temp);

            offset = offset + size;
        }


        internal static void WriteStructure<T>(T structure, byte[] buffer, int offset)
        {
            int size = Marshal.SizeOf(structure);

            IntPtr temp = Marshal.AllocHGlobal(size);

            Marshal.StructureToPtr(structure, temp, false);
            Marshal.Copy(temp, buffer, offset, size);

            Marshal.FreeHGlobal(temp);
        }


        internal static void ReadStructure<T>(byte[] buffer, ref int offset, ref T structure)
        {
            // The size comes from the caller's current value, so structure must already hold a
            // non-null instance before reading.
            int size = Marshal.SizeOf(structure);

            IntPtr temp = Marshal.AllocHGlobal(size);

            Marshal.Copy(buffer, offset, temp, size);
            structure = (T)Marshal.PtrToStructure(temp, typeof(T));

            Marshal.FreeHGlobal(temp);

            offset = offset + size;
        }


        internal static void ReadStructure<T>(byte[] buffer, int offset, ref T structure)
        {
            int size = Marshal.SizeOf(structure);

            IntPtr temp = Marshal.AllocHGlobal(size);

            Marshal.Copy(buffer, offset, temp, size);
            structure = (T)Marshal.PtrToStructure(temp, typeof(T));

            Marshal.FreeHGlobal(temp);
        }
    }
}
