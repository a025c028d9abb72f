/*
 * xUnit tests that build components in code, without a store file, and check the figures each one
 * gives at a single frequency. Parameters wraps one path and value into the set that components
 * receive. A null set makes each component fall back to its defaults. The cases cover
 * interpolation, bare and attenuating components, switches, cascaded chains, path scoping by name
 * and relaying through a bound store.
 */
using Agilent.Physics.RFModeling;
using Xunit;

namespace RFModeling.Tests {
    public class ComponentTests {
        /// <summary>
        /// Every table here holds one point at this frequency, and a one-point table returns its
        /// value at any frequency.
        /// </summary>
        private const double FREQ_Hz = 1e9;

        /// <summary>
        /// The path may carry a name prefix such as sw/on, which switches and chains match against
        /// their own Name.
        /// </summary>
        private static RFParameterPathSet Parameters(string path, object value) {
            return new RFParameterPathSet { { new RFParameterPath(path), value } };
        }

        /// <summary>
        /// Points (1, 2), (2, 4), (4, 0) in GHz: 1.5 lies on the first segment, 2 + 0.5 * 2 = 3;
        /// 3 on the second, 4 - 0.5 * 4 = 2; 0.5 extrapolates the first, 2 - 0.5 * 2 = 1; 5 the
        /// last, 0 - 0.5 * 4 = -2.
        /// </summary>
        [Fact]
        public void LinearInterpolatorInterpolatesAndExtrapolatesItsPoints() {
            var table = new LinearInterpolator { { 1e9, 2 }, { 2e9, 4 }, { 4e9, 0 } };
            Assert.Equal(3.0, table.Interpolate(1.5e9), 9);
            Assert.Equal(2.0, table.Interpolate(3e9), 9);
            Assert.Equal(1.0, table.Interpolate(0.5e9), 9);
            Assert.Equal(-2.0, table.Interpolate(5e9), 9);

            // One point gives a flat line at its value, while an empty table gives NaN instead of
            // throwing.
            Assert.Equal(7.0, new LinearInterpolator { { 1e9, 7 } }.Interpolate(9e9));
            Assert.True(double.IsNaN(new LinearInterpolator().Interpolate(1e9)));
        }

        [Fact]
        public void RfComponentWithoutTablesIsLosslessOrHasTheNoiseFigureOfItsLoss() {
            // With no tables a component is a lossless, perfectly linear stage: 0 dB gain, 0 dB
            // noise figure and infinite OIP3.
            var empty = new RfComponent();
            Assert.Equal(0.0, empty.Gain_dB(FREQ_Hz, null));
            Assert.Equal(0.0, empty.NoiseFigure_dB(FREQ_Hz, null));
            Assert.Equal(double.PositiveInfinity, empty.OIP3_dBm(FREQ_Hz, null));

            // Without a noise-figure table the noise figure equals the loss: -3 dB gain gives 3
            // dB, while a 5 dB gain gives 0, not -5.
            var loss = new RfComponent();
            loss.GainInterpolator_dB.Add(FREQ_Hz, -3);
            Assert.Equal(3.0, loss.NoiseFigure_dB(FREQ_Hz, null));
            var gain = new RfComponent();
            gain.GainInterpolator_dB.Add(FREQ_Hz, 5);
            Assert.Equal(0.0, gain.NoiseFigure_dB(FREQ_Hz, null));
        }

        /// <summary>
        /// Table gain 2 dB: with "Att" = 6, 2 - 6 = -4 dB; without it, 2 - 3 (default) = -1 dB.
        /// No NF table, so the noise figure is the loss.
        /// </summary>
        [Fact]
        public void AttenuatorSubtractsItsParameterOrDefaultAttenuation() {
            var attenuator = new Attenuator { Parameter = "Att", DefaultAttenuation_dB = 3 };
            attenuator.GainInterpolator_dB.Add(FREQ_Hz, 2);

            Assert.Equal(-4.0, attenuator.Gain_dB(FREQ_Hz, Parameters("Att", 6.0)));
            // The noise figure follows the total loss after attenuation, which is 4 dB, not the 6
            // dB parameter.
            Assert.Equal(4.0, attenuator.NoiseFigure_dB(FREQ_Hz, Parameters("Att", 6.0)));
            Assert.Equal(-1.0, attenuator.Gain_dB(FREQ_Hz, null));
        }

        [Fact]
        public void SwitchPicksOnOrOffStateFromItsParameterUnderItsName() {
            // FlatRfComponent takes gain, noise figure and OIP3 in that order, as the off-state
            // checks confirm.
            var sw = new SwitchedRfComponent {
                Name = "sw", Parameter = "on", DefaultState = true,
                OnState = new FlatRfComponent(10, 2, 20), OffState = new FlatRfComponent(-1, 1, 30)
            };
            Assert.Equal(-1.0, sw.Gain_dB(FREQ_Hz, Parameters("sw/on", false)));
            Assert.Equal(1.0, sw.NoiseFigure_dB(FREQ_Hz, Parameters("sw/on", false)));
            Assert.Equal(30.0, sw.OIP3_dBm(FREQ_Hz, Parameters("sw/on", false)));
            // A null set, or a path under another name, leaves the switch at DefaultState, so the
            // on state's 10 dB applies.
            Assert.Equal(10.0, sw.Gain_dB(FREQ_Hz, null));
            Assert.Equal(10.0, sw.Gain_dB(FREQ_Hz, Parameters("other/on", false)));
        }

        /// <summary>
        /// Stages (10 dB, NF 3, OIP3 20), (-3 dB, NF 3, OIP3 inf), (20 dB, NF 6, OIP3 30).
        /// Gain = 27 dB. F = 10^0.3 + (10^0.3 - 1) / 10 + (10^0.6 - 1) / 10^0.7
        ///   = 1.995262 + 0.099526 + 0.594802 = 2.689590, NF = 4.296862 dB.
        /// OIP3: the first stage's 20 dBm is referred through 17 dB: 37 dBm = 5011.872 mW;
        /// 1 / (1/5011.872 + 1/1000) = 833.6625 mW = 29.209903 dBm.
        /// </summary>
        [Fact]
        public void ChainCascadesGainNoiseFigureAndOip3() {
            var chain = new RfComponentChain { Name = "c" };
            chain.Add(new FlatRfComponent(10, 3, 20));
            // The passive middle stage's infinite OIP3 adds nothing to the summed reciprocals, so
            // only the first and last stages count.
            chain.Add(new FlatRfComponent(-3, 3, double.PositiveInfinity));
            chain.Add(new FlatRfComponent(20, 6, 30));

            Assert.Equal(27.0, chain.Gain_dB(FREQ_Hz, null), 9);
            Assert.Equal(4.296862, chain.NoiseFigure_dB(FREQ_Hz, null), 5);
            Assert.Equal(29.209903, chain.OIP3_dBm(FREQ_Hz, null), 5);
        }

        [Fact]
        public void ChainHandsOnOnlyThePathsUnderItsName() {
            var chain = new RfComponentChain { Name = "c" };
            chain.Add(new Attenuator { Parameter = "Att" });

            // The chain strips its own name before passing paths on. c/Att reaches the attenuator
            // as Att and gives -6 dB, while d/Att and a bare c leave it at 0 dB.
            Assert.Equal(-6.0, chain.Gain_dB(FREQ_Hz, Parameters("c/Att", 6.0)));
            Assert.Equal(0.0, chain.Gain_dB(FREQ_Hz, Parameters("d/Att", 6.0)));
            Assert.Equal(0.0, chain.Gain_dB(FREQ_Hz, Parameters("c", 6.0)));
        }

        [Fact]
        public void NamedComponentRelaysToTheStoresComponentOnceBound() {
            var store = new RFModelStore();
            store.Components = new RfComponentBase[] { new FlatRfComponent(5, 2, 10) { Name = "amp" } };
            var named = new NamedRfComponent("amp");
            // Bind looks up amp by Name among the store's Components, and every figure then comes
            // from that flat component.
            named.Bind(store);

            Assert.Equal(5.0, named.Gain_dB(FREQ_Hz, null));
            Assert.Equal(2.0, named.NoiseFigure_dB(FREQ_Hz, null));
            Assert.Equal(10.0, named.OIP3_dBm(FREQ_Hz, null));
        }
    }
}
