/*
 * Holds the fields of a UPS shipment message, each property setter checking length, character set
 * or range and throwing ArgumentException on violation. The full constructor assigns through the
 * same setters, so it enforces identical rules. CurrentPackage and TotalPackage constrain each
 * other: current may not exceed total. Their assignment order therefore matters: raise
 * TotalPackage first, and lower CurrentPackage first. String setters read Length first, so they
 * need non-null values.
 */
using System;
using System.Text.RegularExpressions;

namespace Honeywell.Printer
{
    public class UPSMessage
    {
        /// <summary>
        /// This field has no default, so ZipCode stays null until set; every other field's default
        /// passes its own setter's checks.
        /// </summary>
        private string m_zipCode;
        private int m_classOfService;
        private int m_countryCode = 840;
        private string m_trackingNumber = "1Z01234567";
        private string m_SCAC = "UPSN";
        private string m_shipperNumber = "123456";
        private int m_julianPickupDay = 1;
        private string m_shipmentID = "";
        private int m_currentPackage = 1;
        private int m_totalPackage = 1;
        private int m_packageWeight = 1;
        private bool m_validateAddress = true;
        private string m_shipToAddr = "1234 APPLE ST";
        private string m_shipToCity = "ORANGE";
        private string m_shipToState = "CA";

        public UPSMessage()
        {
        }

        /// <summary>
        /// TotalPackage is assigned before CurrentPackage. With both defaults at 1, arguments of 3
        /// packages and package number 2 work: total becomes 3, then 2 ≤ 3 passes. The reverse
        /// order would reject 2 because it exceeds 1. A numberOfPackages of 0 throws, because 0 is
        /// below the current default of 1.
        /// </summary>
        public UPSMessage(string zipCode, int countryCode, int classOfService, string trackingNum, string scac, string shipperNum, int pickupDay, string shipID, int numberOfPackages, int packageNumber, int packageWeight, bool validateAddr, string shipToAddr, string shipToCity, string shipToState)
        {
            ZipCode = zipCode;
            CountryCode = countryCode;
            ClassOfService = classOfService;
            TrackingNumber = trackingNum;
            SCAC = scac;
            ShipperNumber = shipperNum;
            JulianPickupDay = pickupDay;
            ShipmentID = shipID;
            TotalPackage = numberOfPackages;
            CurrentPackage = packageNumber;
            PackageWeight = packageWeight;
            ValidateAddress = validateAddr;
            ShipToAddr = shipToAddr;
            ShipToCity = shipToCity;
            ShipToState = shipToState;
        }

        public string ZipCode
        {
            get { return m_zipCode; }
            set
            {
                // Accepts exactly 5 or 9 digits, or else exactly 6 uppercase letters or digits.
                // "12345" passes the first test. "K1A0B1" fails the first test but passes the
                // second. "1234567" fails both and throws.
                if (((value.Length != 5) && (value.Length != 9)) || !Regex.IsMatch(value, "^[0-9]*$"))
                    if ((value.Length != 6) || !Regex.IsMatch(value, "^[A-Z0-9]*$"))
                        throw new ArgumentException(string.Format("Zip code must be 5-9 numeric digits or 6 alphanumeric characters. Value given was {0}", value));

                m_zipCode = value;
            }
        }

        public int CountryCode
        {
            get { return m_countryCode; }
            set
            {
                if ((value < 0) || (value > 999))
                    throw new ArgumentException(string.Format("CountryCode must be between 0 and 999. Value given was {0}", value));

                m_countryCode = value;
            }
        }

        public int ClassOfService
        {
            get { return m_classOfService; }
            set
            {
                if ((value < 0) || (value > 999))
                    throw new ArgumentException(string.Format("ClassOfService must be between 0 and 999. Value given was {0}", value));

                m_classOfService = value;
            }
        }
        public string TrackingNumber
        {
            get { return m_trackingNumber; }
            set
            {
                // Accepts only 10 or 11 characters, each an uppercase letter or a digit.
                if (((value.Length != 10) && (value.Length != 11)) || (!Regex.IsMatch(value, "^[A-Z0-9]*$")))
                    throw new ArgumentException(string.Format("TrackingNumber must be 10 or 11 alphanumeric chracters(Alpha must be uppercase). Value given was {0}.", value));

                m_trackingNumber = value;
            }
        }

        public string SCAC
        {
            get { return m_SCAC; }
            set
            {
                if ((value.Length != 4) || (!Regex.IsMatch(value, "^[A-Z]*$")))
                    throw new ArgumentException(string.Format("SCAC must be 4 uppercase alpha chracters. Value given was {0}.", value));

                m_SCAC = value;
            }
        }

        public string ShipperNumber
        {
            get { return m_shipperNumber; }
            set
            {
                // The {6} quantifier enforces the length, so an empty or 7-character value throws.
                if (!Regex.IsMatch(value, "^[A-Z0-9]{6}$"))
                    throw new ArgumentException(string.Format("ShipperNumber must be 6 alphanumeric chracters(Alpha must be uppercase). Value given was {0}", value));

                m_shipperNumber = value;
            }
        }

        public int JulianPickupDay
        {
            get { return m_julianPickupDay; }
            set
            {
                if ((value < 1) || (value > 366))
                    throw new ArgumentException(string.Format("JulianPickupDay must be between 1 and 366. Value given was {0}", value));

                m_julianPickupDay = value;
            }
        }

        public string ShipmentID
        {
            get { return m_shipmentID; }
            set
            {
                // An empty string is allowed, matching the default.
                if ((value.Length > 30) || (!Regex.IsMatch(value, "^[A-Z0-9]*$")))
                    throw new ArgumentException(string.Format("ShipmentID  must be 0-30 alphanumeric chracters(Alpha must be uppercase). Value given was {0}", value));

                m_shipmentID = value;
            }

        }

        public int CurrentPackage
        {
            get { return m_currentPackage; }
            set
            {
                // The value must lie in 0..999 and must not exceed the current TotalPackage.
                if ((value < 0) || (value > 999) || (value > TotalPackage))
                    throw new ArgumentException(string.Format("currentPackage must be between 0-999. Value given was {0}", value));

                m_currentPackage = value;
            }
        }

        public int TotalPackage
        {
            get { return m_totalPackage; }
            set
            {
                // The value must lie in 0..999 and must not be below the current CurrentPackage.
                if ((value < 0) || (value > 999) || (value < CurrentPackage))
                    throw new ArgumentException(string.Format("totalPackage must be between 0 - 999 OR greater than/equal to the currentPackage number. Value given was {0}", value));

                m_totalPackage = value;
            }
        }

        public int PackageWeight
        {
            get { return m_packageWeight; }
            set
            {
                if ((value < 0) || (value > 999))
                    throw new ArgumentException(string.Format("PackageWeight must be between 0 and 999. Value given was {0}", value));

                m_packageWeight = value;
            }
        }

        public bool ValidateAddress
        {
            get { return m_validateAddress; }
            set { m_validateAddress = value; }
        }

        public string ShipToAddr
        {
            get { return m_shipToAddr; }
            set
            {
                // Spaces are allowed, and an empty value passes.
                if ((value.Length > 35) || (!Regex.IsMatch(value, "^[A-Z0-9 ]*$")))
                    throw new ArgumentException(string.Format("ShipToAddr  must be 0-35 alphanumeric chracters(Alpha must be uppercase). Value given was {0}", value));

                m_shipToAddr = value;
            }
        }

        public string ShipToCity
        {
            get { return m_shipToCity; }
            set
            {
                // Unlike the address, at least one character is required.
                if ((value.Length < 1) || (value.Length > 20) || (!Regex.IsMatch(value, "^[A-Z0-9 ]*$")))
                    throw new ArgumentException(string.Format("ShipToAddr  must be 1-20 alphanumeric chracters(Alpha must be uppercase). Value given was {0}", value));

                m_shipToCity = value;
            }
        }

        public string ShipToState
        {
            get { return m_shipToState; }
            set
            {
                // The value must be exactly two uppercase letters; digits and spaces are rejected.
                if ((value.Length != 2) || (!Regex.IsMatch(value, "^[A-Z]*$")))
                    throw new ArgumentException(string.Format("ShipToAddr  must be 2 uppercase alpha characters. Value given was {0}", value));

                m_shipToState = value;
            }
        }
    }
}
