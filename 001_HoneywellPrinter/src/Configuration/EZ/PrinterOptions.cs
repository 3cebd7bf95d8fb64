/*
 * Exposes the printer's options record read-only. The constructor sets the query strings inherited
 * from PrinterState and registers eleven keys through AddName, and each property reads the value
 * stored under one of them. Device and model numbers are turned into enums by switch statements in
 * which any unlisted number becomes None. Text fields come back through Parse_string and the
 * certification flag through Parse_boolean. Unlike LabelConfiguration, no configuration header is
 * assigned and the class has no setters.
 */
using System;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    public class PrinterOptions : PrinterState
    {
        #region - Constructors -
        /// <summary>
        /// The connection and protocol strings go to inherited fields. The keys passed to AddName
        /// must match the literals the properties below look up.
        /// </summary>
        public PrinterOptions(ConnectionBase connection)
        {
            m_QueryDescription = "Printer Options";
            m_Query = "{PO?}";
            m_QueryResponseHeader = "{PO!";
            m_Connection = connection;

            AddName("B", "SCR Device");
            AddName("C", "CF Device");
            AddName("D", "Printer Description");
            AddName("F", "Text Fixture String");
            AddName("I", "SPI Device");
            AddName("M", "Manufacturing Date");
            AddName("N", "Serial Number");
            AddName("P", "Part Number");
            AddName("R", "Certification Flag Status");
            AddName("S", "SDIO Device");
            AddName("T", "Printer Type");
        }
        #endregion


        #region - Data Members and Enumeration -
        /// <summary>
        /// The numbers match the integers the printer reports under key "B"; SCRDevice decodes them
        /// with a switch rather than a cast.
        /// </summary>
        public enum SerialBusDeviceValue
        {
            None = 0,
            SCR = 1,
            Direct_Smart_Card = 2,
            USB_DEX = 3
        }

        /// <summary>
        /// Has a single member, so CFDevice can only ever return None.
        /// </summary>
        public enum CompactFlashValue
        {
            None = 0
        }

        /// <summary>
        /// Decoded from key "S" by the switch in SDIODevice.
        /// </summary>
        public enum SDIODeviceValue
        {
            None = 0,
            Bluetooth = 1,
            IrDA = 2,
            Phaser = 3,
            Silex = 4
        }

        /// <summary>
        /// Decoded from key "T" by the switch in PrinterType.
        /// </summary>
        public enum PrinterModelValue
        {
            None = 0,
            MF2T = 1,
            LP3 = 2,
            MF4Te = 3,
            OC2 = 4,
            OC3 = 5,
            OC4 = 6,
            PrintPad = 7,
            MF2Te = 8
        }
        #endregion


        #region - Use Properties -
        #region - SCR Device -
        public bool SCRDevice_IsPresent
        {
            // Device entries are numeric, so presence also requires IsInteger.
            get { return (ContainsData("B")) && (IsInteger("B")); }
        }

        public SerialBusDeviceValue SCRDevice
        {
            get
            {
                int result;
                // The parsed long is narrowed to int before the switch. Any number outside 0 to 3
                // returns None, so None does not tell a reported 0 from an unlisted code.
                result = (int)Parse_long("B");

                switch (result)
                {
                    case 0:
                        return SerialBusDeviceValue.None;
                    case 1:
                        return SerialBusDeviceValue.SCR;
                    case 2:
                        return SerialBusDeviceValue.Direct_Smart_Card;
                    case 3:
                        return SerialBusDeviceValue.USB_DEX;
                    default:
                        return SerialBusDeviceValue.None;
                }
            }
        }
        #endregion

        #region - CF Device -
        public bool CFDevice_IsPresent
        {
            get { return (ContainsData("C")) && (IsInteger("C")); }
        }

        public CompactFlashValue CFDevice
        {
            get
            {
                int result;
                result = (int)Parse_long("C");

                // Both branches return None, so the value read never changes the result.
                switch (result)
                {
                    case 0:
                        return CompactFlashValue.None;
                    default:
                        return CompactFlashValue.None;
                }
            }
        }
        #endregion

        #region - Printer Description -
        public bool PrinterDescription_IsPresent
        {
            // Text entries only require IsString, unlike the numeric device entries.
            get { return (ContainsData("D")) && (IsString("D")); }
        }

        public string PrinterDescription
        {
            get { return Parse_string("D"); }
        }
        #endregion

        #region - Text Fixture String -
        public bool TextFixtureString_IsPresent
        {
            get { return (ContainsData("F")) && (IsString("F")); }
        }

        public string TextFixtureString
        {
            get { return Parse_string("F"); }
        }
        #endregion

        #region - SPI Device -
        public bool SPIDevice_IsPresent
        {
            get { return (ContainsData("I")) && (IsInteger("I")); }
        }

        public long SPIDevice
        {
            // Returned as a raw number; no enum is defined for this device.
            get { return Parse_long("I"); }
        }
        #endregion

        #region - Manufacturing Date -
        public bool ManufacturingDate_IsPresent
        {
            get { return (ContainsData("M")) && (IsString("M")); }
        }

        public string ManufacturingDate
        {
            get { return Parse_string("M"); }
        }
        #endregion

        #region - Serial Number -
        public bool SerialNumber_IsPresent
        {
            get { return (ContainsData("N")) && (IsString("N")); }
        }

        public string SerialNumber
        {
            get { return Parse_string("N"); }
        }
        #endregion

        #region - Part Number -
        public bool PartNumber_IsPresent
        {
            get { return (ContainsData("P")) && (IsString("P")); }
        }

        public string PartNumber
        {
            get { return Parse_string("P"); }
        }
        #endregion

        #region - Certification Flag Status -
        public bool CertificationFlagStatus_IsPresent
        {
            get { return (ContainsData("R")) && (IsString("R")); }
        }

        public bool CertificationFlagStatus
        {
            // This flag uses "1" as true and "0" as false, unlike the "Y"/"N" pairs in
            // LabelConfiguration.
            get { return Parse_boolean("R", "1", "0"); }
        }
        #endregion

        #region - SDIO Device -
        public bool SDIODevice_IsPresent
        {
            get { return (ContainsData("S")) && (IsInteger("S")); }
        }

        public SDIODeviceValue SDIODevice
        {
            get
            {
                int result;
                // As with SCRDevice, numbers outside 0 to 4 fall to None.
                result = (int)Parse_long("S");

                switch (result)
                {
                    case 0:
                        return SDIODeviceValue.None;
                    case 1:
                        return SDIODeviceValue.Bluetooth;
                    case 2:
                        return SDIODeviceValue.IrDA;
                    case 3:
                        return SDIODeviceValue.Phaser;
                    case 4:
                        return SDIODeviceValue.Silex;
                    default:
                        return SDIODeviceValue.None;
                }
            }
        }
        #endregion

        #region - Printer Type -
        public bool PrinterType_IsPresent
        {
            get { return (ContainsData("T")) && (IsInteger("T")); }
        }

        public PrinterModelValue PrinterType
        {
            get
            {
                int result;
                // Numbers 0 to 8 map one-to-one onto PrinterModelValue, and anything else returns
                // None.
                result = (int)Parse_long("T");

                switch (result)
                {
                    case 0:
                        return PrinterModelValue.None;
                    case 1:
                        return PrinterModelValue.MF2T;
                    case 2:
                        return PrinterModelValue.LP3;
                    case 3:
                        return PrinterModelValue.MF4Te;
                    case 4:
                        return PrinterModelValue.OC2;
                    case 5:
                        return PrinterModelValue.OC3;
                    case 6:
                        return PrinterModelValue.OC4;
                    case 7:
                        return PrinterModelValue.PrintPad;
                    case 8:
                        return PrinterModelValue.MF2Te;
                    default:
                        return PrinterModelValue.None;
                }
            }
        }
        #endregion
        #endregion
    }
}
