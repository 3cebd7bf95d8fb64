/*
 * Declares an event-handler delegate taking a sender and EventArgs.
 */
using System;

namespace Utils12.Classes.Coletor
{
    public delegate void Eventhandler(object sender, EventArgs args);
}
