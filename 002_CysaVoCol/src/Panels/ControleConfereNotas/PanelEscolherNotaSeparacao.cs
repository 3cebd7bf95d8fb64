/*
 * Lays out a panel for choosing a note to separate. It holds order, number and CNPJ fields, a
 * search button, a result grid, and Voltar and Seleção buttons. The public accessors expose these
 * controls to MediatorEscolherNotaSeparacao, which the constructor attaches as the panel's
 * Mediator, and AtualizaTabela forwards to that mediator.
 */
#region

using System.Windows.Forms;
using CysaVoCol.Panels.ControleConfereNotas.MediatorConfereNotas;
using Point = System.Drawing.Point;

#endregion

namespace CysaVoCol.Panels.ControleConfereNotas
{
  public class PanelEscolherNotaSeparacao : UtilsBaseCF12.Panels.PainelPai
  {
    private TextBox txtCnpj;
    private TextBox txtNumero;
    private Label label2;
    private DataGrid dtGridNotas;
    private Button btnBuscar;
    private Button btnSelecionar;
    private Label label3;
    private Button btnVoltar;
    private TextBox txtPedido;
    private Label label4;
    private Label label1;

    #region Accessors

    /// <summary>
    /// The setters replace only the field; the control already added to Controls stays on the
    /// panel.
    /// </summary>
    public TextBox TxtCnpj
    {
      get { return txtCnpj; }
      set { txtCnpj = value; }
    }

    public TextBox TxtNumero
    {
      get { return txtNumero; }
      set { txtNumero = value; }
    }

    public DataGrid DtGridNotas
    {
      get { return dtGridNotas; }
      set { dtGridNotas = value; }
    }

    public Button BtnBuscar
    {
      get { return btnBuscar; }
      set { btnBuscar = value; }
    }

    public Button BtnSelecionar
    {
      get { return btnSelecionar; }
      set { btnSelecionar = value; }
    }

    public TextBox TxtPedido
    {
      get { return txtPedido; }
      set { txtPedido = value; }
    }

    public Button BtnVoltar
    {
      get { return btnVoltar; }
      set { btnVoltar = value; }
    }

    #endregion

    #region Construtors

    public PanelEscolherNotaSeparacao()
    {
      InitializeComponent();
      // Built after InitializeComponent, so the accessors already return the created controls when
      // the mediator receives the panel.
      Mediator = new MediatorEscolherNotaSeparacao(this);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Tab order runs Pedido, Número, CNPJ, Buscar, the grid, Voltar and then Seleção, following
    /// the fields from top to bottom.
    /// </summary>
    private void InitializeComponent()
    {
      label1 = new Label();
      txtCnpj = new TextBox();
      txtNumero = new TextBox();
      label2 = new Label();
      dtGridNotas = new DataGrid();
      btnBuscar = new Button();
      btnSelecionar = new Button();
      label3 = new Label();
      btnVoltar = new Button();
      txtPedido = new TextBox();
      label4 = new Label();
      SuspendLayout();
      // 
      // label1
      // 
      label1.Location = new Point(1, 61);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(69, 20);
      label1.Text = "CNPJ:";
      // 
      // txtCnpj
      // 
      txtCnpj.Location = new Point(76, 61);
      txtCnpj.Name = "txtCnpj";
      txtCnpj.Size = new System.Drawing.Size(151, 23);
      txtCnpj.TabIndex = 3;
      // 
      // txtNumero
      // 
      txtNumero.Location = new Point(76, 32);
      txtNumero.Name = "txtNumero";
      txtNumero.Size = new System.Drawing.Size(151, 23);
      txtNumero.TabIndex = 2;
      // 
      // label2
      // 
      label2.Location = new Point(1, 35);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(69, 20);
      label2.Text = "Número:";
      // 
      // dtGridNotas
      // 
      dtGridNotas.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
      dtGridNotas.Location = new Point(1, 120);
      dtGridNotas.Name = "dtGridNotas";
      dtGridNotas.Size = new System.Drawing.Size(226, 190);
      dtGridNotas.TabIndex = 5;
      // 
      // btnBuscar
      // 
      btnBuscar.Font = new System.Drawing.Font("Tahoma", 10F,
                                               System.Drawing.FontStyle.Bold);
      btnBuscar.Location = new Point(1, 88);
      btnBuscar.Name = "btnBuscar";
      btnBuscar.Size = new System.Drawing.Size(226, 28);
      btnBuscar.TabIndex = 4;
      btnBuscar.Text = "Buscar";
      // 
      // btnSelecionar
      // 
      btnSelecionar.Font = new System.Drawing.Font("Tahoma", 10F,
                                                   System.Drawing.FontStyle.Bold);
      btnSelecionar.Location = new Point(116, 316);
      btnSelecionar.Name = "btnSelecionar";
      btnSelecionar.Size = new System.Drawing.Size(111, 28);
      btnSelecionar.TabIndex = 7;
      btnSelecionar.Text = "Seleção";
      // 
      // label3
      // 
      label3.Location = new Point(1, 352);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(226, 37);
      // 
      // btnVoltar
      // 
      btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F,
                                               System.Drawing.FontStyle.Bold);
      btnVoltar.Location = new Point(1, 316);
      btnVoltar.Name = "btnVoltar";
      btnVoltar.Size = new System.Drawing.Size(111, 28);
      btnVoltar.TabIndex = 6;
      btnVoltar.Text = "Voltar";
      // 
      // txtPedido
      // 
      txtPedido.Location = new Point(76, 3);
      txtPedido.Name = "txtPedido";
      txtPedido.Size = new System.Drawing.Size(151, 23);
      txtPedido.TabIndex = 1;
      // 
      // label4
      // 
      label4.Location = new Point(1, 6);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(69, 20);
      label4.Text = "Pedido:";
      // 
      // PanelEscolherNotaSeparacao
      // 
      AutoScroll = true;
      Controls.Add(txtPedido);
      Controls.Add(label4);
      Controls.Add(btnVoltar);
      Controls.Add(label3);
      Controls.Add(btnSelecionar);
      Controls.Add(btnBuscar);
      Controls.Add(dtGridNotas);
      Controls.Add(txtNumero);
      Controls.Add(label2);
      Controls.Add(txtCnpj);
      Controls.Add(label1);
      Name = "PanelEscolherNotaSeparacao";
      ResumeLayout(false);
    }

    /// <summary>
    /// Throws InvalidCastException if Mediator has been replaced by an object of another type.
    /// </summary>
    public void AtualizaTabela()
    {
      ((MediatorEscolherNotaSeparacao) Mediator).AtualizaTabela();
    }

    #endregion
  }
}
