/*
 * Lists the ranging modes callers can request and maps each one to the ranger that implements it.
 * Selection is the two-way answer a ranger gives when comparing two scores.
 */
namespace Agilent.Physics.RFModeling.AutoRanging
{
    public enum RangingMode
    {
        NoiseFloor,
        WcdmaAclr
    }

    internal enum Selection
    {
        Left,
        Right
    }

    internal static class RangingModeExtensions
    {
        internal static AutoRanger Create(this RangingMode mode, RFModel model, double frequency_Hz, double input_dBm)
        {
            switch (mode)
            {
                case RangingMode.NoiseFloor:
                    return new NoiseFloorRanger(model, frequency_Hz, input_dBm);

                case RangingMode.WcdmaAclr:
                    return new WcdmaAclrRanger(model, frequency_Hz, input_dBm);

                default:
                    // A mode added to the enum but not to this switch fails here, when ranging
                    // runs, not at compile time.
                    throw new System.NotImplementedException(string.Format("RangingMode.Create() has not been implemented for {0}.", mode));
            }
        }
    }
}
