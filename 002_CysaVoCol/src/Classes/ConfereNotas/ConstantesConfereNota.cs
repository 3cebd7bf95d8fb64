using System.Collections.Generic;
using CysaVoCol.SvcIs;

namespace CysaVoCol.Classes.ConfereNotas
{
    /// <summary>
    /// State shared by the outgoing-invoice check screens: the invoices found and the one being
    /// checked.
    /// </summary>
    public class ConstantesConfereNota
    {
        /// <summary>
        /// The kind of record these screens check: the tipo_registro of notas_saida rows and the
        /// prefix of the CONSULTA_NOTA message ("1_numero").
        /// </summary>
        public const int TIPO_JANELA = 1;

        public static Nota notaAtual;
        public static List<Nota> notas;
    }
}
