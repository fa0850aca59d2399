/*
 * Converts values between the internal units the program stores and the user units shown in
 * dialogs. It also formats them for WinForms controls, reads them back from edit boxes, checks
 * them against per-title bounds and loads localised control texts. Every conversion looks up a
 * TITLE_DATA record by 1-based title ID in the static TitleData_PM table, so that table must be
 * set before any of these calls. A title converts linearly through dShift and dMultiply, unless
 * both are below about -1, which selects a reciprocal formula. Values are parsed and shown with
 * en-US number formats, and RemoveExpZeros trims trailing zeros from the mantissa.
 */
using System;
using System.Windows.Forms;
using System.Runtime.ConstrainedExecution;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Resources;

namespace PMNumDataPrep
{
    public partial class CUnitConversion
    {
        /// <summary>
        /// Shared table read by GetTitleData and bValidateTitleValue; null until the host assigns
        /// it.
        /// </summary>
        static public TITLEDATA_PMNumDataPrep TitleData_PM;

        // Title IDs (1-based) of the unit-title table handed in by the host
        public const int POROSITY_UNIT = 2;
        public const int LENGTH_UNIT_SMALL = 4;
        public const int DARCY_PERMEABILITY_UNIT = 7;
        public const int MECH_SKIN_UNIT = 8;
        public const int RATE_SKIN_UNIT = 9;
        public const int TEMPERATURE_UNIT = 10;
        public const int UNITLESS_OTHER_UNIT = 11;
        public const int PRESSURE_UNIT = 12;
        public const int THIRD_VISCOSITY_UNIT = 13;
        public const int FOURTH_VISCOSITY_UNIT = 14;
        public const int FOURTH_FVF_UNIT = 15;
        public const int THIRD_FVF_UNIT = 16;
        public const int COMPRESSIBILITY_UNIT = 17;
        public const int ANGULAR_UNIT = 22;

        public enum CAPTION_STRINGS
        {
            PRINCIPAL_AXES = 22
        }

        public static TITLE_DATA GetTitleData(int iTitleID)
        {
            // Title IDs are 1-based and the array 0-based, so ID 1 reads element 0 and
            // PRESSURE_UNIT (12) reads element 11; no range check is made here.
            return TitleData_PM.getTitleData[iTitleID - 1];
        }


        public static double ConvertStringToDouble(string sVal)
        {
            var dVal = 0.0;
            // BS-972: Dont use decimal seperator from the local culture, use US instead
            var ci = new CultureInfo("en-US");
            // NumberStyles.Any accepts thousands separators, currency symbols and exponents, so
            // "1,234.5" gives 1234.5; on failure TryParse sets dVal to 0, which is returned.
            double.TryParse(sVal, NumberStyles.Any, ci.NumberFormat, out dVal);
            return dVal;
        }

        public static int ConvertStringToInt(string sVal)
        {
            var numInfo = new NumberFormatInfo();
            // A fresh NumberFormatInfo has invariant-style settings, so the result does not depend
            // on the current culture; non-integer text throws FormatException, and a null string
            // gives 0.
            var iVal = Convert.ToInt32(sVal, numInfo);
            return iVal;
        }


        public static double fConvertInternalToUserUnit(TITLE_DATA TitleData, double fInternalValue)
        {
            double Result;

            // A tolerance of about 1e-8, used both as the near-zero test and in the marker test
            // below.
            var dMin = 0.000000009999999939225290;

            // When dShift and dMultiply are both below about -1, the title uses the reciprocal
            // formula instead of the linear one; the same test appears in
            // fConvertUserToInternalUnit and bValidateTitleValue.
            if ((TitleData.dShift + 1.0 < dMin) && (TitleData.dMultiply + 1.0 < dMin))
            {
                if ((Math.Abs(fInternalValue) < dMin))
                {
                    // Near-zero input maps to 0 rather than being divided by.
                    Result = 0.0;
                }
                else
                {
                    // Example: internal 1.0 gives 141.5/1.0 - 131.5 = 10, and internal 0.8 gives
                    // 176.875 - 131.5 = 45.375; the user value falls as the internal value rises.
                    Result = 141.5 / (fInternalValue) - 131.5;
                }
            }
            else
            {
                // Linear case: with dShift 0 and dMultiply 1000, internal 0.2 shows as 200.
                Result = ((fInternalValue + TitleData.dShift) * TitleData.dMultiply);
            }

            return Result;
        }

        public static double fConvertUserToInternalUnit(TITLE_DATA TitleData, double fUserValue)
        {
            double Result;

            var dMin = 0.000000009999999939225290;

            if ((TitleData.dShift + 1.0 < dMin) && (TitleData.dMultiply + 1.0 < dMin))
            {
                if ((Math.Abs(fUserValue) < dMin))
                {
                    Result = 0.0;
                }
                else
                {
                    // Inverse of the reciprocal formula: user 10 gives 141.5/141.5 = 1.0, matching
                    // the example in fConvertInternalToUserUnit.
                    Result = 141.5 / (fUserValue + 131.5);
                }
            }
            else
            {
                // Inverse of (x + dShift) * dMultiply: user 200 with dMultiply 1000 and dShift 0
                // gives 0.2.
                Result = fUserValue / TitleData.dMultiply - TitleData.dShift;
            }

            return Result;
        }

        public static void DisplayParameterValue(int iParameterID, Control cControlID, Control cUnitID, double fParam)
        {
            string sControlString;
            string sFinalControlString;

            TITLE_DATA TitleData = null;

            sControlString = null;
            sFinalControlString = null;

            TitleData = GetTitleData(iParameterID);

            // The unit label is rewritten only when it already shows text, so a blank label stays
            // blank.
            if (cUnitID.Text != "")
            {
                cUnitID.Text = TitleData.szUnitName;
            }

            var dConvertedUnits = fConvertInternalToUserUnit(TitleData, fParam);

            sControlString = TitleData.szExpFormat;

            // C-style format specs from the title table map to .NET ones: %.7g to g7, %g to g6,
            // %.4e to e4 and anything else to g6; szFormatItem uses the same mapping for error
            // messages.
            if (sControlString == "%.7g")
            {
                sControlString = "{0:g7}";
            }
            else if (sControlString == "%g")
            {
                sControlString = "{0:g6}";
            }
            else if (sControlString == "%.4e")
            {
                sControlString = "{0:e4}";
            }
            else
            {
                sControlString = "{0:g6}";
            }

            // Zero skips the title format and prints as "0" rather than, for example,
            // "0.0000e+000" under e4.
            if (dConvertedUnits != 0.0)
            {
                sFinalControlString = string.Format(new CultureInfo("en-US"), sControlString, dConvertedUnits);
            }
            else
            {
                sFinalControlString = dConvertedUnits.ToString(new CultureInfo("en-US"));
            }
            // Example: 1.5 under e4 prints "1.5000e+000", which is trimmed to "1.5e+000".
            sFinalControlString = RemoveExpZeros(sFinalControlString);
            cControlID.Text = sFinalControlString;
        }

        public static string DisplayStringValue(int iParameterID, double fParam)
        {
            string szControlString;

            TITLE_DATA TitleData = null;

            szControlString = null;
            TitleData = GetTitleData(iParameterID);
            var dConvertedUnits = fConvertInternalToUserUnit(TitleData, fParam);
            // The general format with no precision gives the shortest round-trip text; no unit
            // label is touched.
            szControlString = string.Format(new CultureInfo("en-US"), "{0:g}", dConvertedUnits);
            szControlString = RemoveExpZeros(szControlString);

            return szControlString;
        }

        public static void DisplayParameterValueTo5SigDigits(int iParameterID, Control cControlID, Control cUnitID,
                                                              double fParam)
        {
            double dConvertedUnits;
            string sControlString;
            TITLE_DATA TitleData = null;
            sControlString = null;

            var dMaxScale = 0.0;

            TitleData = GetTitleData(iParameterID);

            if (cUnitID.Text != "")
            {
                cUnitID.Text = TitleData.szUnitName;
            }

            dConvertedUnits = fConvertInternalToUserUnit(TitleData, fParam);

            dMaxScale = 0;

            if (dMaxScale >= 200)
            {
                if (dConvertedUnits >= 0.0)
                {
                    dConvertedUnits = Math.Floor(dConvertedUnits);
                }
                else
                {
                    dConvertedUnits = Math.Ceiling(dConvertedUnits);
                }
                sControlString = string.Format(new CultureInfo("en-US"), "{0:G5}", dConvertedUnits);
            }
            else
            {
                // With dMaxScale at 0 this two-decimal branch runs: 3.14159 prints "3.14", and 5.0
                // prints "5.00", which RemoveExpZeros trims to "5".
                sControlString = string.Format(new CultureInfo("en-US"), "{0:F2}", dConvertedUnits);
            }

            sControlString = RemoveExpZeros(sControlString);
            cControlID.Text = sControlString; 
        }

        public static double fGetDialogValue(Control hEditBox, int iUnits)
        {
            double dUserValue;
            TITLE_DATA hTitleData = null;
            string szText = null;
            hTitleData = null;
            szText = hEditBox.Text;

            dUserValue = dValidateValue(szText);

            // Magnitudes below 1.1754943508222875e-38 or above Single.MaxValue become 0 before
            // conversion, so "1e-40" and "1e39" both give 0.
            if ((Math.Abs(dUserValue) < 1.1754943508222875e-38) || (Math.Abs(dUserValue) > Single.MaxValue))
            {
                dUserValue = 0.0;
            }

            hTitleData = GetTitleData(iUnits);

            // The typed value is in user units; the returned value is internal.
            return fConvertUserToInternalUnit(hTitleData, dUserValue);
        }

        // Reads a number typed in an edit box; empty or partial text gives 0
        public static double dValidateValue(string szText)
        {
            // NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
            // separator, so "1,000" fails and gives 0.
            double dValue = 0.0;

            // BS-972: Dont use decimal seperator from the local culture, use US instead
            if (!double.TryParse(szText, NumberStyles.Float, new CultureInfo("en-US"), out dValue))
            {
                dValue = 0.0;
            }
            return dValue;
        }

        /// <summary>
        /// Follows the same path as fGetDialogValue, but takes the text directly instead of an edit
        /// box.
        /// </summary>
        public static double fValidateForDoubleValue(string szText, int iUnits)
        {
            TITLE_DATA hTitleData = null;

            var dUserValue = dValidateValue(szText);

            if ((Math.Abs(dUserValue) < 1.1754943508222875e-38) || (Math.Abs(dUserValue) > Single.MaxValue))
            {
                dUserValue = 0.0;
            }

            hTitleData = GetTitleData(iUnits);
            return fConvertUserToInternalUnit(hTitleData, dUserValue);
        }


        public static string RemoveExpZeros(string Str)
        {
            string StrToReturn;

            /* Only the mantissa is trimmed, the exponent keeps its zeros */
            var iExp = Str.IndexOfAny(new char[] { 'e', 'E' });
            if (iExp >= 0)
            {
                // For "1.500E+010" the mantissa "1.500" becomes "1.5", and "E+010" is appended
                // unchanged.
                return RemoveExpZeros(Str.Substring(0, iExp)) + Str.Substring(iExp);
            }

            var i = Str.IndexOf(".");

            /* No decimal point - stop here */
            if (i < 0)
            {
                // Text without a point, such as "100", is returned as it is, so zeros before the
                // point are kept.
                StrToReturn = Str;
            }
            /* There is decimal point - clean up */
            else
            {
                /* Search back dropping of trailing 0 and stop at decimal point */
                for (var j = Str.Length - 1; j > i; j--)
                {
                    /* If trailing 0 - omit */
                    if (Str.Substring(j, 1).CompareTo("0") == 0)
                    {
                        // Zeros are dropped one by one from the end until a non-zero digit or the
                        // point is reached: "2.500" becomes "2.5" and "3.000" becomes "3.".
                        Str = Str.Remove(j, 1);
                    }
                    else
                    {
                        break;
                    }
                }

                /* See if final charcater is remaining as the decimal point - if is then drop it */
                var jLength = Str.Length;

                // The length check covers empty text; a remaining "3." becomes "3".
                if ((jLength > 0) && (Str.Substring(jLength - 1, 1).CompareTo(".") == 0))
                {
                    Str = Str.Remove(jLength - 1, 1);
                }
                StrToReturn = Str;
            }

            return StrToReturn;
        }

        // Looks a text up in the per-form resource PMNumDataPrep.<strBaseName>; null when it is not there
        public static string szLoadString(string szKey, string strBaseName, Assembly objAssembly)
        {
            try
            {
                // A new ResourceManager is made for each call, with "PMNumDataPrep." prefixed to
                // strBaseName; a missing key gives null from GetString, and a missing resource set
                // gives null through the catch.
                var objResManager = new ResourceManager("PMNumDataPrep." + strBaseName, objAssembly);
                return objResManager.GetString(szKey);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
        public static void LoadResourceString(Control CtrlObj, string strBaseName, Assembly objAssembly)
        {
            // Only controls already showing text are looked up, under the key "<control
            // name>.Text"; when no entry is found, the existing text stays.
            if (!string.IsNullOrEmpty(CtrlObj.Text))
            {
                var sRetVal = szLoadString(CtrlObj.Name + ".Text", strBaseName, objAssembly);
                if (sRetVal != null)
                {
                    CtrlObj.Text = sRetVal;
                }
            }

            if (CtrlObj.Controls != null)
            {
                // Children are visited whether or not the parent's text was replaced, so the whole
                // control tree below CtrlObj is covered.
                foreach (Control ctrlChild in CtrlObj.Controls)
                {
                    LoadResourceString(ctrlChild, strBaseName, objAssembly);
                }
            }
        }


        // The .NET format item {iArg:...} of a title's C-style format spec, as DisplayParameterValue turns it
        private static string szFormatItem(string szExpFormat, int iArg)
        {
            // iArg sets the argument index so a bounds message can hold both {0} and {1}; for
            // example "%.4e" with iArg 1 gives "{1:e4}".
            if (szExpFormat == "%.7g")
            {
                return "{" + iArg + ":g7}";
            }
            else if (szExpFormat == "%.4e")
            {
                return "{" + iArg + ":e4}";
            }
            return "{" + iArg + ":g6}";
        }

        //************************************************************/
        //* FUNCTION: BOOL bValidateTitleValue  															
        //*Validates the double against the allowable title values in
        //* TNUMDATARP.DAT
        //*Input: Double to validate, title to validate for
        //*Returns: TRUE - Validated, FALSE - DID NOT VALIDATE
        public static bool bValidateTitleValue(int iTitleID, double dTitleValue, ref StringBuilder szError)
        {
            string szErrorMsg;
            TITLE_DATA TitleData = null;

            TitleData = null;
            szErrorMsg = null;

            var dMin = 0.000000009999999939225290;

            // Despite its name, this stays true while the value is inside its bounds and becomes
            // false on any violation.
            var bValueFails = true;
            bool Result;

            // Out-of-range IDs return false without adding any text to szError.
            if (iTitleID < 1 || iTitleID > TitleData_PM.iNoOfTitles)
            {
                Result = false;
                return Result;
            }

            TitleData = GetTitleData(iTitleID);

            /* BS-2353 Internally we store permeability in md, but there's no reason for restricting it to 10^4 that derived from its UI unit
            horizontal permeability in mD */
            if (iTitleID == DARCY_PERMEABILITY_UNIT)
            {
                // The new bound is written into the TITLE_DATA fetched for this call before any
                // check reads dUpper.
                TitleData.dUpper = 1.0E+8;
            }

            // iReserved1 governs the lower bound and iReserved2 the upper bound: 0 means no bound,
            // 1 an exclusive bound and 2 an inclusive bound with the 1e-8 tolerance; with both at
            // 0, any value passes.
            if (TitleData.iReserved1 == 0 && TitleData.iReserved2 == 0)
            {
                Result = true;
            }
            else
            {
                // Example with dLower 0: iReserved1 1 rejects 0 itself, while iReserved1 2 accepts
                // 0 and rejects only values below about -1e-8.
                if (TitleData.iReserved1 == 1 && dTitleValue <= TitleData.dLower)
                {
                    bValueFails = false;
                }

                if (TitleData.iReserved1 == 2 && dTitleValue < TitleData.dLower - dMin)
                {
                    bValueFails = false;
                }

                if (TitleData.iReserved2 == 1 && dTitleValue >= TitleData.dUpper)
                {
                    bValueFails = false;
                }

                if (TitleData.iReserved2 == 2 && dTitleValue > TitleData.dUpper + dMin)
                {
                    bValueFails = false;
                }

                if (bValueFails)
                {
                    Result = true;
                }
                else
                {
                    // Bounds are shown in user units, so the message matches what the user typed.
                    var fDisplayLower = fConvertInternalToUserUnit(TitleData, TitleData.dLower);
                    var fDisplayUpper = fConvertInternalToUserUnit(TitleData, TitleData.dUpper);

                    if (TitleData.iReserved1 != 0 && TitleData.iReserved2 == 0)
                    {
                        szErrorMsg = "";
                        szErrorMsg += szFormatItem(TitleData.szExpFormat, 0);
                        // For reciprocal titles the conversion runs backward, so an internal lower
                        // bound is a user upper bound and the operator flips, giving "{0:g6} >
                        // symbol" instead of "{0:g6} < symbol".
                        if (TitleData.dShift + 1.0 < dMin && TitleData.dMultiply + 1.0 < dMin)
                        {
                            if (TitleData.iReserved1 == 1)
                            {
                                szErrorMsg += " > ";
                            }
                            else
                            {
                                szErrorMsg += " >= ";
                            }
                        }
                        else
                        {
                            if (TitleData.iReserved1 == 1)
                            {
                                szErrorMsg += " < ";
                            }
                            else
                            {
                                szErrorMsg += " <= ";
                            }
                        }
                        szErrorMsg += TitleData.szTitleSymbol;

                        // Example: a linear title with %g, dLower 0 and iReserved1 1 appends "0 <
                        // " followed by the title symbol.
                        szError.Append(string.Format(szErrorMsg, fDisplayLower));
                        szError.Append(Environment.NewLine);
                    }
                    else if (TitleData.iReserved1 == 0 && TitleData.iReserved2 != 0)
                    {
                        szErrorMsg = "";

                        // Upper-only messages put the symbol first, as in "symbol <= {0:g6}",
                        // which is filled with the upper bound.
                        szErrorMsg += TitleData.szTitleSymbol;

                        if (TitleData.dShift + 1.0 < dMin && TitleData.dMultiply + 1.0 < dMin)
                        {
                            if (TitleData.iReserved2 == 1)
                            {
                                szErrorMsg += " > ";
                            }
                            else
                            {
                                szErrorMsg += " >= ";
                            }
                        }
                        else
                        {
                            if (TitleData.iReserved2 == 1)
                            {
                                szErrorMsg += " < ";
                            }
                            else
                            {
                                szErrorMsg += " <= ";
                            }
                        }
                        szErrorMsg += szFormatItem(TitleData.szExpFormat, 0);

                        szError.Append(string.Format(szErrorMsg, fDisplayUpper));
                        szError.Append(Environment.NewLine);
                    }
                    else if (TitleData.iReserved1 != 0 && TitleData.iReserved2 != 0)
                    {
                        szErrorMsg = "";

                        // With both bounds the message is chained, as in "{0:g6} < symbol <=
                        // {1:g6}", filled with the lower and then the upper bound.
                        szErrorMsg += szFormatItem(TitleData.szExpFormat, 0);
                        if (TitleData.dShift + 1.0 < dMin && TitleData.dMultiply + 1.0 < dMin)
                        {
                            if (TitleData.iReserved1 == 1)
                            {
                                szErrorMsg += " > ";
                            }
                            else
                            {
                                szErrorMsg += " >= ";
                            }
                            szErrorMsg += TitleData.szTitleSymbol;
                            if (TitleData.iReserved2 == 1)
                            {
                                szErrorMsg += " > ";
                            }
                            else
                            {
                                szErrorMsg += " >= ";
                            }
                        }
                        else
                        {
                            if (TitleData.iReserved1 == 1)
                            {
                                szErrorMsg += " < ";
                            }
                            else
                            {
                                szErrorMsg += " <= ";
                            }
                            szErrorMsg += TitleData.szTitleSymbol;
                            if (TitleData.iReserved2 == 1)
                            {
                                szErrorMsg += " < ";
                            }
                            else
                            {
                                szErrorMsg += " <= ";
                            }
                        }

                        szErrorMsg = szErrorMsg + szFormatItem(TitleData.szExpFormat, 1);
                        szError.Append(string.Format(szErrorMsg, fDisplayLower, fDisplayUpper));
                        szError.Append(Environment.NewLine);
                    }
                    // A violation returns false after one line has been appended, so a caller's
                    // StringBuilder can collect messages over several calls.
                    Result = false;
                }
            }

            return Result;
        }
    }
}
