/*
 * A DateTimePicker whose BackColor setter triggers an immediate repaint. OnPaint first lets the
 * base control draw, then fills the clip rectangle with BackColor using a single reusable brush.
 */
namespace UtilsBaseCF12.CompExt
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// Summary description for DateTimePickerUti.
	/// </summary>
	public class DateTimePickerUti : System.Windows.Forms.DateTimePicker
	{
		public DateTimePickerUti()
		{
		}
        #region Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The brush is shared across paints, so its colour is refreshed each time to pick up
            // BackColor changes.
            _BackColorBrush.Color = this.BackColor;
            g.FillRectangle(this._BackColorBrush, e.ClipRectangle);
        }
        #endregion
        SolidBrush _BackColorBrush = new SolidBrush(SystemColors.Window);

        #region "Properties"

        /// <summary>
        /// Marks Window as the default, so the designer writes BackColor only when it differs.
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        public override Color BackColor
        {
            set
            {
                base.BackColor = value;
                // Invalidate followed by Refresh repaints at once instead of waiting for the next
                // paint cycle.
                base.Invalidate();
                this.Refresh();
            }

            get
            {
                return base.BackColor;
            }
        }
        #endregion
    }
}
