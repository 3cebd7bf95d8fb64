using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Representa um item em uma lista
/// </summary>
namespace CysaVoCol.Panels
{
    /// <summary>
    /// A list row: a white panel holding one black label with the given text.
    /// </summary>
    public class ItemListPanel : Panel
    {
        private string text;
        private Color color;
        private bool selected = false;
        private int h;

        public ItemListPanel()
        {
        }

        public string Text1
        {
            get { return text; }
            set
            {
                text = value;
            }
        }


        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
            }
        }

        /// <summary>
        /// Backed by the field h.
        /// </summary>
        public int index { get => h; set => h = value; }

        public void Initialize(string text, Color color)
        {
            this.Color = color;
            this.text = text;
            this.BackColor = Color.White;
            Label label1 = new Label();
            label1.Text = this.text;
            // The width scale grows with the text length, e.g. 10 characters scale the width by 5,
            // while the height is halved.
            this.Scale(new SizeF(this.text.Length * 0.5f, 0.5f));
            scaleFont(label1);
            label1.ForeColor = Color.Black;
            // The label covers the row: a tap on it is a tap on the row (a device label takes no taps).
            label1.Click += (sender, e) => this.OnClick(e);
            this.Controls.Add(label1);
        }
        private void scaleFont(Label lab)
        {
            int curWidth = Screen.PrimaryScreen.Bounds.Width;
            // Runs after the panel was scaled: the label takes the panel's new size.
            lab.Size = this.Size;
        }
    }
}
