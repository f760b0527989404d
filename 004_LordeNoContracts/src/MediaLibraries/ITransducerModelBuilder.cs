/*
 * Builds transducer models from a three-part model code. GetValidParts narrows step by step: first
 * the first parts, then the second parts valid for a first part, then the third parts valid for
 * both. Create joins one part of each kind, and GetPart1 to GetPart3 look up each part of an
 * existing code.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.MediaLibraries
{
    public interface ITransducerModelBuilder
    {
        ITransducerModel Create(ITransducerModelCodePart1 part1, ITransducerModelCodePart2 part2, ITransducerModelCodePart3 part3);

        ITransducerModelCodePart1 GetPart1(string modelCode);

        ITransducerModelCodePart2 GetPart2(string modelCode);

        ITransducerModelCodePart3 GetPart3(string modelCode);

        IEnumerable<ITransducerModelCodePart1> GetValidParts();

        IEnumerable<ITransducerModelCodePart2> GetValidParts(ITransducerModelCodePart1 part1);

        IEnumerable<ITransducerModelCodePart3> GetValidParts(ITransducerModelCodePart1 part1, ITransducerModelCodePart2 part2);
    }
}
