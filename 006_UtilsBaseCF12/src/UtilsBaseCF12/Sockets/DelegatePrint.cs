/*
 * Declares a delegate type for callbacks that receive one bool status.
 */
namespace UtilsBaseCF12.Sockets
{
    public delegate void DelegatePrint(bool status);
}
