using System;
using Honeywell.Connection;
using Honeywell.Printer;
using Honeywell.Printer.Configuration.EZ;

namespace HoneywellExample
{
    /// <summary>
    /// Builds a small DPL label, sends it to the printer at the address given on the command
    /// line, then asks the printer for its label configuration (an EZ query) over the same
    /// connection and prints the reply.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: HoneywellExample <printer-ip> [port]");
                return 2;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 9100;

            DocumentDPL label = new DocumentDPL();
            label.WriteTextInternalSmooth("CysaVo", 10, 10, 10);
            label.WriteBarCode("E", "7891234567895", 50, 10);
            label.WriteBox(0, 0, 150, 300, 2, 2);
            byte[] data = label.GetDocumentData();

            ConnectionBase connection = Connection_TCP.CreateClient(args[0], port, false);
            try
            {
                connection.Open();
                connection.Write(data);
                Console.WriteLine("Sent a DPL label of {0} bytes to {1}:{2}.", data.Length, args[0], port);

                LabelConfiguration configuration = new LabelConfiguration(connection);
                configuration.QueryPrinter(2000);
                if (!configuration.Valid)
                {
                    Console.WriteLine("The printer did not answer the label configuration query.");
                    return 1;
                }
                Console.Write(configuration.ToString());
                return 0;
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
