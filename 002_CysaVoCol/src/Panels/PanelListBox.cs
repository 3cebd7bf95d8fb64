/*
 * Shows a selectable list of colored rows built from ItemListPanel controls inside panel1, with
 * Voltar and Escolher actions that hand control to other panels through a Mediator. Add stacks
 * each row under the earlier ones and keeps it in items. Clicks and the Up/Down keys go through
 * SelectIndex, which highlights one row and raises the static changedEvent. SetPnls must supply
 * the three panels and the control before Escolher or Voltar runs, since both pass them to
 * TrocaPanel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UtilsBaseCF12;
using UtilsBaseCF12.Panels;
using UtilsBaseCF12.Classes;
using System.Drawing;
using UtilsBaseCF12.Forms;

namespace CysaVoCol.Panels
{
    public class PanelListBox:PainelPai
    {
        /// <summary>
        /// Static, so every subscriber hears selection changes from any PanelListBox instance.
        /// </summary>
        public static event DelegateChange changedEvent;
        public delegate void DelegateChange();
        
        public bool Registros
        {
            get { return registros; }
            set { registros = value; }
        }
        bool registros = false;
        #region Componentes
        private System.ComponentModel.IContainer components = null;
        private UtilsBaseCF12.Classes.Mediator mediator;
        private Panel pn1;
        private Panel pn2;
        private Panel pn3;
        private Control comp;
        private List<ItemListPanel> items;
        private Label lblTitulo;
        private Button btnVoltar;
        private Button btnEscolher;
        private Panel panel1;
        private ListBox lbxItens;
        #endregion

        #region Construtores
        public PanelListBox()
        {
            this.InitializeComponent();
            this.mediator = new Mediator(this);
            this.items = new List<ItemListPanel>();
            // Arrow and configured keys are read only while panel1 has focus, which RessetFocus
            // restores.
            this.panel1.KeyDown += new KeyEventHandler(OnKeyDown);
            
        }
        #endregion

        public void RessetFocus()
        {
            this.panel1.Focus();
        }
        /// <summary>
        /// Empties both the panel and items, so the next Add numbers its row from zero again.
        /// </summary>
        public void Clear()
        {
            this.Panel1.Controls.Clear();
            this.items.Clear();
        }
        public void Add(string str, Color color)
        {
            ItemListPanel ilp = new ItemListPanel();
            ilp.Initialize(str, color);
            // Rows sit one pixel apart: with a row height of 20, the third row (two controls
            // already present) gets Top = 2*20 + 2 = 42.
            ilp.Top = this.Panel1.Controls.Count * ilp.Height + this.Panel1.Controls.Count;
            // The index equals the row's position in items, which ilp_Click and SelectIndex rely
            // on.
            ilp.index = this.Panel1.Controls.Count;
            ilp.Click += new EventHandler(ilp_Click);
            this.items.Add(ilp);
            this.Panel1.Controls.Add(ilp);
        }
        private void ilp_Click(object sender, EventArgs e)
        {
            this.SelectIndex(((ItemListPanel)sender).index);
        }

        public void SelectIndex(int index)
        {
            // With no rows nothing changes and no event fires. Every row is reset to white before
            // the chosen one takes its own color, so at most one row is selected.
            if (items.Count > 0)
            {
                foreach (ItemListPanel ilp in items)
                {
                    ilp.Selected = false;
                    ilp.BackColor = Color.White;
                }
                this.items[index].BackColor = items[index].Color;
                this.items[index].Selected = true;
                if (changedEvent != null) changedEvent();
            }           
        }
        /// <summary>
        /// Returns the index of the first selected row, or -1 when none is selected.
        /// </summary>
        public int GetSelectedIndex()
        {
            int index = -1;
            foreach (ItemListPanel ilp in items)
            {
                if (ilp.Selected)
                {
                    index = ilp.index;
                    return index;
                }
            }
            return index;
            
        }
        public void btnEscolher_Click(object sender, EventArgs e)
        {
            this.Escolher();
        }
        public void btnVoltar_Click(object sender, EventArgs e)
        {
            this.Voltar();
        }
        private void OnKeyDown(object obj, KeyEventArgs ke)
        {
            if (ConfigKeys.voltar != Keys.None)
            {
                if (ke.KeyCode == ConfigKeys.voltar)
                    this.Voltar();
            }
            else if (ConfigKeys.avancar != Keys.None && ke.KeyCode == ConfigKeys.avancar) this.Escolher();
            // Arrow keys are handled whatever the configured keys did.
            if (ke.KeyCode == Keys.Down) this.Next();
            else if (ke.KeyCode == Keys.Up) this.Previous();
        }
        private void Previous()
        {
            int idxMax = 0;
            idxMax = items.Count - 1;

            int idxSelected = this.GetSelectedIndex();
            // Wraps around: from the first row, or with nothing selected (-1), it goes to the last
            // row. With no rows idxNew is -1 and SelectIndex does nothing.
            int idxNew = idxSelected > 0 ? idxSelected - 1 : idxMax;

            this.SelectIndex(idxNew);
            
        }
        private void Next()
        {
            int idxMax = 0;
            idxMax = items.Count - 1;

            int idxSelected = this.GetSelectedIndex();
            // Wraps to the first row after the last; with nothing selected, -1 becomes 0.
            int idxNew = idxMax > idxSelected ? idxSelected + 1 : 0;

            this.SelectIndex(idxNew);
           
        }
        private void OnKeyPress(object obj, KeyPressEventArgs key)
        {            
            if (key.KeyChar == '\r')
            {
                if (!this.btnVoltar.Focused)
                    this.Escolher();
                else if (this.btnVoltar.Focused)
                    this.Voltar();
                else if (this.Panel1.Focused)
                    this.Escolher();            
            }
            else if (key.KeyChar == '&') this.Previous();
            else if (key.KeyChar == '(') this.Next();
        }

        /// <summary>
        /// Virtual, so a derived panel can replace the forward action; the base moves from pn1 to
        /// pn3 with comp.
        /// </summary>
        public virtual void Escolher()
        {
            mediator.TrocaPanel(this.pn1, this.pn3, this.comp);
        }

        public void SetPnls(Panel pn1, Panel pn2, Panel pn3, Control comp)
        {
            this.pn1 = pn1;
            this.pn2 = pn2;
            this.pn3 = pn3;
            this.comp = comp;
        }

        /// <summary>
        /// Counterpart of Escolher: moves from pn1 to pn2 with comp.
        /// </summary>
        public void Voltar()
        {
            mediator.TrocaPanel(this.pn1, this.pn2, this.comp);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnVoltar = new System.Windows.Forms.Button();
            this.btnEscolher = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lbxItens = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnVoltar
            // 
            this.btnVoltar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(86)), ((System.Byte)(103)), ((System.Byte)(133)));
            this.btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnVoltar.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnVoltar.Location = new System.Drawing.Point(3, 235);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(111, 28);
            this.btnVoltar.TabIndex = 7;
            this.btnVoltar.Text = "Voltar";
            // 
            // btnEscolher
            // 
            this.btnEscolher.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(86)), ((System.Byte)(103)), ((System.Byte)(133)));
            this.btnEscolher.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnEscolher.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnEscolher.Location = new System.Drawing.Point(116, 235);
            this.btnEscolher.Name = "btnEscolher";
            this.btnEscolher.Size = new System.Drawing.Size(111, 28);
            this.btnEscolher.TabIndex = 8;
            this.btnEscolher.Text = "Escolher";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel1.Location = new System.Drawing.Point(6, 55);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(221, 149);
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.White;
            this.lblTitulo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.ForeColor = System.Drawing.Color.Navy;
            this.lblTitulo.Location = new System.Drawing.Point(6, 26);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(223, 29);
            this.lblTitulo.Text = "Selecione um dos itens abaixo:";
            // 
            // lbxItens
            // 
            this.lbxItens.BackColor = System.Drawing.Color.Snow;
            this.lbxItens.ForeColor = System.Drawing.Color.Navy;
            this.lbxItens.Items.Add("1");
            this.lbxItens.Items.Add("2");
            this.lbxItens.Items.Add("3");
            this.lbxItens.Items.Add("4");
            this.lbxItens.Items.Add("5");
            this.lbxItens.Items.Add("6");
            this.lbxItens.Items.Add("7");
            this.lbxItens.Items.Add("8");
            this.lbxItens.Items.Add("9");
            this.lbxItens.Items.Add("10");
            this.lbxItens.Location = new System.Drawing.Point(0, 0);
            this.lbxItens.Name = "lbxItens";
            this.lbxItens.Size = new System.Drawing.Size(620, 130);
            this.lbxItens.TabIndex = 12;
            // 
            // PanelListBox
            // 
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(234, 277);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnEscolher);
            this.Controls.Add(this.btnVoltar);
            this.Name = "PanelListBox";
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label LblTitulo
        {
            get { return lblTitulo; }
            set { lblTitulo = value; }
        }
        public System.Windows.Forms.ListBox LbxItens
        {
            get { return lbxItens; }
            set { lbxItens = value; }
        }
        public System.Windows.Forms.Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }
        public System.Windows.Forms.Button BtnEscolher
        {
            get { return btnEscolher; }
            set { btnEscolher = value; }
        }
        /// <summary>
        /// Add and Clear go through this property, so a panel assigned here receives the rows.
        /// </summary>
        public System.Windows.Forms.Panel Panel1
        {
            get { return panel1; }
            set { panel1 = value; }
        }
    }
}
