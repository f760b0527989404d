/*
 * Groups the material, fluid and transducer definitions under one edit state.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicDefinitions : IEditState
    {
        IMaterialDefinitions Materials { get; }
        IFluidDefinitions Fluids { get; }
        ITransducerDefinitions Transducers { get; }
    }
}
