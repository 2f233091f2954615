/*
 * Reads command-line options into the static FlagsConversione settings and collects the input file
 * names, then converts the files one at a time, in the order given, with FCN_parser. Each file's
 * outcome goes into the shared Global.gResults queue, which is printed at the end along with
 * Global.strErrLog. The process exit code is 2 for a usage error, 0 when every file ends as eOk,
 * and 1 otherwise. A Cancel answer from preApri stops the run before the remaining files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace VestCtRN
{
    internal static class Program
    {
        /// <summary>
        /// Printed to standard error by uso whenever the arguments cannot be parsed.
        /// </summary>
        private const string csUso =
            "uso: VestCtRN.exe [opzioni] file.fcn [file.fcn ...]\r\n"
            + "  -o CARTELLA           cartella di output (default: accanto a ogni file FCN)\r\n"
            + "  -classi 123456789     classi da convertire (default: tutte)\r\n"
            + "  -quote                quote (DXF 3D, Q nel nome)\r\n"
            + "  -vest                 vestizioni esplose in entita' (_ nel nome)\r\n"
            + "  -r14                  DXF R14 con hatch associativi (default R12)\r\n"
            + "  -separa               quattro DXF distinti per aree, linee, punti, testi\r\n"
            + "  -storico              layer per aggiornamento e stato\r\n"
            + "  -descrittivi          nomi dei layer descrittivi\r\n"
            + "  -nostrane             senza linee a simboli\r\n"
            + "  -tmp                  entita' in file temporanei invece che in memoria";

        [STAThread]
        internal static int Main(string[] args)
        {
            // Every option is reset to its default before parsing, so values left in the static
            // fields from any earlier use never carry over.
            FlagsConversione.gsOutputPath = "";
            // Holds every digit 0-9, so all classes are converted unless -classi replaces this
            // string.
            string lsClassi = "0123456789";
            FlagsConversione.gOpt_quote = false;
            FlagsConversione.gOpt_vest = false;
            FlagsConversione.gbR14 = 0;
            FlagsConversione.gbSeparaDXFALPT = false;
            FlagsConversione.gOpt_storicoDucj = false;
            FlagsConversione.gbOpt_LayerDescrittivi = false;
            FlagsConversione.gbOpt_NoStrane = false;
            FlagsConversione.gOptUseTmpFileStreams = false;
            List<string> lFiles = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-o":
                        // The pre-increment consumes the option's value. If the option is the last
                        // argument, there is no value, and usage is printed with exit code 2.
                        if (++i == args.Length) return uso();
                        // The path is normalised to end with the directory separator. For example,
                        // "out" becomes "out\" on Windows, while "out\" is kept unchanged.
                        FlagsConversione.gsOutputPath = args[i].EndsWith(Path.DirectorySeparatorChar.ToString()) ? args[i] : args[i] + Path.DirectorySeparatorChar;
                        break;
                    case "-classi":
                        if (++i == args.Length) return uso();
                        lsClassi = args[i];
                        break;
                    case "-quote": FlagsConversione.gOpt_quote = true; break;
                    case "-vest": FlagsConversione.gOpt_vest = true; break;
                    case "-r14": FlagsConversione.gbR14 = 1; break;
                    case "-separa": FlagsConversione.gbSeparaDXFALPT = true; break;
                    case "-storico": FlagsConversione.gOpt_storicoDucj = true; break;
                    case "-descrittivi": FlagsConversione.gbOpt_LayerDescrittivi = true; break;
                    case "-nostrane": FlagsConversione.gbOpt_NoStrane = true; break;
                    case "-tmp": FlagsConversione.gOptUseTmpFileStreams = true; break;
                    default:
                        // Any other argument starting with a dash is rejected as an unknown
                        // option. Because of this, an input file whose name begins with "-" cannot
                        // be given.
                        if (args[i].StartsWith("-")) return uso();
                        lFiles.Add(args[i]);
                        break;
                }
            }
            if (lFiles.Count == 0) return uso();
            for (int iClasse = 0; iClasse < 10; iClasse++)
            {
                // Class i is selected when its digit appears anywhere in the string. For example,
                // "-classi 315" enables classes 1, 3 and 5, and non-digit characters, order and
                // repeats have no effect.
                FlagsConversione.gbOpt_ClasseOut[iClasse] = lsClassi.IndexOf((char)('0' + iClasse)) >= 0;
            }

            Global.gResults.Clear();
            Global.strErrLog = "";
            Global.gCancelledByUser = false;
            long lTotBytes = 0;
            // Only files that exist add to the byte total passed to the progress setup. Missing
            // files still go through the loop below.
            foreach (string lFile in lFiles)
            {
                FileInfo lfi = new FileInfo(lFile);
                if (lfi.Exists) lTotBytes += lfi.Length;
            }
            // The worker is never started here: conversion runs synchronously in Main, and the
            // worker is only handed to UII for progress reporting.
            BackgroundWorker lWorker = new BackgroundWorker();
            lWorker.WorkerReportsProgress = true;
            UII.AvanzamentoInit(lWorker, lTotBytes);

            bool lbTuttiOk = true;
            foreach (string lFile in lFiles)
            {
                UII.fileIndInc();
                FCN_parser lParser = new FCN_parser(lFile);
                DialogYesNoAllresult lRes = lParser.preApri();
                // Only OK, Yes and YesAll lead to a conversion. Any other answer records the file
                // as not converted.
                if (lRes == DialogYesNoAllresult.OK || lRes == DialogYesNoAllresult.Yes || lRes == DialogYesNoAllresult.YesAll)
                {
                    tConversioneFileResult lResult = lParser.eseguiConversioneFile();
                    Global.gResults.Enqueue(lResult);
                    lbTuttiOk &= lResult.result == eConversioneResult.eOk;
                }
                else
                {
                    // Error is recorded as eAbort. Every other refusal, such as No, NoAll or
                    // Cancel, is recorded as eNonProcessato, and either case makes the exit code
                    // 1.
                    Global.gResults.Enqueue(new tConversioneFileResult { fileName = lFile, result = lRes == DialogYesNoAllresult.Error ? eConversioneResult.eAbort : eConversioneResult.eNonProcessato });
                    lbTuttiOk = false;
                    // After Cancel, the remaining files get no entry in gResults and no output
                    // line at all.
                    if (lRes == DialogYesNoAllresult.Cancel) break;
                }
            }

            foreach (tConversioneFileResult r in Global.gResults)
            {
                Console.WriteLine(r.fileName + " : " + r.result + ", avvisi " + r.numWarnings + ", righe FCN lette " + r.numFCN_righeLette);
            }
            Console.WriteLine(Global.strErrLog);
            return lbTuttiOk ? 0 : 1;
        }

        private static int uso()
        {
            Console.Error.WriteLine(csUso);
            return 2;
        }
    }
}
