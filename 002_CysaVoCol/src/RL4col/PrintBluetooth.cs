/*
 * Builds DPL label data with the Honeywell printer library and sends it to a Bluetooth printer.
 * PrintJob lays out a label from an EAN, a description and a price at the positions held in cfg,
 * and returns the document bytes. PrintIt stores those bytes with the MAC address and password,
 * then Run does the sending: it validates the address, opens a connection, polls the printer
 * status, writes the data in blocks, polls again and closes. docDPL and paramDPL are shared by
 * PrintJob and GetCode, and errors are logged through Statics.Log.
 */
using System;
using Honeywell.Printer;
using Honeywell.Printer.Configuration.DPL;
using Honeywell.Connection;
using System.Threading;
using System.Text.RegularExpressions;
using System.Reflection;
using System.IO;
using UtilsBaseCF12;


namespace RL4col {
  public class PrintBluetooth {
    DocumentDPL docDPL = new DocumentDPL();
    ParametersDPL paramDPL = new ParametersDPL();
    ConnectionBase conn = null;
    /// <summary>
    /// Bytes that Run sends; set by PrintIt.
    /// </summary>
    private byte[] data;

    private String mac = "";
    private String pass = "";

    /// <summary>
    /// Layout settings read by PrintJob. _cb == 1 selects a barcode for the EAN, and _ct picks the
    /// GetCode case.
    /// </summary>
    public Config cfg = new Config();


    private void Run() {
      // Accepts six hex pairs separated by ':' or '-', such as "00:1A:2B:3C:4D:5E", or twelve hex
      // digits with no separator. Anything else throws, and PrintIt catches it.
      if(!Regex.IsMatch(mac, "^([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})$") && !Regex.IsMatch(mac, "^([0-9A-Fa-f]{12})$"))
        throw new Exception("Invalid Bluetooth Address format entered.");

      // create a client side connection
      conn = Connection_Bluetooth32Feet.CreateClient(mac, pass, false);

      // open a connection
      try {
        // A failure to open is only logged here; execution still goes on to the status polling and
        // writes.
        if(!conn.IsOpen)
          conn.Open();
      }
      catch(Exception e) {
        Statics.Log.EscreveLog("in Run\n" + e.StackTrace);
      }
      //check printer status
      int cont = 0;
      // Queries the status up to 5 times, 50 ms apart, stopping early once the printer reports
      // Ready. Sending proceeds either way.
      while(cont < 5) {
        if(GetStatus() == true) {
          break;
        }
        Thread.Sleep(50);
        cont++;
      }

      // Sends the data in blocks of at most 1024 bytes, pausing 100 ms after each. For example,
      // 2500 bytes go out as 1024, 1024 and 452, since block shrinks to remaining on the last
      // pass. Empty data skips the loop.
      uint current = 0;
      uint block = 1024;
      uint total = (uint)data.Length;
      uint remaining = total;
      while(current < total) {
        if(remaining < block)
          block = remaining;
        conn.Write(data, (int)current, (int)block);
        current += block;
        remaining -= block;
        Thread.Sleep(100);
      }

      //check if printer is done with job
      cont = 0;
      // The same bounded status polling after sending, before the connection is closed.
      while(cont < 5) {
        if(GetStatus() == true) {
          break;
        }
        Thread.Sleep(50);
        cont++;
      }
      conn.Close();
    }

    /// <summary>
    /// Any exception from Run is logged with its stack trace and rethrown as a new Exception. Its
    /// message carries the inner exception's message when there is one, otherwise the exception's
    /// own message.
    /// </summary>
    public void PrintIt(byte[] printData, String mac, String pass) {
      try {
        data = printData;
        this.mac = mac;
        this.pass = pass;
        Run();
      }
      catch(Exception e) {
        Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
        if(e.InnerException != null) {
          throw new Exception("in PrintIt\n" + e.InnerException.Message + "\r\n");
        }
        throw new Exception("in Printit\n" + e.Message + "\r\n");
      }
    }

    /// <summary>
    /// A new document and new parameters are created on each call, so earlier labels do not build
    /// up. Every write passes the y coordinate before the x coordinate.
    /// </summary>
    public byte[] PrintJob(String ean, String descricao, String preco) {
      docDPL = new DocumentDPL();
      paramDPL = new ParametersDPL();
      docDPL.EnableAdvanceFormatAttribute = true;

      if(cfg._cb == 1) {
        GetCode(ean, cfg._ct, cfg._cx, cfg._cy, cfg._cs, 15);
      }
      else
        docDPL.WriteTextScalable(ean, "00", cfg._cy, cfg._cx);

      // The price's decimal point becomes a comma, so "12.50" prints as "12,50".
      preco = preco.Replace('.',',');
      docDPL.WriteTextInternalSmooth(preco, cfg._ps, cfg._py, cfg._px, paramDPL);

      docDPL.WriteTextInternalSmooth(descricao, cfg._ds, cfg._dy, cfg._dx, paramDPL);


      // This local hides the data field, so the field is not changed; the bytes must be passed to
      // PrintIt to be sent.
      byte[] data = docDPL.GetDocumentData();
      return data;
    }

    /// <summary>
    /// The dir argument is replaced by the path of LblCfg.cfg next to the executing assembly. That
    /// path ends in .cfg, so the image extension check does not match it and the non-image branch
    /// runs.
    /// </summary>
    private byte[] PintLabel(string dir) {
      dir =
	 Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) +
	 "\\LblCfg.cfg";
      try {
        bool check = false;
        var imgtypes = new string[] {".jpg", ".png", ".gif", ".jpeg", ".bmp", ".tif", ".tiff",".pcx"};
        foreach(string s in imgtypes) {
          if(dir.ToLower().EndsWith(s)) {
            check = true;
            break;
          }
        }

        if(!check) {
          // Reads the file's bytes into the data field starting at index 0, and returns null
          // instead of the bytes. Any exception in the method is logged and also gives null.
          using(FileStream fs = File.OpenRead(dir)) {
            fs.Read(data, 0, (int)fs.Length);
            fs.Close();
            return null;
          }
        }
        // .pcx files go as PCX and every other image type is loaded as a bitmap (Other).
        DocumentDPL.ImageType imgtype = DocumentDPL.ImageType.Other;
        if(dir.ToLower().EndsWith(".pcx")) {
          imgtype = DocumentDPL.ImageType.PCX_8Bit;
        }
        else {
          imgtype = DocumentDPL.ImageType.Other;
        }

        docDPL.WriteImage(dir, imgtype, 0, 0, paramDPL);
        data = docDPL.GetDocumentData();

        return data;
      }
      catch(Exception e) {
        Statics.Log.EscreveLog("in PrintLabel\n" + e.Message + "\n" + e.StackTrace);
        return null;
      }
    }

    /// <summary>
    /// Returns true only when the query returns valid data and the printer reports Ready. Any other
    /// state, or an exception, gives false; exceptions are also logged.
    /// </summary>
    private bool GetStatus() {
      // create a printer status object
      try {

        PrinterStatus_DPL status = new PrinterStatus_DPL(conn);

        // request data from printer
        status.QueryPrinter(500);

        // check for valid data
        if(status.Valid != true) {
          return false;
        }

        // check print head latch
        PrinterStatus_DPL.PrinterStatus code = status.CurrentStatus;
        if(code != PrinterStatus_DPL.PrinterStatus.Ready) {
          return false;
        }
        return true;
      }
      catch(Exception e) {
        Statics.Log.EscreveLog("in GetStatus\n" + e.Message + "\n" + e.StackTrace);
        return false;
      }
    }

    /// <summary>
    /// Sets the bar widths and height on the shared paramDPL, then writes one symbol chosen by t (0
    /// to 14). Any other t writes nothing. Because paramDPL is shared, these settings stay in
    /// effect for the text that PrintJob writes afterward.
    /// </summary>
    private void GetCode(String code, int t, int posX, int posY, int size, int height) {


      // Wide width 3, narrow width size and height height apply to cases 0 to 4, 11, and partly
      // 10, 12 and 13. Cases 5 to 9 reset all of them.
      paramDPL.IsUnicode = false;
      paramDPL.WideBarWidth = 3;
      paramDPL.NarrowBarWidth = size;
      paramDPL.SymbolHeight = height;
      switch(t) {
      case 0:
        docDPL.WriteBarCode("A", code, posY, posX, paramDPL);
        break;//Code128 A Subset Mode
      case 1:
        docDPL.WriteBarCode("B", code, posY, posX, paramDPL);
        break;//Code128 B Subset Mode
      case 2:
        docDPL.WriteBarCode("E", code, posY, posX, paramDPL);
        break;//EAN128
      case 3:
        docDPL.WriteBarCode("F", code, posY, posX, paramDPL);
        break;//EAN128 with UPC A System Character and Modulo 10
      case 4:
        docDPL.WriteBarCode("Q", code, posY, posX, paramDPL);
        break; //QR Code
      case 5:
        paramDPL.IsUnicode = false;
        paramDPL.WideBarWidth = 0;
        paramDPL.NarrowBarWidth = 0;
        paramDPL.SymbolHeight = 0;

        // The MaxiCode message is built from fixed values; this case does not use the code
        // argument.
        UPSMessage message
	 = new UPSMessage(
	 "920243507",// message tracking number
	 840,        // numeric country code; USA
	 1,			   // class of service
	 "1Z00004951",
	 "UPSN",     //service code of 'UPSN' indicates a car key
	 "9BCJ43",   // pick up date
	 365,        // shipment ID number
	 "625TH9",   // package sequence number
	 1,          // package count
	 1,          // package number
	 10,			    // weight of 10 lbs
	 true,       // this is a US Origin PostalCode
	 "123 SAMPLE ST",
	 "SAMPLETON",
	 "CA");
        docDPL.WriteBarCodeUPSMaxiCode(2, message, posY, posX, paramDPL);
        break;//MAXICODE
      case 6:
        paramDPL.IsUnicode = false;
        paramDPL.WideBarWidth = 0;
        paramDPL.NarrowBarWidth = 0;
        paramDPL.SymbolHeight = 0;
        docDPL.WriteBarCodePDF417(code, false, 1, 0, 0, 0, posY, posX, paramDPL);
        break; //PDF417
      case 7:
        paramDPL.IsUnicode = false;
        paramDPL.WideBarWidth = 4;
        paramDPL.NarrowBarWidth = 4;
        paramDPL.SymbolHeight = 0;
        docDPL.WriteBarCodeDataMatrix(code, 140, 0, 0, 0, posY, posX, paramDPL);
        break; //DATA MATRIX
      case 8:
        paramDPL.IsUnicode = false;
        paramDPL.WideBarWidth = 4;
        paramDPL.NarrowBarWidth = 4;
        paramDPL.SymbolHeight = 0;
        docDPL.WriteBarCodeQRCode(code, false, 2, "H", "4", "M", "A", posY, posX, paramDPL);
        break; //QR CODE
      case 9:
        paramDPL.IsUnicode = false;
        paramDPL.WideBarWidth = 12;
        paramDPL.NarrowBarWidth = 12;
        paramDPL.SymbolHeight = 0;
        docDPL.WriteBarCodeAztec(code, 0, false, 0, posY, posX, paramDPL);
        break; //Aztec Code
      case 10:
        paramDPL.WideBarWidth = 2;
        paramDPL.NarrowBarWidth = 2;
        paramDPL.SymbolHeight = 0;
        docDPL.WriteBarCodeGS1DataBar(code, "", "E", 1, 0, 0, 2, posY, posX, paramDPL);
        break; //GS1 DataBar(Databar/ RSS)
      case 11:
        docDPL.WriteBarCodeAusPost4State(code, true, 59, 32211324, posY, posX, paramDPL);
        break; //Australian Post 4-State
      case 12:
        paramDPL.WideBarWidth = 0;
        paramDPL.NarrowBarWidth = 0;
        docDPL.WriteBarCodeCODABLOCK(code, 25, "E", false, 4, 2, posY, posX, paramDPL);
        break; //CODABLOCK
      case 13:
        paramDPL.WideBarWidth = 0;
        paramDPL.NarrowBarWidth = 0;
        docDPL.WriteBarCodeTLC39(code, 0, 123456, posY, posX, paramDPL);
        break; //TCIF Linear Code 3 of 9(TLC39)
      case 14:
        paramDPL.WideBarWidth = 0;
        paramDPL.NarrowBarWidth = 0;
        docDPL.WriteBarCodeMicroPDF417(code, 4, 4, false, false, posY, posX, paramDPL);
        break; //MICROPDF417
      }
    }
  }
}
