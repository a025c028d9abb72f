/*
 * Scores a state as the power sum of noise, third-order intermodulation and a fixed spur, each
 * relative to the signal, and prefers the lowest. It uses the same mixer-power filter as the
 * noise-floor mode.
 */
using System;

namespace Agilent.Physics.RFModeling.AutoRanging
{
    internal class WcdmaAclrRanger : AutoRanger
    {
        public WcdmaAclrRanger(RFModel model, double frequency_Hz, double input_dBm) : base(model, frequency_Hz, input_dBm)
        {
        }

        public override bool Filter(RFState parameters)
        {
            return FilterForMixerPower(parameters);
        }

        public override double Evaluate(RFState parameters)
        {
            double signal_dBm = m_Input_dBm - 3.0;          // For 3.84 MCPS waveform
            // Spreads the signal over 3.84 MHz, 10·log10(3.84e6) ≈ 65.84 dB; e.g. input -10 dBm
            // gives -13 dBm, so -78.84 dBm/Hz.
            double signalPower_dBHz = signal_dBm - 10 * Math.Log10(3.84e6);
            double noise_dB = m_Model.NoiseFloor_dBmPerHz(m_Frequency_Hz, parameters) - 0.5 - signalPower_dBHz;        //  0.5 dB allowance is for spectral control function roll-off
            double IIP3_dBm = m_Model.IIP3_dBm(m_Frequency_Hz, parameters);
            // Intermodulation rises 2 dB per dB of signal toward IIP3; signal -13 dBm with IIP3 +7
            // dBm gives -55.95 dB.
            double IM3_dB = -15.95 + 2.0 * (signal_dBm - IIP3_dBm);
            IM3_dB -= 2.0;                                                //  2.0 dB allowance is for spectral control function roll-off
            // State-independent term, -71.5 dB.
            double MixSpur_dB = -50.0 - 21.5;
            // Converts dB to linear power ratios, as 10^(x/10), so the three terms add as powers.
            double noise_Linear = Math.Exp(ms_Ln10 * noise_dB / 10.0);
            double IM3_Linear = Math.Exp(ms_Ln10 * IM3_dB / 10.0);
            double MixSpur_Linear = Math.Exp(ms_Ln10 * MixSpur_dB / 10.0);
            double result_dB = 10.0 * Math.Log10(noise_Linear + IM3_Linear + MixSpur_Linear);
            return result_dB;
        }

        public override Selection Select(double left, double right)
        {
            return SelectLeast(left, right);
        }
    }
}
