/*
 * Maps the EZ general configuration response onto typed properties and writes changes back under
 * the same keys. The constructor sets the query text, the configuration and response headers, and
 * a display name for each short key. The inherited state then holds the value for each key. Most
 * settings come as a group: an _IsPresent check that the key holds data of the expected kind, a
 * getter that turns the stored text into a bool, a number or an enum, and a Set method that turns
 * a value back into text. Set methods return -1 without writing anything when the value falls
 * outside what they accept.
 */
namespace Honeywell.Printer.Configuration.EZ
{
   
    public class GeneralConfiguration : PrinterState
    {
      public bool WhiteSpaceAdvance_IsPresent
      {
         get
         {
           // Requires both that key A holds data and that the data is a string. The getter below
           // does no such check itself, so callers test this first when the key may be absent.
           return (this.ContainsData("A") && this.IsString("A")) ? true : false;
         }
      }

      public bool WhiteSpaceAdvance
      {
        get
        {
           // Y and N are the two text values for this flag. The setter passes the same pair in the
           // same order.
           return this.Parse_boolean("A", "Y", "N");
        }
      }

      /// <summary>
      /// Returns whatever Set_boolean returns. Unlike the enum and range setters, this method has
      /// no -1 path of its own.
      /// </summary>
      public int SetWhiteSpaceAdvance(bool value)
      {
            return this.Set_boolean("A", value, "Y", "N");
      }

      public bool BaudRate_IsPresent
      {
         get
         {
          return (this.ContainsData("B") && this.IsString("B")) ? true : false;
         }
      }
   
    /// <summary>
    /// Unset and Unknown sit at 998 and 999, below or far from every real rate. Each other member
    /// carries the rate itself as its number, e.g. Baud_9600 is 9600.
    /// </summary>
    public enum BaudRateValueEZ
      {
         Unset = 998,
         Unknown = 999,
         Baud_1200 = 1200,
         Baud_2400 = 2400,
         Baud_4800 = 4800,
	      Baud_9600 = 9600,
         Baud_19200 = 19200,
         Baud_38400 = 38400,
         Baud_57600 = 57600,
         Baud_115200 = 115200,
		   Baud_230400 = 230400,
		   Baud_460800 = 460800,
		   Baud_921600 = 921600,
      };
      
       public BaudRateValueEZ BaudRate
      {
        get
        {
          // Starts as Unset and stays Unset both when key B is absent and when its text matches
          // none of the codes below.
          BaudRateValueEZ _retValue = BaudRateValueEZ.Unset;
         
          if (ContainsData("B"))
          {
            // Key B holds three-digit codes, e.g. "096" for 9600 and "115" for 115200. QueryResult
            // is called afresh for each comparison, and matching is exact, so "96" reads as Unset.
            if (this.QueryResult("B") == "012")
              _retValue = BaudRateValueEZ.Baud_1200;
            else if (this.QueryResult("B") == "024")
              _retValue = BaudRateValueEZ.Baud_2400;
            else if (this.QueryResult("B") == "048")
              _retValue = BaudRateValueEZ.Baud_4800;
            else if (this.QueryResult("B") == "096")
              _retValue = BaudRateValueEZ.Baud_9600;
            else if (this.QueryResult("B") == "192")
              _retValue = BaudRateValueEZ.Baud_19200;
            else if (this.QueryResult("B") == "384")
              _retValue = BaudRateValueEZ.Baud_38400;
            else if (this.QueryResult("B") == "576")
              _retValue = BaudRateValueEZ.Baud_57600;
            else if (this.QueryResult("B") == "115")
              _retValue = BaudRateValueEZ.Baud_115200;
				else if (this.QueryResult("B") == "230")
				  _retValue = BaudRateValueEZ.Baud_230400;
				else if (this.QueryResult("B") == "460")
				  _retValue = BaudRateValueEZ.Baud_460800;
				else if (this.QueryResult("B") == "921")
              _retValue = BaudRateValueEZ.Baud_921600;
            else
               _retValue = BaudRateValueEZ.Unset;
          }
          
          return _retValue;
        }
      }

       /// <summary>
       /// Writes a two-digit index, from "00" for 1200 up to "07" for 115200, not the three-digit
       /// form the getter reads. Rates from 230400 up, Unset and Unknown match no branch, so the
       /// method returns -1 and writes nothing.
       /// </summary>
       public int SetBaudRate(BaudRateValueEZ value)
       {
         int _retValue = -1;
         
         if (value == BaudRateValueEZ.Baud_1200)
            _retValue = this.Set_string("B", "00");
         else if (value == BaudRateValueEZ.Baud_2400)
            _retValue = this.Set_string("B", "01");
         else if (value == BaudRateValueEZ.Baud_4800)
            _retValue = this.Set_string("B", "02");
         else if (value == BaudRateValueEZ.Baud_9600)
            _retValue = this.Set_string("B", "03");
         else if (value == BaudRateValueEZ.Baud_19200)
            _retValue = this.Set_string("B", "04");
         else if (value == BaudRateValueEZ.Baud_38400)
            _retValue = this.Set_string("B", "05");
         else if (value == BaudRateValueEZ.Baud_57600)
            _retValue = this.Set_string("B", "06");
         else if (value == BaudRateValueEZ.Baud_115200)
            _retValue = this.Set_string("B", "07");

         return _retValue;
       }

      public bool DarknessAdjustment_IsPresent
      {
         get
         { 
            // Without parentheses this still groups as (ContainsData && IsInteger) ? true : false,
            // because && binds tighter than ?:.
            return this.ContainsData("D") && this.IsInteger("D") ? true : false;
         }
      }

      /// <summary>
      /// Member numbers are the percent offsets themselves, from -25 to +35 in steps of 5. Unset
      /// and Unknown sit far outside that range.
      /// </summary>
      public enum DarknessAdjustmentValues
      {
         Unset = 998,
         Unknown = 999,
         Negative_Twenty_Five = -25,
         Negative_Twenty = -20,
         Negative_Fifteen = -15,
         Negative_Ten = -10,
         Negative_Five = -5,
         Default = 0,
         Five = 5,
         Ten = 10,
         Fifteen = 15,
         Twenty = 20,
         Twenty_Five = 25,
         Thirty = 30,
         Thirty_Five = 35
      }

      public DarknessAdjustmentValues DarknessAdjustment
      {
        get
        {

            DarknessAdjustmentValues _retValue;

            // The two failure results differ. An absent key gives Unset, while text that matches
            // none of the forms below gives Unknown.
            if (!this.ContainsData("D"))
            {
				_retValue = DarknessAdjustmentValues.Unset;
            }
				else if (this.QueryResult("D").Equals("-25%"))
            {
				_retValue = DarknessAdjustmentValues.Negative_Twenty_Five;
            }
				else if (this.QueryResult("D").Equals("-20%"))
            {
				_retValue = DarknessAdjustmentValues.Negative_Twenty;
            }
				else if (this.QueryResult("D").Equals("-15%"))
            {
				_retValue = DarknessAdjustmentValues.Negative_Fifteen;
            }
				else if (this.QueryResult("D").Equals("-10%"))
            {
				_retValue = DarknessAdjustmentValues.Negative_Ten;
            }
				else if (this.QueryResult("D").Equals("-05%"))
            {
				_retValue = DarknessAdjustmentValues.Negative_Five;
            }
				else if (this.QueryResult("D").Equals(" 00%"))
            {
				_retValue = DarknessAdjustmentValues.Default;
            }
				else if (this.QueryResult("D").Equals("+05%"))
            {
				_retValue = DarknessAdjustmentValues.Five;
            }
				else if (this.QueryResult("D").Equals("+10%"))
            {
				_retValue = DarknessAdjustmentValues.Ten;
            }
				else if (this.QueryResult("D").Equals("+15%"))
            {
				_retValue = DarknessAdjustmentValues.Fifteen;
            }
				else if (this.QueryResult("D").Equals("+20%"))
            {
				_retValue = DarknessAdjustmentValues.Twenty;
            }
				else if (this.QueryResult("D").Equals("+25%"))
            {
				_retValue = DarknessAdjustmentValues.Twenty_Five;
            }
				else if (this.QueryResult("D").Equals("+30%"))
            {
				_retValue = DarknessAdjustmentValues.Thirty;
            }
				else if (this.QueryResult("D").Equals("+35%"))
            {
				_retValue = DarknessAdjustmentValues.Thirty_Five;
            }
            else
            {
				_retValue = DarknessAdjustmentValues.Unknown;
            }

            return _retValue;
        }
      }

      /// <summary>
      /// Uses the same table as the getter, so every named offset written here reads back as the
      /// same member. Unset, Unknown or any other cast value falls through all branches and returns
      /// -1 without writing.
      /// </summary>
      public int SetDarknessAdjustment(DarknessAdjustmentValues value)
      {
         int _retValue = -1;
         
         if (value == DarknessAdjustmentValues.Negative_Twenty_Five)
            _retValue = this.Set_string("D", "-25%");
         else if (value == DarknessAdjustmentValues.Negative_Twenty)
            _retValue = this.Set_string("D", "-20%");
         else if (value == DarknessAdjustmentValues.Negative_Fifteen)
            _retValue = this.Set_string("D", "-15%");
         else if (value == DarknessAdjustmentValues.Negative_Ten)
            _retValue = this.Set_string("D", "-10%");
         else if (value == DarknessAdjustmentValues.Negative_Five)
            _retValue = this.Set_string("D", "-05%");
         else if (value == DarknessAdjustmentValues.Default)
            _retValue = this.Set_string("D", " 00%");
         else if (value == DarknessAdjustmentValues.Five)
            _retValue = this.Set_string("D", "+05%");
         else if (value == DarknessAdjustmentValues.Ten)
            _retValue = this.Set_string("D", "+10%");
         else if (value == DarknessAdjustmentValues.Fifteen)
            _retValue = this.Set_string("D", "+15%");
         else if (value == DarknessAdjustmentValues.Twenty)
            _retValue = this.Set_string("D", "+20%");
         else if (value == DarknessAdjustmentValues.Twenty_Five)
            _retValue = this.Set_string("D", "+25%");
         else if (value == DarknessAdjustmentValues.Thirty)
            _retValue = this.Set_string("D", "+30%");
         else if (value == DarknessAdjustmentValues.Thirty_Five)
            _retValue = this.Set_string("D", "+35%");

         return _retValue;
       }


      public bool FormFeed_IsPresent{
         get
         {
            // Uses the same string-presence test as the other Y/N flags in this class.
            return (this.ContainsData("F") && this.IsString("F")) ? true : false;
         }
      }

      public bool FormFeed{
        get
        {
           return this.Parse_boolean("F", "Y", "N");
        }
      }

      public int SetFormFeed(bool value)
      {
         return this.Set_boolean("F", value, "Y", "N");
      }



       public bool ChargerBeep_IsPresent{
         get
         {
          // Present only when key G holds string data.
          return (this.ContainsData("G") && this.IsString("G")) ? true : false;
         }
       }
   
      public bool ChargerBeep{
        get
        {
	   	  return this.Parse_boolean("G", "Y", "N");
        }
      }

       public int SetChargerBeep(bool value)
       {
		  return this.Set_boolean("G", value, "Y", "N");
       }

      public bool RS232Handshake_IsPresent
      {
         get
         {
          return (this.ContainsData("H") && this.IsString("H")) ? true : false;
         }
      }

      /// <summary>
      /// Unset and Unknown are declared, but the RS232Handshake getter never returns either of
      /// them.
      /// </summary>
      public enum HandshakeValueEZ
      {
         Unset = 998,
         Unknown = 999,
         None		  = 78,
         Hardware			= 72,
         Software			= 83, 
         Both		  = 66,
      };

      public HandshakeValueEZ RS232Handshake
      {
        get
        {
          // Unlike the baud rate and protocol getters, this one defaults to None. An absent key
          // and an unrecognised letter therefore both read the same as a stored "N".
          HandshakeValueEZ _retValue = HandshakeValueEZ.None;
         
          if (ContainsData("H"))
          {
            // The single letters N, H, S and B map to None, Hardware, Software and Both.
            if (this.QueryResult("H") == "N")
              _retValue = HandshakeValueEZ.None;
            else if (this.QueryResult("H") == "H")
              _retValue = HandshakeValueEZ.Hardware;
            else if (this.QueryResult("H") == "S")
              _retValue = HandshakeValueEZ.Software;
            else if (this.QueryResult("H") == "B")
              _retValue = HandshakeValueEZ.Both;
            else
               _retValue = HandshakeValueEZ.None;
          }
          
          return _retValue;
        }
      }

      /// <summary>
      /// Writes the same single letters the getter reads. Unset and Unknown match no branch and
      /// return -1.
      /// </summary>
      public int SetRS232HandShake(HandshakeValueEZ value)
      {
        int _retValue = -1;
         
         if (value == HandshakeValueEZ.None)
            _retValue = this.Set_string("H", "N");
         else if (value == HandshakeValueEZ.Hardware)
            _retValue = this.Set_string("H", "H");
         else if (value == HandshakeValueEZ.Software)
            _retValue = this.Set_string("H", "S");
         else if (value == HandshakeValueEZ.Both)
            _retValue = this.Set_string("H", "B");

         return _retValue;
      }

      public bool LinesPerPage_IsPresent{
         get
         {
            return this.ContainsData("I") && this.IsInteger("I") ? true : false;
         }
      }

      public long LinesPerPage{
        get
        {
	   	  return this.Parse_long("I");
        }
      }


      public bool EZPrintJobStatusReport_IsPresent{
         get
         {
            return (this.ContainsData("J") && this.IsString("J")) ? true : false;
         }
      }

      public bool EZPrintJobStatusReport{
        get
        {
	   	  // Reads key J with the usual Y and N pair.
	   	  return this.Parse_boolean("J", "Y", "N");
        }
      }

       public int SetEZPrintJobStatusReport(bool value)
       {
		  return this.Set_boolean("J", value, "Y", "N");
       }

      /// <summary>
      /// These numbers, 0 to 14, are never sent or read. Both the getter and the setter go through
      /// the text names instead.
      /// </summary>
      public enum EmulationProtocolValue
      {
         Unset = 998,
			Unknown = 999,
         EZ				  = 0,
      	ESC				  = 1,
	   	EMZ1				  = 2,
	   	EMZ2				  = 3,
		   EMZ3				  = 4,
	   	EMZ4				  = 5,
   		EMC1				  = 6,
   		EMC2				  = 7,
   		EMC3				  = 8,
   		EMC4				  = 9,
   		EMP1				  = 10,
   		EMM1				  = 11,
		PK80				  = 12,
		EMZ5				  = 13,
		EMC6				  = 14,
      };

      public bool DefaultProtocol_IsPresent
      {
         get
         {
            return (this.ContainsData("L") && this.IsString("L")) ? true : false;
         }
      }
      
      public EmulationProtocolValue DefaultProtocol
      {
        get
        {
          // An absent key and any unrecognised name both read as Unset. The == comparison is
          // ordinal and case-sensitive, so "ez" does not match EZ.
          EmulationProtocolValue _retValue = EmulationProtocolValue.Unset ;
         
          if (ContainsData("L"))
          {
            if (this.QueryResult("L") == "PK80")
              _retValue = EmulationProtocolValue.PK80;
            else if (this.QueryResult("L") == "EZ")
              _retValue = EmulationProtocolValue.EZ;
            else if (this.QueryResult("L") == "ESC")
              _retValue = EmulationProtocolValue.ESC;
            else if (this.QueryResult("L") == "EMZ1")
              _retValue = EmulationProtocolValue.EMZ1;
            else if (this.QueryResult("L") == "EMZ2")
              _retValue = EmulationProtocolValue.EMZ2;
            else if (this.QueryResult("L") == "EMZ3")
              _retValue = EmulationProtocolValue.EMZ3;
            else if (this.QueryResult("L") == "EMZ4")
              _retValue = EmulationProtocolValue.EMZ4;
            else if (this.QueryResult("L") == "EMC1")
              _retValue = EmulationProtocolValue.EMC1;
            else if (this.QueryResult("L") == "EMC2")
              _retValue = EmulationProtocolValue.EMC2;
            else if (this.QueryResult("L") == "EMC3")
              _retValue = EmulationProtocolValue.EMC3;
            else if (this.QueryResult("L") == "EMC4")
              _retValue = EmulationProtocolValue.EMC4;
            else if (this.QueryResult("L") == "EMP1")
              _retValue = EmulationProtocolValue.EMP1;
            else if (this.QueryResult("L") == "EMM1")
              _retValue = EmulationProtocolValue.EMM1;
			else if (this.QueryResult("L") == "EMZ5")
              _retValue = EmulationProtocolValue.EMZ5;
			else if (this.QueryResult("L") == "EMC6")
              _retValue = EmulationProtocolValue.EMC6;
            else
               _retValue = EmulationProtocolValue.Unset ;
          }
          
          return _retValue;
        }
      }

      /// <summary>
      /// Writes each protocol's name, spelled exactly as the getter matches it, so a value written
      /// here reads back as the same member. The two lists must be edited together to keep that.
      /// Unset and Unknown return -1.
      /// </summary>
      public int SetDefaultProtocol(EmulationProtocolValue value)
      {
         int _retValue = -1;
         
         if (value == EmulationProtocolValue.PK80)
            _retValue = this.Set_string("L", "PK80");
         else if (value == EmulationProtocolValue.EZ)
            _retValue = this.Set_string("L", "EZ");
         else if (value == EmulationProtocolValue.ESC)
            _retValue = this.Set_string("L", "ESC");
         else if (value == EmulationProtocolValue.EMZ1)
            _retValue = this.Set_string("L", "EMZ1");
         else if (value == EmulationProtocolValue.EMZ2)
            _retValue = this.Set_string("L", "EMZ2");
         else if (value == EmulationProtocolValue.EMZ3)
            _retValue = this.Set_string("L", "EMZ3");
         else if (value == EmulationProtocolValue.EMZ4)
            _retValue = this.Set_string("L", "EMZ4");
         else if (value == EmulationProtocolValue.EMC1)
            _retValue = this.Set_string("L", "EMC1");
         else if (value == EmulationProtocolValue.EMC2)
            _retValue = this.Set_string("L", "EMC2");
         else if (value == EmulationProtocolValue.EMC3)
            _retValue = this.Set_string("L", "EMC3");
         else if (value == EmulationProtocolValue.EMC4)
            _retValue = this.Set_string("L", "EMC4");
         else if (value == EmulationProtocolValue.EMP1)
            _retValue = this.Set_string("L", "EMP1");
         else if (value == EmulationProtocolValue.EMM1)
            _retValue = this.Set_string("L", "EMM1");
		 else if (value == EmulationProtocolValue.EMZ5)
            _retValue = this.Set_string("L", "EMZ5");
		 else if (value == EmulationProtocolValue.EMC6)
            _retValue = this.Set_string("L", "EMC6");
		 

         return _retValue;
       }

      public bool SelfTestPrintLanguage_IsPresent
      {
         get
         {
            // Present only when key LT holds integer data.
            return this.ContainsData("LT") && this.IsInteger("LT") ? true : false;
         }
      }

      public long SelfTestPrintLanguage
      {
        get
        {
	   	     return this.Parse_long("LT");
        }
      }

      /// <summary>
      /// Accepts only 0 or 1. Any other number returns -1 without writing.
      /// </summary>
      public int SetSelfTestPrintLanguage(long value)
      {
         int _retValue = -1;
         
         if ((value == 0) || (value == 1))
            _retValue = this.Set_long("LT", value);

         return _retValue;
       }


      public bool FormFeedCentering_IsPresent
      {
         get
         {
            return (this.ContainsData("M") && this.IsString("M")) ? true : false;
         }
      }

      public bool FormFeedCentering
      {
        get
        {
 	   	  return this.Parse_boolean("M", "Y", "N");
        }
      }

      public int SetFormFeedCentering(bool value)
      {
         return this.Set_boolean("M", value, "Y", "N");
      }


       public bool RS232DataBits_IsPresent
      {
         get
         {
            // Numeric keys such as N are tested with IsInteger, while the flag keys are tested
            // with IsString.
            return this.ContainsData("N") && this.IsInteger("N") ? true : false;
         }          
      }   
 
      public long RS232DataBits
      {
        get
        {
	   	  return Parse_long("N");
        }
      }

      /// <summary>
      /// Accepts only 7 or 8 data bits, e.g. 6 or 9 returns -1.
      /// </summary>
      public int SetRS232DataBits(long value)
      {
         int _retValue = -1;
         
         if ((value >= 7) && (value <= 8))
            _retValue = this.Set_long("N", value);

         return _retValue;
       }
		
		
      public bool RS232Parity_IsPresent
      {
         get{ 
            return (this.ContainsData("P") && this.IsString("P")) ? true : false;
         }
      }

	  public enum ParityValueEZ
      {
         Unset = 998,
         Unknown = 999,
         None  = 78, 
		 Even  = 69,
		 Odd   = 79,
      };  
      
      public ParityValueEZ RS232Parity
      {
        get
        {
          
          // As with the handshake, this defaults to None. An absent key and an unknown letter both
          // read as None, so Unset and Unknown are never returned.
          ParityValueEZ _retValue = ParityValueEZ.None;

          if (ContainsData("P"))
          {
            if (this.QueryResult("P") == "N")
              _retValue = ParityValueEZ.None;
            else if (this.QueryResult("P") == "E")
              _retValue = ParityValueEZ.Even;
            else if (this.QueryResult("P") == "O")
              _retValue = ParityValueEZ.Odd;
            else
               _retValue = ParityValueEZ.None;
          }
          
          return _retValue;
        }
      }

      /// <summary>
      /// N, E and O are written for None, Even and Odd. Unset and Unknown return -1.
      /// </summary>
      public int SetRS232Parity(ParityValueEZ value)
      {
         int _retValue = -1;
         
         if (value == ParityValueEZ.None)
            _retValue = this.Set_string("P", "N");
         else if (value == ParityValueEZ.Even)
            _retValue = this.Set_string("P", "E");
         else if (value == ParityValueEZ.Odd)
            _retValue = this.Set_string("P", "O");
      
         return _retValue;
       }


      public bool FormfeedButtonDisabled_IsPresent
      {
         get
         {
            return (this.ContainsData("PF") && this.IsString("PF")) ? true : false;
         }          
      } 
     
       public bool FormfeedButtonDisabled
      {
        get
        {
            // Reads key PF with the usual Y and N pair.
            return this.Parse_boolean("PF","Y","N");
        }
      }

      public int SetFormfeedButtonDisabled(bool value)
      {
         return this.Set_boolean("PF", value, "Y", "N");
      }


      public bool PowerButtonDisabled_IsPresent
      {
         get
         {
            return (this.ContainsData("PO") && this.IsString("PO")) ? true : false;
         }
      }

      public bool PowerButtonDisabled
      {
        get
        {
	   	  return this.Parse_boolean("PO", "Y", "N");
        }
      }

      public int SetPowerButtonDisabled(bool value)
      {
         // Writes key PO through the same Y and N pair the getter reads.
         return this.Set_boolean("PO", value, "Y", "N");
      }


      public bool RFButtonDisabled_IsPresent
      {
         get
         {
            return (this.ContainsData("PR") && this.IsString("PR"))? true : false;
         }
      }

      public bool RFButtonDisabled
       {
        get
        {
	   	  return this.Parse_boolean("PR", "Y", "N");
        }
      }

      public int SetRFButtonDisabled(bool value)
      {
         return this.Set_boolean("PR", value, "Y", "N");
      }


      public bool QStopMultiplier_IsPresent
      {
         get
         {
            // Present only when key QC holds integer data.
            return (this.ContainsData("QC") && this.IsInteger("QC")) ? true : false;
         }
      }

      public long QStopMultiplier
      {
        get
        {
	   	  return this.Parse_long("QC");
        }
      }

      public int SetQStopMultiplier(long value)
      {
         int _retValue = -1;
         
         // Accepts 0 to 65535 inclusive, the range of an unsigned 16-bit value.
         if ((value >= 0) && (value <= 65535))
            _retValue = this.Set_long("QC", value);

         return _retValue;
       }

      public bool RFPowerTimeout_IsPresent
      {
         get{
            return (this.ContainsData("R") && this.IsInteger("R"))? true : false;
         }
      }

      public long RFPowerTimeout
      {
        get
        {
	   	  return this.Parse_long("R");
        }
      }

       public int SetRFPowerTimeout(long value)
       {
         int _retValue = -1;
         
         // Accepts 1 to 65535. Zero is rejected here, although QStopMultiplier allows it.
         if ((value >= 1) && (value <= 65535))
            _retValue = this.Set_long("R", value);

         return _retValue;
       }


      public bool SoundEnabled_IsPresent
      {
         get
         {
            return (this.ContainsData("S") && this.IsString("S")) ? true : false;
         }          
      }

      public bool SoundEnabled
       {
        get
        {
	   	  return this.Parse_boolean("S", "Y", "N");
        }
      }

      public int SetSoundEnabled(bool value)
      {
         return this.Set_boolean("S", value, "Y", "N");
      }


      public bool SystemTimeout_IsPresent
      {
         get
         {
            return (this.ContainsData("T") && this.IsString("T")) ? true : false;
         }          
      }

      public long SystemTimeout
      {
        get
        {
	   	  return this.Parse_long("T");
        }
      }

      public int SetSystemTimeout(long value)
      {
         int _retValue = -1;
         
         // Accepts 1 to 9999 inclusive, e.g. 0 or 10000 returns -1 without writing.
         if ((value >= 1) && (value <= 9999))
            _retValue = this.Set_long("T", value);

         return _retValue;
       }


       public bool SpecialTestPrint_IsPresent
      {
         get
         {
            return this.ContainsData("TP") && this.IsInteger("TP") ? true : false;
         }
      }

      public long SpecialTestPrint
      {
        get
        {
	   	  return this.Parse_long("TP");
        }
      }

      public int SetSpecialTestPrint(long value)
      {
         int _retValue = -1;
         
         // Accepts only 0 or 1.
         if ((value >= 0) && (value <= 1))
            _retValue = this.Set_long("TP", value);

         return _retValue;
       }

      /// <summary>
      /// Members 0 to 4 double as the digits stored under key U, which is why the setter can write
      /// the enum's number directly.
      /// </summary>
      public enum PaperOutBeepValue
      {
         Unset = 998,
         Unknown = 999,
         OneBeep = 0,
         FiveBeepsOnce = 1,
         FiveBeepsEvery15Sec = 2,
         FiveBeepsEvery30Sec = 3,
         FiveBeepsEvery60Sec = 4,
      };

      public bool PaperOutBeep_IsPresent
      {
         get
         {
            return (this.ContainsData("U") && this.IsString("U")) ? true : false;
         }
      }
      
      public PaperOutBeepValue PaperOutBeep
      {
        get
        {
          // An absent key and any digit outside 0 to 4 both read as Unset.
          PaperOutBeepValue _retValue = PaperOutBeepValue.Unset ;
         
          if (ContainsData("U"))
          {
            if (this.QueryResult("U") == "0")
              _retValue = PaperOutBeepValue.OneBeep;
            else if (this.QueryResult("U") == "1")
              _retValue = PaperOutBeepValue.FiveBeepsOnce;
            else if (this.QueryResult("U") == "2")
              _retValue = PaperOutBeepValue.FiveBeepsEvery15Sec;
            else if (this.QueryResult("U") == "3")
              _retValue = PaperOutBeepValue.FiveBeepsEvery30Sec;
            else if (this.QueryResult("U") == "4")
              _retValue = PaperOutBeepValue.FiveBeepsEvery60Sec;
            else
               _retValue = PaperOutBeepValue.Unset ;
          }
          
          return _retValue;
        }
      }

      public int SetPaperOutBeep(PaperOutBeepValue value)
      {
         int _retValue = -1;
         
         // Rejects only Unset and Unknown, then writes the enum's number, e.g. FiveBeepsEvery30Sec
         // writes 3, which the getter reads back from "3". A cast value such as
         // (PaperOutBeepValue)7 passes this check and is written as 7.
         if ((value != PaperOutBeepValue.Unknown) && (value != PaperOutBeepValue.Unset))
            _retValue = this.Set_long("U", (long) value);

         return _retValue;
       }

      /// <summary>
      /// Members 0 to 4 are also the digits stored under key UC.
      /// </summary>
      public enum USBClassType
      {
         Unset = 998,
         Unknown = 999,
         CDC = 0, 
         Printer = 1, 
         PrinterCDC = 2, 
         PrinterCDC_IAD_Obsolete = 3, 
		 DEX = 4,
      };

      public bool USBClass_IsPresent
      {
         get
         {
            return (this.ContainsData("UC") && this.IsString("UC")) ? true : false;
         }
      }
      
      /// <summary>
      /// Maps the digits 0 to 4. Any other digit, and an absent key, read as Unset.
      /// </summary>
      public USBClassType USBClass
      {
        get
        {
          USBClassType _retValue = USBClassType.Unset ;

          if (ContainsData("UC"))
          {
            if (this.QueryResult("UC") == "0")
              _retValue = USBClassType.CDC;
            else if (this.QueryResult("UC") == "1")
              _retValue = USBClassType.Printer;
            else if (this.QueryResult("UC") == "2")
              _retValue = USBClassType.PrinterCDC;
            else if (this.QueryResult("UC") == "3")
              _retValue = USBClassType.PrinterCDC_IAD_Obsolete;
            else if (this.QueryResult("UC") == "4")
              _retValue = USBClassType.DEX;
			else
               _retValue = USBClassType.Unset ;
          }
          
          return _retValue;
        }
      }

      public int SetUSBClass(USBClassType value)
      {
         int _retValue = -1;
         
         // Same scheme as SetPaperOutBeep. PrinterCDC writes 2, which the getter maps back from
         // "2", and only Unset and Unknown return -1.
         if ((value != USBClassType.Unknown) && (value != USBClassType.Unset))
            _retValue = this.Set_long("UC", (long) value);

         return _retValue;
       }

	   public bool UsingUSB_IsPresent
      {
         get
         {
            return (this.ContainsData("USB") && this.IsString("USB")) ? true : false;
         }
      }
      
      public bool UsingUSB
      {
        get
        {
          // This flag uses "1" and "0" as its text values. Every other flag in this class uses "Y"
          // and "N".
          return this.Parse_boolean("USB", "1", "0");
        }
      }
	  
	   public bool DeepSleep_IsPresent
      {
         get
         {
            return (this.ContainsData("DS") && this.IsString("DS")) ? true : false;
         }
      }
      
      public bool DeepSleep
      {
        get
        {
          // Read-only in this class, since no setter for key DS is defined here.
          return this.Parse_boolean("DS", "Y", "N");
        }
      }
		 

        /// <summary>
        /// Create a new GeneralConfiguration object
        /// </summary>
        /// <param name="connection">The connection to use for communication</param>
         public GeneralConfiguration(Connection.ConnectionBase connection)
         {
			m_QueryDescription = "General Configuration";
            // The query text, configuration header and response header are stored for the
            // inherited query code to use. The DPL settings class sets a query data type instead.
            m_Query = "{CF?}";
            m_ConfigHeader = "{";
            m_QueryResponseHeader = "{CF!";

            m_Connection = connection;

            // Registers a display name for each key. Every key used by a property or setter above
            // is registered here, using the exact string passed to ContainsData, QueryResult and
            // the Parse_ and Set_ helpers.
            this.AddName("A", "White Space Advance");
            this.AddName("B", "Baud Rate");
            this.AddName("D", "Darkness Adjustment");
            this.AddName("F", "Form Feed");
            this.AddName("G", "Charger Beep");
            this.AddName("H", "RS232 Handshake");
            this.AddName("I", "Lines Per Page");
            this.AddName("J", "EZ Print Job Status Report");
            this.AddName("L", "Default Protocol");
            this.AddName("LT", "Self Test Print Language");
            this.AddName("M", "Form Feed Centering");
            this.AddName("N", "RS232 Data Bits");
            this.AddName("P", "RS232 Parity");
            this.AddName("PF", "Formfeed Button Disabled");
            this.AddName("PO", "Power Button Disabled");
            this.AddName("PR", "RF Button Disabled");
            this.AddName("QC", "QStop Multiplier");
            this.AddName("R", "RF Power Timeout");
            this.AddName("S", "Sound Enabled");
            this.AddName("T", "System Timeout");
            this.AddName("TP", "Special Test Print");
            this.AddName("U", "Paper Out Beep");
            this.AddName("UC", "USB Class");
			this.AddName("USB", "Using USB");
			this.AddName("DS", "Deep Sleep");
         }
    }
}
