/*
 * Declares a delegate taking one string and returning nothing.
 */
using System;

using System.Windows.Forms;

namespace Utils12.Classes
{
    public delegate void SetaTextBox(String tex);
}
