using System;
using System.IO;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// Helpers class for the trace log viewer.
    /// </summary>
    public class TraceLogViewerHelpers
    {
        /// <summary>
        /// Gets the directory that holds the executable.
        /// </summary>
        public static String GetApplicationHomeDirectory(
            )
        {
            // ExecutablePath is a full file path, so the directory name is the folder holding the
            // executable.
            String fileUrl = System.Windows.Forms.Application.ExecutablePath;
            String homePath = Path.GetDirectoryName(fileUrl);

            return (homePath);
        }

        /// <summary>
        /// Returns the name of the executable with the extension forcibly removed.
        /// </summary>
        /// <returns>The execuatable name, with the extension removed.</returns>
        public static String GetApplicationFileNameWithoutExtension(
            )
        {
            String fileUrl = System.Windows.Forms.Application.ExecutablePath;
            String name = Path.GetFileNameWithoutExtension(fileUrl);

            return (name);
        }

        /// <summary>
        /// Gets the path of destPath relative to homePath.
        /// </summary>
        public static String GetRelativePath(
            String homePath,
            String destPath
            )
        {
            // - - - - - - - - - - - - - - - - - - - -
            // Split both paths into parts
            // - - - - - - - - - - - - - - - - - - - -
            String[] homeParts = homePath.Split(Path.DirectorySeparatorChar);
            // Both paths must use the platform separator; other separators are not split.
            String[] destParts = destPath.Split(Path.DirectorySeparatorChar);

            // - - - - - - - - - - - - - - - - - - - -
            // Can't do relative paths if the drives are
            // different.
            // - - - - - - - - - - - - - - - - - - - -
            if (homeParts[0].ToUpperInvariant() != destParts[0].ToUpperInvariant())
            {
                return ("");
            }

            // - - - - - - - - - - - - - - - - - - - -
            // Otherwise, seek out the common part.
            // - - - - - - - - - - - - - - - - - - - -
            Int32 commonIndex = 1;
            // Starts at 1 because part 0 already matched; ends on the first differing part or the
            // shorter path's length.
            for (; (commonIndex < homeParts.Length && commonIndex < destParts.Length); commonIndex++)
            {
                // stop at the first non-common part
                if (homeParts[commonIndex].ToUpperInvariant() != destParts[commonIndex].ToUpperInvariant())
                {
                    break;
                }
            }

            // - - - - - - - - - - - - - - - - - - - -
            // Up from the home path to the dest path.
            // - - - - - - - - - - - - - - - - - - - -
            String result = ".";
            // One ".." per remaining home part. Home "C:\a\b" and dest "C:\a\c\d" share up to
            // index 2, giving ".\..\c\d".
            for (int i = commonIndex; i < homeParts.Length; i++)
            {
                result += (Path.DirectorySeparatorChar + "..");
            }

            // - - - - - - - - - - - - - - - - - - - -
            // Down to the dest path
            // - - - - - - - - - - - - - - - - - - - -
            for (int i = commonIndex; i < destParts.Length; i++)
            {
                result += (Path.DirectorySeparatorChar + destParts[i]);
            }

            return (result);
        }

        /// <summary>
        /// Normalizes the path given by removing '.' and '..' if possible.
        /// </summary>
        public static String GetNormalizedPath(
            String path
            )
        {
            // Null or empty input gives an empty string rather than an exception.
            if (String.IsNullOrEmpty(path))
            {
                return ("");
            }

            // - - - - - - - - - - - - - - - - - - - -
            // Split into parts and do a LIFO walk to remove stuff.
            // - - - - - - - - - - - - - - - - - - - -
            String[] parts = path.Split(Path.DirectorySeparatorChar);
            // Output never holds more parts than the input, so this buffer is big enough.
            String[] last = new String[parts.Length];

            Int32 startIndex = 0;
            // The root part is kept and never removed by a "..".
            if (Path.IsPathRooted(path))
            {
                // just copy it over
                startIndex = 1;
                last[0] = parts[0];
            }
            else if ((parts[0] == "..") || (parts[0] == "."))
            {
                // can't move up from here!
                startIndex = 1;
                last[0] = parts[0];
                while ((startIndex < parts.Length) && (parts[startIndex] == ".."))
                {
                    last[startIndex] = parts[startIndex];
                    startIndex++;
                }
            }

            Int32 lc = startIndex;
            for (int i = startIndex; i < parts.Length; i++)
            {
                switch (parts[i])
                {
                    case ".":
                        continue;

                    case "..":
                        // A ".." that would climb past startIndex is dropped, so "C:\..\a" becomes
                        // "C:\a".
                        if (lc > startIndex)
                        {
                            // Moving lc back lets the next ordinary part overwrite the dropped
                            // one.
                            lc--;
                        }
                        continue;

                    default:
                        // Empty parts from doubled separators are kept as empty parts.
                        last[lc] = parts[i];
                        lc++;
                        break;
                }
            }

            // - - - - - - - - - - - - - - - - - - - -
            // Re-assemble the path.  Don't use the Path class,
            // since this should also be usable for URLs.
            // - - - - - - - - - - - - - - - - - - - -
            String result = last[0];
            // Only the first lc entries are valid; later slots may hold parts a ".." has
            // discarded.
            for (int i = 1; i < lc; i++)
            {
                result += (Path.DirectorySeparatorChar + last[i]);
            }

            return (result);
        }
    }
}
