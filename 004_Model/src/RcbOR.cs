/*
 * Holds one receiving order and builds the SQL text that stores it or reads it back by id. Because
 * the insert is INSERT OR REPLACE, writing an order whose ID already exists overwrites that row.
 * Text fields pass through EscapeSql, and the date is written as its OLE Automation day count with
 * a fractional time of day.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// A receiving order (O.R.) with its notes. insertString is the row the collector keeps in its
    /// ORDEM_RECEBIMENTO table; getString reads that row back.
    /// </summary>
    public class RcbOR
    {
        public double id;
        public string numOR;
        public DateTime datahora;
        public int status;
        public string dstatus;
        public string fornecedor;
        public List<Nota> notas = new List<Nota>();

        public string insertString
        {
            get
            {
                return "INSERT OR REPLACE INTO ORDEM_RECEBIMENTO (ID, NUMERO, DATAHORA, STATUS, DSTATUS, FORNECEDOR) VALUES (" +
                       this.id + ", '" + EscapeSql(this.numOR) + "', '" + this.datahora.ToOADate() + "', " + this.status +
                       ", '" + EscapeSql(this.dstatus) + "', '" + EscapeSql(this.fornecedor) + "')";
            }
            // The empty setter drops assignments, so the text is always rebuilt from the current
            // fields.
            set { }
        }

        public string getString
        {
            get
            {
                return "SELECT ID, NUMERO, DATAHORA, STATUS, DSTATUS, FORNECEDOR FROM ORDEM_RECEBIMENTO WHERE ID = " + this.id;
            }
            set { }
        }

        private static string EscapeSql(string value)
        {
            // Doubling each quote keeps it inside the literal: D'Agua becomes D''Agua, and null
            // becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
