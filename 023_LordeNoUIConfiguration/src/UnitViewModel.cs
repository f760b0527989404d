using LordeNo.Contracts.Common;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Configuration
{
    /// <summary>
    /// One entry of a unit list: a unit of the property, or (built from a text) the entry that
    /// keeps the unit the transmitter uses, which has no unit id.
    /// </summary>
    public class UnitViewModel : ViewModelBase
    {
        public UnitViewModel(string name)
            : base(name)
        {
            Name = name;
            Id = -1;
            IsDefaultUnit = true;
        }

        public UnitViewModel(IUnit unit)
            : base(Localizator.GetGPPUnit(unit))
        {
            Name = Localizator.GetGPPUnit(unit);
            Id = unit.Id;
            IsDefaultUnit = false;
        }

        public string Name { get; private set; }

        public int Id { get; private set; }

        public bool IsDefaultUnit { get; private set; }
    }
}
