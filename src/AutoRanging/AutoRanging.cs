/*
 * Picks, from a set of candidate state containers, the one that the chosen ranging mode scores
 * best for a given model, frequency and input level. The mode builds a ranger. Its Filter drops
 * unusable states, Evaluate scores the rest, and Select decides which of two scores wins as
 * Aggregate folds the list pairwise. The winner's container is returned, or null if nothing passes
 * the filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.Physics.RFModeling.AutoRanging
{
    public static class AutoRanging
    {
        public static IRFStateContainer AutoRange
        (
            this RFModel model, 
            double frequency_Hz,
            double input_dBm,
            RangingMode mode,
            IEnumerable<IRFStateContainer> parameterSelection
        )
        {
            AutoRanger ranger = mode.Create(model, frequency_Hz, input_dBm);
            // Each score stays paired with its container, so the fold can return the container
            // behind the winning score; with one survivor Select is never called.
            var bestResult = parameterSelection.Where((parameterContainer) => ranger.Filter(parameterContainer.RFState))
                                                .Select((parameterContainer) => Tuple.Create(ranger.Evaluate(parameterContainer.RFState), parameterContainer))
                                                .DefaultIfEmpty(Tuple.Create(0.0, (IRFStateContainer)null))    // Ensure a default if no result passes the evaluation.
                                                .Aggregate((Tuple<double, IRFStateContainer> left, Tuple<double, IRFStateContainer> right) =>
                                                {
                                                    switch (ranger.Select(left.Item1, right.Item1))
                                                    {
                                                        case Selection.Left:
                                                            return left;

                                                        case Selection.Right:
                                                            return right;

                                                        default:
                                                            // Only reached if Select returns a value other than
                                                            // Left or Right.
                                                            throw new Exception("Selection function for current ranging mode returned illegal value.");
                                                    }
                                                });
            // Null only in the empty case, where the default pair from DefaultIfEmpty survives the
            // fold.
            return bestResult.Item2;
        }
        
        
    }
}
