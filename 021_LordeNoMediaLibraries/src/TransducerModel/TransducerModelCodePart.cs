/*
 * Base for code segments: Code is set only by the constructor, and ToString returns it for key
 * building.
 */
using LordeNo.Contracts.MediaLibraries;

namespace LordeNo.MediaLibraries.TransducerModel
{
    class TransducerModelCodePart : ITransducerModelCodePart
    {
        protected TransducerModelCodePart(string code)
        {
            Code = code;
        }

        public string Code { get; private set; }

        public override string ToString()
        {
            return Code;
        }
    }
}
