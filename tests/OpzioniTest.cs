/*
 * Checks the converter's command-line options on the sample 5000 and 25000 sheets, and exercises
 * mixedWriter directly. Each test runs Main through Esegui into its own folder and inspects the
 * output with Dxf. The checks cover file names changed by an option (aQ, _S, _A_/_L_/_P_/_T_),
 * layer names, entity types and counts, handles and header values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace VestCtRN.Tests
{
    public class OpzioniTest : Conversione
    {
        [Fact]
        public void Quote_AltezzeEQNelNome()
        {
            // With -quote the name ends in Q. The contour polyline carries elevation 155 in group
            // 30 and so does every vertex, while the symbol insert gets z 150.
            Assert.Equal(0, Esegui("-quote", F5000));
            Dxf d = Leggi("066150aQ.dxf");
            Assert.Equal("155", d.Di("POLYLINE", "1L000CA").Single()["30"]);
            Assert.All(d.Polilinee("1L000CA").Single(), v => Assert.Equal("155", v["30"]));
            Assert.Equal("150", d.Di("INSERT", "2P000FO").Single()["30"]);
        }

        [Fact]
        public void Vest_TrattiESimboliComeLinee()
        {
            // With -vest the dashes are drawn as LINE entities instead of a POLYLINE, so the layer
            // linetype is CONTINUOUS. The wall symbols become 9 lines.
            Assert.Equal(0, Esegui("-vest", F5000));
            Dxf d = Leggi("066150_S.dxf");
            Assert.Empty(d.Di("POLYLINE", "1L000CA"));
            Assert.True(d.Di("LINE", "1L000CA").Count() > 10);
            Assert.Equal("CONTINUOUS", d.Di("LAYER").Single(l => l["2"] == "1L000CA")["6"]);
            Assert.Equal(9, d.Di("LINE", "X7L000MD").Count());
            // sulla spline raffittita i tratti (5 m) avanzano lungo la linea e non ne escono
            Assert.Equal(0, Esegui("-vest", Fcn("C066151.fcn", "1L000CAV038000000 10005000 015500 31 00", "1L000CAV038002000 10006000 015500 32 00",
                "1L000CAV038004000 10005000 015500 32 00", "1L000CAV038006000 10006000 015500 32 00", "1L000CAV038008000 10005000 015500 33 00")));
            // Each dash must run left to right, stop before the last vertex at x 2380080, and be
            // no longer than 5 m plus a small tolerance.
            Assert.All(Leggi("066151_S.dxf").Di("LINE", "1L000CA"), l => Assert.True(l.D("10") <= l.D("11") && l.D("11") <= 2380080
                && Math.Sqrt(Math.Pow(l.D("11") - l.D("10"), 2) + Math.Pow(l.D("21") - l.D("20"), 2)) <= 5.001, l["10"] + " " + l["11"]));
        }

        [Fact]
        public void Separa_QuattroDxfCompleti()
        {
            // With -separa the combined file is absent. Each of the four files is a complete DXF
            // with all four sections and the same layer table as the _A_ file.
            Assert.Equal(0, Esegui("-separa", F5000));
            Assert.False(File.Exists(Path.Combine(outDir, "066150aS.dxf")));
            Dxf a = Leggi("066150aS_A_.dxf"), l = Leggi("066150aS_L_.dxf"), p = Leggi("066150aS_P_.dxf"), t = Leggi("066150aS_T_.dxf");
            foreach (Dxf d in new[] { a, l, p, t })
            {
                Assert.Equal(new[] { "HEADER", "TABLES", "BLOCKS", "ENTITIES" }, d.Di("SECTION").Select(s => s["2"]));
                Assert.Equal(d.Layers, a.Layers);
            }
            // The _A_ file holds the areas (4 SOLIDs, 3 polylines), _L_ the lines, _P_ the symbol
            // insert, and _T_ the text with no polylines.
            Assert.Equal(4, a.Di("SOLID").Count());
            Assert.Equal(3, a.Di("POLYLINE").Count());
            Assert.Equal(5, l.Di("POLYLINE").Count());
            Assert.Equal("2P000FO", p.Di("INSERT").Single()["8"]);
            Assert.Equal("CASA ROSSA", t.Di("TEXT").Single()["1"]);
            Assert.Empty(t.Di("POLYLINE"));
        }

        [Fact]
        public void Storico_LayerPerAggiornamentoEStato()
        {
            Assert.Equal(0, Esegui("-storico", F5000));
            Dxf d = Leggi("066150aS.dxf");
            // With -storico the layer names change (2P05NFO, 5L00CST).
            Assert.Single(d.Di("INSERT", "2P05NFO"));
            Assert.Single(d.Polilinee("5L00CST"));
            // In DXF a negative layer color means the layer is off.
            Assert.StartsWith("-", d.Di("LAYER").Single(l => l["2"] == "5L00CST")["62"]);
        }

        [Fact]
        public void Descrittivi_NomiDeiLayer()
        {
            Assert.Equal(0, Esegui("-descrittivi", F5000));
            Dxf d = Leggi("066150aS.dxf");
            // With -descrittivi a description is appended to the code in each layer name.
            Assert.Single(d.Polilinee("4A000ED_Edif_civile"));
            Assert.Single(d.Di("INSERT", "2P000FO_fontana"));
            Assert.Contains("X7L000MD_muro_muratura", d.Layers);
        }

        [Fact]
        public void NoStrane_MuroSenzaSimboli()
        {
            Assert.Equal(0, Esegui("-nostrane", F5000));
            Dxf d = Leggi("066150aS.dxf");
            // With -nostrane the wall keeps its polyline but gets no symbol lines on X7L000MD.
            Assert.Empty(d.Di("LINE", "X7L000MD"));
            Assert.Single(d.Polilinee("7L000MD"));
        }

        [Fact]
        public void Classi_LeEscluseMancanoMaISimboliRestano()
        {
            // -classi 13456 leaves out classes 2 and 7.
            Assert.Equal(0, Esegui("-classi", "13456", F5000));
            Dxf d = Leggi("066150aS.dxf");
            // The test matches by substring, so X layers of the excluded classes must be gone as
            // well. The class-2 symbol is checked separately below.
            Assert.DoesNotContain(d.e, x => x["8"] != null && (x["8"].Contains("2A000SE") || x["8"].Contains("7L000MD")));
            Assert.Single(d.Polilinee("4A000ED"));
            Assert.Single(d.Di("INSERT", "2P000FO"));
        }

        [Fact]
        public void Tmp_StessiByteENessunFileTemporaneo()
        {
            // Counts the VestCN*.tmp files already in the system temp folder, so the run can be
            // checked for leftovers.
            int lTmpPrima = Directory.GetFiles(Path.GetTempPath(), "VestCN*.tmp").Length;
            // Runs once without and once with -separa. Each round stores the in-memory output as
            // reference bytes.
            foreach (string[] sw in new[] { new string[0], new[] { "-separa" } })
            {
                Assert.Equal(0, Esegui(sw.Concat(new[] { F5000, F25000 }).ToArray()));
                string[] lAttesi = Directory.GetFiles(outDir, "*.dxf").OrderBy(f => f).ToArray();
                byte[][] lMemoria = lAttesi.Select(File.ReadAllBytes).ToArray();
                foreach (string f in lAttesi) File.Delete(f);
                // The -tmp run must produce the same file names and bytes as the reference, and
                // must leave no .tmp file in the output folder.
                Assert.Equal(0, Esegui(sw.Concat(new[] { "-tmp", F5000, F25000 }).ToArray()));
                Assert.Equal(lAttesi, Directory.GetFiles(outDir, "*.dxf").OrderBy(f => f));
                Assert.Equal(lMemoria, lAttesi.Select(File.ReadAllBytes).ToArray());
                Assert.Empty(Directory.GetFiles(outDir, "*.tmp"));
                foreach (string f in lAttesi) File.Delete(f);
            }
            Assert.Equal(lTmpPrima, Directory.GetFiles(Path.GetTempPath(), "VestCN*.tmp").Length);
        }

        [Fact]
        public void MixedWriter_TestoGrandeNelFileTemporaneoPoiCancellato()
        {
            string lTmp = Path.Combine(outDir, "misto.tmp"), lOut = Path.Combine(outDir, "misto.txt");
            // 1100 lines of about 1000 characters each, each ending in a non-ASCII à, to test the
            // encoding round trip. The temp file is expected to exist once all lines are appended.
            string[] lRighe = Enumerable.Range(0, 1100).Select(i => i + new string('x', 1000) + "à\r\n").ToArray();
            mixedWriter m = new mixedWriter(lTmp);
            foreach (string r in lRighe) m.Append(r);
            Assert.True(File.Exists(lTmp));
            // writeToFileStream reports success. Dispose must then delete the temp file, which is
            // checked after the content comparison.
            using (StreamWriter sw = new StreamWriter(lOut, false, Global.gEncoding)) Assert.True(m.writeToFileStream(sw));
            m.Dispose();
            Assert.Equal(string.Concat(lRighe), File.ReadAllText(lOut, Global.gEncoding));
            Assert.False(File.Exists(lTmp));
        }

        [Fact]
        public void R14_HatchAssociativoConIlSuoPattern()
        {
            Assert.Equal(0, Esegui("-r14", F5000));
            Dxf d = Leggi("066150aS.dxf");
            // The first SECTION is the header, and its first group 1 holds the version string
            // AC1014.
            Assert.Equal("AC1014", d.e.First(x => x.tipo == "SECTION").g.First(p => p[0] == "1")[1]);
            Ent h = d.Di("HATCH", "X2A000SE").Single();
            Ent bordo = d.Di("POLYLINE", "2A000SE").Single();
            // The hatch's 330 names the border polyline, and the polyline's 330 names the hatch
            // back.
            Assert.Equal(bordo["5"], h["330"]);
            Assert.Equal(h["5"], bordo["330"]);
            // Pattern FVG05003, not solid (70 = 0), associative (71 = 1), with a 4-vertex
            // boundary. The first row is at 45 degrees with its offset turned to (-1.7678,
            // 1.7678).
            Assert.Equal(new[] { "FVG05003", "0", "1", "4", "45", "-1.7678", "1.7678" }, new[] { h["2"], h["70"], h["71"], h["93"], h["53"], h["45"], h["46"] });
            Ent pieno = d.Di("HATCH", "X4A000ED").Single();
            // The building fill is a SOLID hatch with 70 = 1 and 6 vertices. No SOLID entities
            // remain, because R14 writes the fills as hatches.
            Assert.Equal(new[] { "SOLID", "1", "6" }, new[] { pieno["2"], pieno["70"], pieno["93"] });
            Assert.Empty(d.Di("SOLID"));
            // handle esadecimali, tutti diversi e sotto $HANDSEED, compresi quelli della sezione OBJECTS
            List<string[]> testa = d.e.First(x => x.tipo == "SECTION").g;
            // The value of $HANDSEED sits in the pair after its name and is parsed as hexadecimal.
            int seme = Convert.ToInt32(testa[testa.FindIndex(p => p[1] == "$HANDSEED") + 1][1], 16);
            List<int> handle = d.e.Where(x => x.tipo != "SECTION" && x["5"] != null).Select(x => Convert.ToInt32(x["5"], 16)).ToList();
            Assert.Equal(handle.Count, handle.Distinct().Count());
            Assert.All(handle, n => Assert.True(n < seme));
        }

        [Fact]
        public void EdificioConcavo_SolidiCheNeSommanoLArea()
        {
            Assert.Equal(0, Esegui(F5000));
            // Each SOLID is measured as the triangle on its corners 10/20, 11/21 and 12/22, with
            // area equal to half the absolute cross product. The sum must equal the building's 300
            // square metres to 6 decimals.
            double area = Leggi("066150aS.dxf").Di("SOLID", "X4A000ED").Sum(s =>
                Math.Abs((s.D("11") - s.D("10")) * (s.D("22") - s.D("20")) - (s.D("21") - s.D("20")) * (s.D("12") - s.D("10"))) / 2);
            Assert.Equal(300.0, area, 6);
            // The log must not contain a "campitura piena" message for this sheet.
            Assert.DoesNotContain("campitura piena", File.ReadAllText(Path.Combine(outDir, "066150aS.log")));
        }
    }
}
