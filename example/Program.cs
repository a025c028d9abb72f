/*
 * Loads an RF model store from the XML path given as the only argument, binds it and fetches the
 * Receiver model. Print evaluates five figures at one frequency, first with a null state and then
 * with a built state. AutoRange then picks among four candidate states in each of two modes. State
 * builds each state from the two names the model reads, and Describe turns a state into a
 * printable label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.Physics.RFModeling;
using Agilent.Physics.RFModeling.AutoRanging;

namespace Example {
    /// <summary>
    /// Loads the store given as the only argument, evaluates its model at 1.5 GHz and shows which
    /// state AutoRange picks for a -20 dBm input.
    /// </summary>
    internal static class Program {
        private const string MODEL_NAME = "Receiver";
        private const double FREQUENCY_Hz = 1.5e9;
        private const double INPUT_dBm = -20;

        private static int Main(string[] args) {
            if (args.Length != 1) {
                Console.Error.WriteLine("usage: dotnet run --project example -- <store.xml>");
                // Exit code 2 marks wrong usage; 0 is returned once all output is written.
                return 2;
            }
            RFModelStore store = RFModelStore.Deserialize(args[0]);
            // The store is bound straight after loading, as the tests do before evaluating any
            // model.
            store.Bind();
            RFModel model = store.GetRFModel(MODEL_NAME);

            // A null state makes every component use its defaults; for the example store that is
            // Attenuation 0 with the LNA on.
            Print(model, "defaults", null);
            RFState state = State(10.0, false);
            Print(model, Describe(state), state);

            List<IRFStateContainer> candidates = new List<IRFStateContainer> {
                State(0.0, true), State(4.0, true), State(8.0, true), State(0.0, false)
            };
            foreach (RangingMode mode in new[] { RangingMode.NoiseFloor, RangingMode.WcdmaAclr }) {
                // A candidate that drives the mixer above -10 dBm is skipped: Attenuation 0 with
                // the LNA on gives -20 + 11.5 = -8.5 dBm, so it is out here. A null result means
                // every candidate was skipped.
                IRFStateContainer best = model.AutoRange(FREQUENCY_Hz, INPUT_dBm, mode, candidates);
                Console.WriteLine("AutoRange {0} at {1} dBm input: {2}", mode, INPUT_dBm,
                    best == null ? "none" : Describe(best.RFState));
            }
            return 0;
        }

        private static RFState State(double attenuation_dB, bool lnaOn) {
            RFState state = new RFState();
            state["Attenuation"] = attenuation_dB;
            state["LnaOn"] = lnaOn;
            return state;
        }

        private static string Describe(RFState state) {
            // Each entry prints as key=value, so bool values show as True or False.
            return string.Join(", ", state.Select(pair => pair.Key + "=" + pair.Value));
        }

        private static void Print(RFModel model, string label, RFState state) {
            // The 0.### format drops trailing zeros, so 1.5e9 / 1e9 prints as 1.5.
            Console.WriteLine("{0} at {1:0.###} GHz ({2}):", MODEL_NAME, FREQUENCY_Hz / 1e9, label);
            Console.WriteLine("  Gain_dB             {0:0.000}", model.Gain_dB(FREQUENCY_Hz, state));
            Console.WriteLine("  NoiseFigure_dB      {0:0.000}", model.NoiseFigure_dB(FREQUENCY_Hz, state));
            Console.WriteLine("  OIP3_dBm            {0:0.000}", model.OIP3_dBm(FREQUENCY_Hz, state));
            Console.WriteLine("  IIP3_dBm            {0:0.000}", model.IIP3_dBm(FREQUENCY_Hz, state));
            Console.WriteLine("  NoiseFloor_dBmPerHz {0:0.000}", model.NoiseFloor_dBmPerHz(FREQUENCY_Hz, state));
        }
    }
}
