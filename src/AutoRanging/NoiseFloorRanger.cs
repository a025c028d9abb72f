/*
 * Ranges for the lowest noise figure. Candidates pass the shared mixer-power filter, are scored by
 * the model's noise figure at the ranger's frequency, and the smaller score wins each comparison.
 */
namespace Agilent.Physics.RFModeling.AutoRanging
{
    internal class NoiseFloorRanger : AutoRanger
    {
        public NoiseFloorRanger(RFModel model, double frequency_Hz, double input_dBm) : base(model, frequency_Hz, input_dBm)
        {
        }

        public override bool Filter(RFState parameters)
        {
            return FilterForMixerPower(parameters);
        }

        public override double Evaluate(RFState parameters)
        {
            return m_Model.NoiseFigure_dB(this.m_Frequency_Hz, parameters);
        }

        public override Selection Select(double left, double right)
        {
            return SelectLeast(left, right);
        }
    }
}
