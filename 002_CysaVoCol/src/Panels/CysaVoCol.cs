/*
 * Declares a delegate type for handlers taking a sender and EventArgs.
 */
using System;

namespace CysaVoCol.Panels
{
	/// <summary>
	/// Matches System.EventHandler's signature but is a separate, non-convertible type.
	/// </summary>
	public delegate void Eventhandler(object sender, EventArgs args);
}
