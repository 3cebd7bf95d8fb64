/*
 * Data object for one collector with five text fields and one PastaColetor. Nothing is computed or
 * validated, and any string field not assigned stays null.
 */
using System;

namespace Model
{
    /// <summary>
    /// A registered collector: its id, nickname, registry key, device name, platform and install
    /// folder; the properties only pass values through.
    /// </summary>
    public class Coletor
    {
        /// <summary>
        /// The id is kept as text, not as a number.
        /// </summary>
        private String id;
        private String apelidoDispositivo;
        private String registro;
        private String nomeDispositivo;
        private String plataformaDispositivo;
        /// <summary>
        /// Typed as PastaColetor rather than a path string.
        /// </summary>
        private PastaColetor pasta;

        public String Id
        {
            get { return id; }
            // Setters accept any value, including null or empty text.
            set { id = value; }
        }

        public String ApelidoDispositivo
        {
            get { return apelidoDispositivo; }
            set { apelidoDispositivo = value; }
        }

        public String Registro
        {
            get { return registro; }
            set { registro = value; }
        }

        public String NomeDispositivo
        {
            get { return nomeDispositivo; }
            set { nomeDispositivo = value; }
        }

        public String PlataformaDispositivo
        {
            get { return plataformaDispositivo; }
            set { plataformaDispositivo = value; }
        }

        public PastaColetor Pasta
        {
            get { return pasta; }
            set { pasta = value; }
        }
    }
}
