/*
 * Declares a single incentivizeUsers callback for implementers.
 */
namespace SelteMex
{
    interface IuserInIcentivizedCallback
    {
        void incentivizeUsers();
    }
}
