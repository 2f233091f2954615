using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Globalization;

namespace VestCtRN
{
    // Global mi conserva le variabili vere, 
    // Parametri v67 immutabili (Const) e Parametri mutabili "impostabili"

    class Global
    {

        internal static Encoding gEncoding = Encoding.GetEncoding(1252);
        internal static IWin32Window gIWin32Window = null;
        internal static string strErrLog = "";
        internal static string strErrLogFileSingolo = "";
        internal static string strExeInfo = "";
        internal static string strLogImpostazioni = "";
        internal static bool gCancelledByUser = false;
        internal static bool gFormClosePressed = false;
        internal static bool gWaitingForWorker = false;
        internal static Queue<tConversioneFileResult> gResults = new Queue<tConversioneFileResult>();
        internal static bool closingApp = false;

        /// <summary>
        /// Converte una stringa in double, accettando sia il formato US sia quello italiano
        /// </summary>
        /// <param name="aRepresentation"></param>
#pragma warning disable IDE1006 // Naming Styles
        public static double ParseDouble(string aRepresentation)
#pragma warning restore IDE1006 // Naming Styles
        {
            try
            {
                // capita che venga dato un numero formattato secondo cFmt_Double_it
                string[] strSplit = aRepresentation.Trim().Split(",.".ToCharArray());

                // The number of separators decides the meaning: a single one is read as the
                // decimal point, so "1,5" and "1.5" both become "1.5".
                switch (strSplit.Length)
                {
                    case 2:
                        // This checks the character just before the last group, counted from the
                        // end of the untrimmed input.
                        if (aRepresentation.Substring(aRepresentation.Length - strSplit[1].Length - 1, 1) == " ")
                            aRepresentation = strSplit[0] + strSplit[1];
                        else
                            aRepresentation = strSplit[0] + "." + strSplit[1];

                        break;
                    case 1:
                        break;
                    default:
                        // When both a comma and a dot appear, only the last group is decimals:
                        // "1.234,56" becomes "1234.56".
                        if (aRepresentation.IndexOf(",") > 0 && aRepresentation.IndexOf(".") > 0 && aRepresentation.Substring(aRepresentation.Length - strSplit[strSplit.Length -1].Length - 1, 1) != " ")
                        {
                            string numPart = strSplit[strSplit.Length - 1];
                            Array.Resize<string>(ref strSplit, strSplit.Length - 1);
                            aRepresentation = String.Concat(strSplit) + "." + numPart;
                        }
                        else
                        {
                            // Otherwise every separator is dropped as a thousands mark:
                            // "1.234.567" becomes "1234567".
                            aRepresentation = String.Concat(strSplit);
                        }

                        break;
                }

                // After the rewrite the string uses "." as its only decimal point, so it is parsed
                // with the US format.
                return Double.Parse(aRepresentation, cFmt_DoubleUS);
            }
            catch
            { }

            // This is reached when anything above throws. The Italian parse gets the string as
            // rewritten up to the failure, and its own exception goes to the caller.
            return Double.Parse(aRepresentation, cFmt_DoubleIt);
        }
        public static NumberFormatInfo cFmt_DoubleUS = new CultureInfo("en-US", false).NumberFormat;
        public static NumberFormatInfo cFmt_DoubleIt = new CultureInfo("it-IT", false).NumberFormat;



        /// <summary>
        /// Converte una stringa in un Array[] di stringhe
        /// </summary>
        /// <param name="aStringIn"></param>
        /// <param name="aDelimChar"></param>
        /// <returns></returns>
#pragma warning disable IDE1006 // Naming Styles
        public static string[] SplitA(string aStringIn, string aDelimChar)
#pragma warning restore IDE1006 // Naming Styles
        {
            return aStringIn.Split(aDelimChar.ToCharArray());
        }

        internal const int giAsciiA = 0x41;
        internal const int giAsciiAp1 = 0x42;

        internal const string gcstrPrimoImpianto25 = "222";
        internal const string gcstrPrimoImpianto05 = "000";
        /// <summary>
        /// il Primo Impianto nel DB Arsys
        /// </summary>
        internal static string gstrLayPrimoImpianto;

        internal static bool saveStringToPathName(string aData, string aPathName)
        {
            // Salva la tringa datain(aData) in un file di testo il cui nome e' nel parametro aPathName


            try
            {
                StreamWriter myStreamWriter = null;
                try
                {
                    // Open the file as a text file which cannot use using Statement
                    // because Append might be False
                    myStreamWriter = new StreamWriter(aPathName, false);
                    // Write the text to the file.
                    myStreamWriter.Write(aData);
                    // Flush the writer to disk to ensure the text gets written
                    myStreamWriter.Flush();
                    return true;
                }
                catch (Exception)
                {
                    // A write failure is reported as false rather than thrown.
                    return false;
                }
                finally
                {
                    // Close the writer.
                    if (myStreamWriter != null)
                        myStreamWriter.Close();
                }
            }
            catch
            {
                // This also covers an exception raised by Close in the finally block.
                return false;
            }

        }
        public const string gStrPathNameShx = @"FVG_SHP.SHX";
    }
}
