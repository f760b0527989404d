/*
 * Loads user substances either from a given file or from a default file.
 */
using System.IO;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IUserSubstanceLoader
    {
        IUserSubstances LoadFromFile(FileInfo file);

        IUserSubstances LoadDefaultFile();
    }
}
