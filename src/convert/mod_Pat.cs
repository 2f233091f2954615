/*
 * Loads the hatch patterns of a CAD .pat file and writes DXF R14 HATCH entities that use them.
 * PatInput must run first: it refills gPats, and the positions in that list are what dxf_hatch's
 * iPat selects and what gNORLEBEXPatInd stores. dxf_hatch takes its handles and its output buffer
 * from the DXF_writer given to the constructor. It writes group-code text straight into that
 * buffer, turning each pattern row into drawing coordinates through the requested origin, angle
 * and scale. The pattern whose position sits in gNORLEBEXPatInd[0] is written as a solid fill.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VestCtRN
{
    class Pat
    {
        internal class tipoPat
        {   //*NOME, descrizione
            internal string nom;
            internal string descr;
            //righe di definizione: angolo, x-origine, y-origine, delta-x, delta-y [, tratto ...]
            internal List<double[]> righe = new List<double[]>();
        }

        internal List<tipoPat> gPats = new List<tipoPat>();
        /// <summary>
        /// Position of the last pattern in gPats after a successful PatInput, or -1 when none is
        /// loaded. A failed load leaves this unchanged, although gPats may by then be cleared or
        /// only partly filled.
        /// </summary>
        internal int giLastPat = -1;
        //per ogni indice di campitura di Param (gArea_PatIndInd) la posizione del pattern in gPats, da FCN_parser.initNORLEBEX_grafismi:
        //il numero del pattern sono gli ultimi tre caratteri del nome (FVG05nnn, FVG25nnn); 0 e' la campitura piena
        internal int[] gNORLEBEXPatInd = new int[41];
        private DXF_writer _DXF_writer;

        internal Pat(DXF_writer aDXF_writer)
        {
            _DXF_writer = aDXF_writer;
        }

        internal void PatInput(string filePatNom)
        { //carica in gPats le campiture del file .pat di CAD
            StreamReader re = null;
            // Stays -1 if the file cannot be opened, so the error log then reports row -1. Once
            // reading starts it counts every physical line, skipped ones included, so logged rows
            // match the file's own numbering.
            int RowCount = -1;
            try
            {
                gPats.Clear();
                re = new StreamReader(filePatNom, Global.gEncoding);
                RowCount = 0;
                tipoPat pat1 = null;
                while (!re.EndOfStream)
                {
                    RowCount++;
                    string row = re.ReadLine().Trim();
                    // The line is trimmed first, so indented comments and lines holding only
                    // spaces are skipped as well.
                    if (row.StartsWith(";") || row == "")
                        continue;
                    string[] s = Global.SplitA(row, ",");
                    // Example: '*ABC, bricks' starts pattern ABC with description 'bricks'. Every
                    // following row up to the next '*' belongs to it.
                    if (row[0] == '*')
                    {//nuova campitura
                        pat1 = new tipoPat();
                        pat1.nom = s[0].Substring(1).Trim();
                        pat1.descr = s.Length > 1 ? s[1].Trim() : "";
                        gPats.Add(pat1);
                    }
                    else if (pat1 == null)
                    {
                        // A definition row that comes before any header is only logged and
                        // dropped; it does not stop the load.
                        Global.strErrLog += "\r\nignoro riga di campitura (campitura non iniziata) caricando " + filePatNom + " alla riga " + RowCount;
                    }
                    else
                    {
                        double[] riga = new double[s.Length];
                        for (int i = 0; i < s.Length; i++)
                        {
                            // Each comma field becomes one number, so a row keeps as many values
                            // as its file line has fields.
                            riga[i] = Global.ParseDouble(s[i]);
                        }
                        pat1.righe.Add(riga);
                    }
                }
                giLastPat = gPats.Count - 1;
            }
            catch (Exception err)
            {
                Global.strErrLog += "\r\neccezione " + err.Message + " caricando " + filePatNom + " alla riga " + RowCount;
                // The error is logged together with its row number and then passed on to the
                // caller.
                throw err;
            }
            finally
            {
                if (re != null)
                    re.Close();
            }
        }

        //HATCH R14 associativo alla polilinea di bordo; riserva e restituisce gli handle di polilinea e hatch
        internal void dxf_hatch(int n, ref Geom.poligonale[] p, string la, out long outACADHandlePline, out long outACADHandleHatch,
            int iPat, double xOrigine, double yOrigine, double scala, double angolo, double xSeme, double ySeme)
        {
            // Both handles are reserved before any text is written, the polyline's first. The
            // HATCH refers to that polyline through group 330, and the R14 test expects the
            // polyline to refer back to this hatch.
            outACADHandlePline = _DXF_writer.nextProgEntNum();
            outACADHandleHatch = _DXF_writer.nextProgEntNum();
            tipoPat pat = gPats[iPat];
            // The pattern whose position is stored in gNORLEBEXPatInd[0] is written as the
            // predefined SOLID fill, and its own rows are not used.
            bool bPiena = iPat == gNORLEBEXPatInd[0];
            IWriter lsbr = _DXF_writer.getEntityStringBuilder('A');
            lsbr.Append("0\r\nHATCH\r\n5\r\n");
            lsbr.Append(outACADHandleHatch.ToString("X"));
            lsbr.Append("\r\n100\r\nAcDbEntity\r\n8\r\n");
            lsbr.Append(la);
            lsbr.Append("\r\n100\r\nAcDbHatch\r\n10\r\n0\r\n20\r\n0\r\n30\r\n0\r\n210\r\n0\r\n220\r\n0\r\n230\r\n1\r\n2\r\n");
            lsbr.Append(bPiena ? "SOLID" : pat.nom);
            lsbr.Append(bPiena ? "\r\n70\r\n1" : "\r\n70\r\n0");
            //un solo percorso di bordo: polilinea esterna chiusa, associata alla polilinea dell'area
            lsbr.Append("\r\n71\r\n1\r\n91\r\n1\r\n92\r\n3\r\n72\r\n0\r\n73\r\n1\r\n93\r\n");
            // Vertices are taken from p[1] to p[n-1], so n-1 of them are counted and p[0] is never
            // written. For example, n = 5 gives 4 boundary vertices.
            lsbr.Append((n - 1).ToString());
            lsbr.Append("\r\n");
            for (int i = 1; i < n; i++)
            {
                _DXF_writer.dxf_printTagValue(lsbr, "10", _DXF_writer.intlFormat(p[i].X, "########0.##"));
                _DXF_writer.dxf_printTagValue(lsbr, "20", _DXF_writer.intlFormat(p[i].Y, "########0.##"));
            }
            // Groups 97 and 330 link the path to its single source object, the boundary polyline.
            // Groups 75 and 76 follow: hatch style 0, then pattern type 1 (predefined) for solid
            // or 2 (custom) for a .pat pattern.
            lsbr.Append("97\r\n1\r\n330\r\n");
            lsbr.Append(outACADHandlePline.ToString("X"));
            lsbr.Append("\r\n75\r\n0\r\n76\r\n");
            if (bPiena)
            {
                lsbr.Append("1\r\n");
            }
            else
            {
                // angolo arrives in radians, but DXF expects degrees for both the overall angle
                // (52) and each line angle (53).
                double angoloGradi = angolo * 180.0 / Math.PI;
                double cosA = Math.Cos(angolo), sinA = Math.Sin(angolo);
                lsbr.Append("2\r\n");
                _DXF_writer.dxf_printTagValue(lsbr, "52", _DXF_writer.intlFormat(angoloGradi, "##0.####"));
                _DXF_writer.dxf_printTagValue(lsbr, "41", _DXF_writer.intlFormat(scala, "##0.####"));
                _DXF_writer.dxf_printTagValue(lsbr, "77", "0");
                _DXF_writer.dxf_printTagValue(lsbr, "78", pat.righe.Count.ToString());
                foreach (double[] r in pat.righe)
                {//righe del pattern ruotate e scalate nel disegno: base dall'origine, offset nella direzione della riga
                    // Worked example: row 45,0,0,0,2.5 with angolo 0 and scala 1 gives 53 = 45, a
                    // base point at the origin, and offset 45/46 = (-1.7678, 1.7678). That offset
                    // is the 2.5 spacing turned by the row's own angle. Each row therefore needs
                    // at least five numbers.
                    double angRiga = r[0] * Math.PI / 180.0 + angolo;
                    double cosR = Math.Cos(angRiga), sinR = Math.Sin(angRiga);
                    _DXF_writer.dxf_printTagValue(lsbr, "53", _DXF_writer.intlFormat(r[0] + angoloGradi, "##0.####"));
                    _DXF_writer.dxf_printTagValue(lsbr, "43", _DXF_writer.intlFormat(xOrigine + scala * (r[1] * cosA - r[2] * sinA), "########0.####"));
                    _DXF_writer.dxf_printTagValue(lsbr, "44", _DXF_writer.intlFormat(yOrigine + scala * (r[1] * sinA + r[2] * cosA), "########0.####"));
                    _DXF_writer.dxf_printTagValue(lsbr, "45", _DXF_writer.intlFormat(scala * (r[3] * cosR - r[4] * sinR), "##0.####"));
                    _DXF_writer.dxf_printTagValue(lsbr, "46", _DXF_writer.intlFormat(scala * (r[3] * sinR + r[4] * cosR), "##0.####"));
                    // Values after the fifth are dash lengths. Their count goes into 79, and each
                    // one is scaled and written as a group 49.
                    _DXF_writer.dxf_printTagValue(lsbr, "79", (r.Length - 5).ToString());
                    for (int i = 5; i < r.Length; i++)
                    {
                        _DXF_writer.dxf_printTagValue(lsbr, "49", _DXF_writer.intlFormat(scala * r[i], "##0.####"));
                    }
                }
            }
            // A single seed point ends what this method writes. Coordinates use two decimals, as
            // in the boundary, while pattern values use four.
            lsbr.Append("98\r\n1\r\n");
            _DXF_writer.dxf_printTagValue(lsbr, "10", _DXF_writer.intlFormat(xSeme, "########0.##"));
            _DXF_writer.dxf_printTagValue(lsbr, "20", _DXF_writer.intlFormat(ySeme, "########0.##"));
        }
    }
}
