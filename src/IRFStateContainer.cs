/*
 * Lets any candidate object expose the RF state that ranging filters and scores.
 */
namespace Agilent.Physics.RFModeling
{
    public interface IRFStateContainer
    {
        RFState RFState { get; }
    }
}
