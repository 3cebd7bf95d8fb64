namespace Honeywell.Printer
{
    /// <summary>
    /// Parameters of line-print text (DocumentLP): only the base members.
    /// </summary>
    public class ParametersLP : Parameters
    {
        public ParametersLP() : base() { }
    }
}
