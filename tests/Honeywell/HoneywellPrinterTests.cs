/*
 * Tests for the Honeywell printer library in two groups. The first builds DPL, EZ and ExPCL
 * documents and compares their bytes with expected command text. The second opens a real TCP or
 * Bluetooth-style connection to a local FakePrinter, whose lambda maps each query string it
 * receives to a canned reply, and checks how the query classes parse those replies. Connection
 * tests open the connection, run QueryPrinter on one or more query objects sharing it, then close
 * it. The Bluetooth test sets a process-wide environment variable, which is why the class sits in
 * an xUnit collection that keeps it from running in parallel with others in that collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Honeywell.Connection;
using Honeywell.Printer;
using Honeywell.Printer.Configuration.DPL;
using Honeywell.Printer.Configuration.EZ;
using Honeywell.Printer.Configuration.ExPCL;
using Xunit;

namespace Tests.Honeywell
{
    [Collection("Statics")]
    public class HoneywellPrinterTests
    {
        // The price label as the collector builds it (RL4col.PrintBluetooth.PrintJob): EAN as
        // an EAN128 barcode, then price and description in smooth fonts, one shared parameter set.
        private static DocumentDPL PriceLabel()
        {
            DocumentDPL doc = new DocumentDPL();
            ParametersDPL param = new ParametersDPL();
            doc.EnableAdvanceFormatAttribute = true;
            param.IsUnicode = false;
            param.WideBarWidth = 3;
            param.NarrowBarWidth = 2;
            param.SymbolHeight = 15;
            doc.WriteBarCode("E", "7891234567895", 10, 20, param);
            doc.WriteTextInternalSmooth("12,50", 14, 40, 20, param);
            doc.WriteTextInternalSmooth("ARROZ 5KG", 8, 70, 20, param);
            return doc;
        }

        /// <summary>
        /// Traced against PriceLabel: in the barcode record "1E3201500100020", E is the symbology,
        /// 3 and 2 are WideBarWidth and NarrowBarWidth, 015 is SymbolHeight 15, and 0010 and 0020
        /// are row 10 and column 20. In each text record, A14 and A08 carry the smooth font sizes
        /// 14 and 8, followed by rows 0040 and 0070 and column 0020.
        /// </summary>
        private const string PriceLabelText =
            "\x02L\r\nA1\r\nD11\r\nFA+\r\n" +
            "ySPM\r\nFB-I-U-\r\n1E3201500100020" + "7891234567895\r\n" +
            "ySPM\r\nFB-I-U-\r\n1911A1400400020" + "12,50\r\n" +
            "ySPM\r\nFB-I-U-\r\n1911A0800700020" + "ARROZ 5KG\r\n" +
            "FB-U-I-\r\nE\r\n";

        [Fact]
        public void DplPriceLabelHasTheExactBytes()
        {
            Assert.Equal(PriceLabelText, Encoding.ASCII.GetString(PriceLabel().GetDocumentData()));
        }

        [Fact]
        public void EzDocumentHasTheExactBytes()
        {
            // PrintQuantity is set after the writes but still appears in the header
            // ("QUANTITYNOPT2"), so the header is built when GetDocumentData runs. The W2,H10 in
            // the barcode line come from no argument given here.
            DocumentEZ doc = new DocumentEZ("MF204");
            doc.WriteText("CysaVo", 10, 20);
            doc.WriteBarCode("BC128", "123", 40, 20);
            doc.PrintQuantity = 2;

            Assert.Equal("\x1b" + "EZ{PRINT,QUANTITYNOPT2:\r\n@10,20:MF204|CysaVo|\r\n@40,20:BC128,W2,H10|123|\r\n}\r\n",
                Encoding.ASCII.GetString(doc.GetDocumentData()));
        }

        [Fact]
        public void DplStatusAndSettingsQueriesAreAnsweredAndParsed()
        {
            Queue<string> statusReplies = new Queue<string>(new[] { "NNNNNNNN\r", "NYNNNNNN\r", "?\r" });
            using (FakePrinter printer = new FakePrinter(q =>
                q == "\u0001A" ? statusReplies.Dequeue() :
                q == "\x02KcQQQ\r\n" ? "BD:25;DK:15;pS:4.0D;SS:2.5S\r" : null))
            {
                // The same open connection is reused for both the status and the settings queries.
                ConnectionBase conn = Connection_TCP.CreateClient("127.0.0.1", printer.Port, false);
                conn.Open();
                PrinterStatus_DPL status = new PrinterStatus_DPL(conn);

                status.QueryPrinter(2000);
                Assert.True(status.Valid);
                Assert.Equal(PrinterStatus_DPL.PrinterStatus.Ready, status.CurrentStatus);

                status.QueryPrinter(2000);
                Assert.Equal(PrinterStatus_DPL.PrinterStatus.PaperOut, status.CurrentStatus);

                // A reply that is not eight Y/N flags leaves the status unknown.
                status.QueryPrinter(2000);
                Assert.False(status.Valid);
                Assert.Equal(PrinterStatus_DPL.PrinterStatus.Unknown, status.CurrentStatus);

                PrintSettings_DPL settings = new PrintSettings_DPL(conn);
                settings.QueryPrinter(2000);
                // The reply "BD:25;DK:15;pS:4.0D;SS:2.5S" yields 25, 15, 4.0 and 2.5, so the
                // trailing unit letters after the speeds are not part of the parsed numbers.
                Assert.Equal(25, settings.BackupDelay);
                Assert.Equal(15, settings.DarknessLevel);
                Assert.Equal(4.0, settings.PrintSpeed);
                Assert.Equal(2.5, settings.FeedSpeed);
                conn.Close();
            }

            // A timeout of -1 waits as long as the printer takes to answer (here 300 ms).
            foreach (bool isAsync in new[] { false, true })
                using (FakePrinter slow = new FakePrinter(q => { Thread.Sleep(300); return q == "\u0001A" ? "NNNNNNNN\r" : null; }))
                {
                    // Runs once with a synchronous and once with an asynchronous client, since -1
                    // must wait in both modes. The raw ReadLine afterwards checks the same
                    // unbounded wait without the query class.
                    ConnectionBase conn = Connection_TCP.CreateClient("127.0.0.1", slow.Port, isAsync);
                    conn.Open();
                    PrinterStatus_DPL status = new PrinterStatus_DPL(conn);
                    status.QueryPrinter(-1);
                    Assert.Equal(PrinterStatus_DPL.PrinterStatus.Ready, status.CurrentStatus);
                    conn.Write("\u0001A");
                    Assert.Equal("NNNNNNNN\r", conn.ReadLine("\r", -1));
                    conn.Close();
                }
        }

        [Fact]
        public void EzLabelConfigurationQueryIsAnsweredAndParsed()
        {
            // The fake answers the "{CL?}" label query and the "{ST?}" status query. Any other
            // query gets null.
            using (FakePrinter printer = new FakePrinter(q =>
                q == "\x1b{CL?}" ? "{CL!B:10;T:G;X:7}{N}" : q == "\x1b{ST?}" ? "{ST!E:N;J:Y;S:I}{N}" : null))
            {
                ConnectionBase conn = Connection_TCP.CreateClient("127.0.0.1", printer.Port, false);
                conn.Open();
                LabelConfiguration label = new LabelConfiguration(conn);
                label.QueryPrinter(2000);
                GeneralStatus status = new GeneralStatus(conn);
                status.QueryPrinter(2000);
                conn.Close();

                // A status reply with a paper jam (J:Y) reads as a jam.
                Assert.True(status.PaperJam_IsPresent);
                Assert.True(status.PaperJam);

                Assert.True(label.Valid);
                // From "{CL!B:10;T:G;X:7}": B:10 gives BackUpDistance 10, T:G gives InterLabelGap,
                // and the unrecognised key X is kept and shown in ToString rather than dropped.
                Assert.Equal(10, label.BackUpDistance);
                Assert.Equal(LabelConfiguration.QMarkValue.InterLabelGap, label.PaperStockType);
                Assert.Contains("*** Unknown Parameter(X): 7", label.ToString());

                // Out of range: refused and the queried value kept.
                Assert.Equal(SD.Error, label.SetBackUpDistance(65536));
                Assert.Equal(10, label.BackUpDistance);
            }
        }

        /// <summary>A file whose type code the library does not list (here "Q") is left out, not a crash.</summary>
        [Fact]
        public void DplMemoryModuleFilesAreListedByType()
        {
            // The three query classes below send the same directory query, since the fake answers
            // only that string. Each picks its own type codes out of the one reply: F for fonts, X
            // for language files, Z for stored formats. The Q entry matches none of them.
            const string reply = "D:\rARIAL, 5000 BYTES, F\rPORTUG, 900 BYTES, X\rTEMP, 10 BYTES, Q\rPRECO, 300 BYTES, Z\rAvailable Bytes: 524288\r";
            using (FakePrinter printer = new FakePrinter(q => q == "\x02Wet*\r\n\x02Wf\r\n" ? reply : null))
            {
                ConnectionBase conn = Connection_TCP.CreateClient("127.0.0.1", printer.Port, false);
                conn.Open();
                Fonts_DPL fonts = new Fonts_DPL(conn);
                fonts.QueryPrinter(500);
                LanguageFiles_DPL languages = new LanguageFiles_DPL(conn);
                languages.QueryPrinter(500);
                StoredFormat_DPL formats = new StoredFormat_DPL(conn);
                formats.QueryPrinter(500);
                conn.Close();

                Assert.Equal(new[] { "ARIAL" }, fonts.GetFonts("D").Select(f => f.FileName));
                Assert.Equal(new[] { "PORTUG" }, languages.GetLanguageFiles("D").Select(f => f.FileName));
                Assert.Equal(new[] { "PRECO" }, formats.GetStoredFormats("D").Select(f => f.FileName));
            }
        }

        /// <summary>The printers write their decimals with a point, whatever culture the program runs in (pt-BR).</summary>
        [Fact]
        public void EzAndExPclDecimalRepliesAreReadWithTheirPoint()
        {
            // The fake answers the EZ printhead query and the ExPCL battery query with replies
            // whose decimals use a point: T:35.5 and V:7.45.
            using (FakePrinter printer = new FakePrinter(q =>
                q == "\x1b{PH?}" ? "{PH!DD:203;PT:1234;T:35.5}{N}" : q == "\x16\x00" ? "B:100,V:7.45,P" : null))
            {
                ConnectionBase conn = Connection_TCP.CreateClient("127.0.0.1", printer.Port, false);
                conn.Open();
                PrintheadStatus printhead = new PrintheadStatus(conn);
                printhead.QueryPrinter(2000);
                BatteryCondition_ExPCL battery = new BatteryCondition_ExPCL(conn);
                battery.QueryPrinter(2000);
                conn.Close();

                Assert.True(printhead.PrintheadTemperature_IsPresent);
                Assert.Equal(35.5, printhead.PrintheadTemperature);
                Assert.True(battery.VoltageBatterySingle_IsPresent);
                Assert.Equal(7.45, battery.VoltageBatterySingle);
            }
        }

        [Fact]
        public void BluetoothConnectionChecksStatusAndDeliversTheLabel()
        {
            byte[] label = PriceLabel().GetDocumentData();
            using (FakePrinter printer = new FakePrinter(q => q == "\u0001A" ? "NNNNNNNN\r" : null))
            {
                // The test relies on the Bluetooth client reaching the fake printer at this TCP
                // endpoint; the final assertion on printer.Received shows it did. The finally
                // block clears the variable so later tests run without it.
                Environment.SetEnvironmentVariable("BT_SPP_ENDPOINT", "127.0.0.1:" + printer.Port);
                try
                {
                    // As RL4col.PrintBluetooth.Run does: synchronous client, status, data, close.
                    ConnectionBase conn = Connection_Bluetooth32Feet.CreateClient("00:11:22:33:44:55", "", false);
                    conn.Open();
                    PrinterStatus_DPL status = new PrinterStatus_DPL(conn);
                    status.QueryPrinter(2000);
                    Assert.Equal(PrinterStatus_DPL.PrinterStatus.Ready, status.CurrentStatus);
                    conn.Write(label, 0, label.Length);
                    conn.Close();
                }
                finally
                {
                    Environment.SetEnvironmentVariable("BT_SPP_ENDPOINT", null);
                }
                // The fake must have received exactly the status query followed by the label
                // bytes, with nothing added or dropped around them.
                Assert.Equal("\u0001A" + PriceLabelText, printer.Received);
            }
        }

        [Fact]
        public void MultiplierOutOfRangeIsRefusedAndOldValueKept()
        {
            ParametersDPL dpl = new ParametersDPL();
            // 61 is accepted and 62 is not. After the throw, the property still holds 61, so a
            // refused assignment leaves the old value in place.
            dpl.HorizontalMultiplier = 61;
            Assert.Throws<ArgumentException>(() => dpl.HorizontalMultiplier = 62);
            Assert.Equal(61, dpl.HorizontalMultiplier);

            ParametersExPCL_LP lp = new ParametersExPCL_LP();
            Assert.Throws<ArgumentException>(() => lp.VerticalMultiplier = 3);
            // 1 is the unchanged default after 3 is refused.
            Assert.Equal(1, lp.VerticalMultiplier);
        }

        [Fact]
        public void ExPclDoubleWidthAndHeightAreSwitchedOnAndOff()
        {
            foreach (int[] caso in new[] { new[] { 2, 1 }, new[] { 1, 2 }, new[] { 2, 2 } })
            {
                DocumentExPCL_LP doc = new DocumentExPCL_LP(1);
                ParametersExPCL_LP param = new ParametersExPCL_LP();
                param.FontIndex = 1;
                param.HorizontalMultiplier = caso[0];
                param.VerticalMultiplier = caso[1];
                doc.WriteText("A", param);

                // A multiplier of 2 selects the on byte (0x0E for width, 0x1C for height),
                // anything else the off byte. For the pair {2, 1} the text is preceded by
                // "\x0E\x1D". After the text, "\x0F\x1D" always switches both off again.
                string inicio = (caso[0] == 2 ? "\x0E" : "\x0F") + (caso[1] == 2 ? "\x1C" : "\x1D");
                Assert.EndsWith("\x1bK1\r" + inicio + "\x1bM000\rA\x0F\x1D\r\n", Encoding.ASCII.GetString(doc.GetDocumentData()));
            }
        }

        /// <summary>
        /// A setting made in the body sends its value as the same raw byte as the header; the
        /// line-draw character set is selected with the same '2' as the text's line-draw switch.
        /// </summary>
        [Fact]
        public void ExPclSettingsAreSentWithTheirCommandBytes()
        {
            DocumentExPCL_LP doc = new DocumentExPCL_LP(1);
            doc.CharacterRemap = DocumentExPCL_LP.CharacterSetExPCL.PCLineDraw;
            doc.LineSpacing = 3;
            doc.VerticalTabHeight = 150;
            doc.HorizontalTabWidth = 60;
            doc.SensorSensitivity = 200;
            doc.PaperPresenter = 10;
            doc.WriteText("A");

            // Code page 28591 maps every byte 0 to 255 to the character of the same value, so
            // bytes above 127 such as 0x96 and 0xC8 survive the decoding; ASCII would turn them
            // into '?'.
            string text = Encoding.GetEncoding(28591).GetString(doc.GetDocumentData());
            // Each setting appears as its value in one raw byte: LineSpacing 3 as 0x03,
            // VerticalTabHeight 150 as 0x96, HorizontalTabWidth 60 as 0x3C, SensorSensitivity 200
            // as 0xC8, PaperPresenter 10 as 0x0A.
            Assert.Contains("\x1b" + "a\x03\x1bTV\x96\x1bTH\x3C\x1bQQ\xC8\x1bQD+\x0A\x1bK1\r", text);
            Assert.Contains("\x1b" + "a\x03\x1b" + "F2", text);
        }

        /// <summary>The barcode's length and height reach the printer as single bytes, also above 127.</summary>
        [Fact]
        public void ExPclBarcodeSendsItsLengthAndHeightAsBytes()
        {
            DocumentExPCL_LP doc = new DocumentExPCL_LP(1);
            doc.WriteBarCode(ParametersExPCL_LP.BarcodeExPCL_LP.Code128, "7891234567895", true, 200);
            string data = new string('1', 130);
            doc.WriteBarCodeGS1DataBar(ParametersExPCL_LP.GS1DataBar.UCCEAN128CCC, data, true, 2, 0, 0, 1);

            string text = Encoding.GetEncoding(28591).GetString(doc.GetDocumentData());
            // 0x0D is 13, the length of "7891234567895", and 0xC8 is the height 200.
            Assert.Contains("\x1bZ2\x0D\xC8" + "7891234567895\r\n", text);
            // 0x82 is 130, the length of data. The following bytes 02 00 00 01 carry the arguments
            // 2, 0, 0 and 1.
            Assert.Contains("\x1bZ6\x0C\x82\x02\x00\x00\x01\x16" + data + "\r\n", text);
        }

        [Fact]
        public void DplLabelAfterClearNamesOnlyItsOwnImage()
        {
            DocumentDPL doc = new DocumentDPL();
            doc.WriteImage(new byte[] { 1, 2, 3 }, DocumentDPL.ImageType.BMP_8Bit, 10, 10, new ParametersDPL());
            doc.Clear();
            doc.WriteImage(new byte[] { 4, 5, 6 }, DocumentDPL.ImageType.BMP_8Bit, 10, 10, new ParametersDPL());

            string text = Encoding.ASCII.GetString(doc.GetDocumentData());
            // Splitting on the download path and skipping the first piece leaves one piece per
            // image download. Exactly one must remain, so the image written before Clear is gone
            // from the output.
            Assert.Single(text.Split(new[] { "~EF:/rdsk/D/" }, StringSplitOptions.None).Skip(1));
        }

        /// <summary>
        /// Images written one after another each keep their own download name; a monochrome BMP file
        /// (indexed pixels) goes in as a bitmap, as RL4col.PrintBluetooth.PintLabel writes it.
        /// </summary>
        [Fact]
        public void DplImagesInARowKeepTheirOwnNames()
        {
            string bmp = Path.Combine(TestDirs.New(), "logo.bmp");
            // The using block disposes the bitmap once it is saved, before the document reads the
            // file back by path.
            using (Bitmap mono = new Bitmap(8, 8, PixelFormat.Format1bppIndexed))
                mono.Save(bmp, ImageFormat.Bmp);

            DocumentDPL doc = new DocumentDPL();
            doc.WriteImage(bmp, DocumentDPL.ImageType.Other, 10, 10, new ParametersDPL());
            doc.WriteImage(new byte[] { 1, 2, 3 }, DocumentDPL.ImageType.BMP_8Bit, 30, 10, new ParametersDPL());
            doc.WriteImage(new byte[] { 4, 5, 6 }, DocumentDPL.ImageType.BMP_8Bit, 50, 10, new ParametersDPL());

            string text = Encoding.ASCII.GetString(doc.GetDocumentData());
            // Each name is the text between the download path and the next ';'. Three distinct
            // names mean no image reused another's name.
            IEnumerable<string> names = text.Split(new[] { "~EF:/rdsk/D/" }, StringSplitOptions.None).Skip(1).Select(n => n.Substring(0, n.IndexOf(';')));
            Assert.Equal(3, names.Distinct().Count());
        }

        [Fact]
        public void DplIncrementLineFollowsTheTextOnlyWhenAnIncrementIsSet()
        {
            DocumentDPL doc = new DocumentDPL();
            ParametersDPL param = new ParametersDPL();
            param.Font = "000";
            doc.WriteText("0001", 10, 10, "2", param);
            param.IncrementDecrementType = ParametersDPL.IncrementDecrementTypeValue.NumericIncrement;
            param.IncrementDecrementValue = 1;
            doc.WriteText("0001", 30, 10, "2", param);

            string text = Encoding.ASCII.GetString(doc.GetDocumentData());
            // The two text records differ only in row 0010 versus 0030. Only the second, written
            // once NumericIncrement with value 1 is set, is followed by the "+001" line; the first
            // has no increment line.
            Assert.Contains("ySPM\r\n1211000001000100001\r\nySPM\r\n1211000003000100001\r\n+001\r\nE\r\n", text);
        }
    }
}
