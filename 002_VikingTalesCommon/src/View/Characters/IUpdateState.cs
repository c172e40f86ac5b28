/*
 * Declares a one-method internal contract for objects that refresh their own state.
 */
namespace VikingTales.Common.View.Characters
{
    interface IUpdateState
    {
        void UpdateState();
    }
}
