/*
 * Runs the whole converter through Program.Main, on the sample sheets and on hand-written FCN
 * sheets, then checks the DXF, the log and the result records it produces. Each test inherits its
 * own temporary output folder from Conversione and reads the output back through Dxf. The tests
 * expect Global.gResults to hold exactly one record after a single-sheet run.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace VestCtRN.Tests
{
    public class ConversioneTest : Conversione
    {
        [Fact]
        public void Foglio5000_LayerPolilineeSimboloTesto()
        {
            // Esegui returns the exit code of Main, and 0 means the sheet converted. Input
            // C066150.fcn is expected to produce 066150aS.dxf.
            Assert.Equal(0, Esegui(F5000));
            Dxf d = Leggi("066150aS.dxf");
            // An ordinal sort makes the check independent of the order of the LAYER table. The
            // X-prefixed layers carry the fills and decorations of the matching base layer, such
            // as SOLIDs on X4A000ED and LINEs on X7L000MD.
            Assert.Equal(new[] { "0", "1L000CA", "2A000SE", "2P000FO", "3A000VI", "4A000ED", "4T000EF", "5L000SP", "5L000ST", "7L000MD", "X2A000SE", "X3A000VI", "X4A000ED", "X7L000MD" },
                d.Layers.OrderBy(x => x, System.StringComparer.Ordinal));
            var edificio = d.Polilinee("4A000ED").Single();
            Assert.Equal(7, edificio.Count);
            Assert.Equal(new[] { 2380020.0, 5100010.0 }, new[] { edificio[2].D("10"), edificio[2].D("20") });
            // Polyline flag 129 is 1 (closed) plus 128 (linetype pattern continuous across
            // vertices).
            Assert.Equal("129", d.Di("POLYLINE", "4A000ED").Single()["70"]);
            // la strada con due vertici nascosti esce in due tratti visibili; la linea cancellata (C) manca
            Assert.Equal(new[] { 2, 3 }, d.Polilinee("5L000SP").Select(p => p.Count));
            // No vertex of the deleted line, which lies at y 5100200, may reach the output.
            Assert.DoesNotContain(d.Di("VERTEX"), v => v.D("20") == 5100200.0);
            Ent simbolo = d.Di("INSERT", "2P000FO").Single();
            // The block name equals the layer name; coordinates come out as whole numbers and the
            // rotation is 45.
            Assert.Equal(new[] { "2P000FO", "2380100", "5100100", "45" }, new[] { simbolo["2"], simbolo["10"], simbolo["20"], simbolo["50"] });
            Ent testo = d.Di("TEXT", "4T000EF").Single();
            // Text height 9, rotation 45 and style CTRN, which is the 5000-scale style (the 25000
            // sheet uses CTRN1).
            Assert.Equal(new[] { "CASA ROSSA", "9", "45", "CTRN", "2380005" }, new[] { testo["1"], testo["40"], testo["50"], testo["7"], testo["10"] });
            Assert.Equal("2P000FO", d.Di("BLOCK").Single(b => b["2"] == "2P000FO")["8"]);
        }

        [Fact]
        public void Foglio25000_NomeQuadranteEClassiALettere()
        {
            Assert.Equal(0, Esegui(F25000));
            Dxf d = Leggi("066aSOS.dxf");
            // On the 25000 sheet the class digit becomes a letter (4 becomes D, as in DA222ED) and
            // 222 takes the place of 000. An optional X prefix is allowed.
            Assert.All(d.Layers.Where(l => l != "0"), l => Assert.Matches("^X?[A-I][ALPT]222[A-Z]{2}$", l));
            Assert.Contains("DA222ED", d.Layers);
            Assert.Equal("CTRN1", d.Di("TEXT", "DT222EF").Single()["7"]);
            Assert.Equal("BP222FO", d.Di("INSERT", "BP222FO").Single()["2"]);
            // la roccia e' tratteggiata con linee del tipo linea che la tabella LTYPE definisce
            Assert.Equal("FVG25167", d.Di("LINE", "XAA222RO").First()["6"]);
            Assert.Contains("FVG25167", d.Di("LTYPE").Select(t => t["2"]));
        }

        [Fact]
        public void RecordErrato_ContatoNelLogEFoglioConvertito()
        {
            Assert.Equal(0, Esegui(F5000));
            tConversioneFileResult r = Global.gResults.Single();
            Assert.Equal(eConversioneResult.eOk, r.result);
            Assert.Equal(1, r.numWarnings);
            // All 42 records are counted as read, the bad one included. It raises one warning, yet
            // the sheet still ends as eOk.
            Assert.Equal(42, r.numFCN_righeLette);
            Assert.Contains("codice non ammesso per linea : 62", File.ReadAllText(Path.Combine(outDir, "066150aS.log")));
            // The wall whose line had the rejected code is still drawn, with 4 vertices.
            Assert.Equal(4, Leggi("066150aS.dxf").Polilinee("7L000MD").Single().Count);
        }

        [Fact]
        public void VerticeConCodiceDiTestoEPuntoInUltimaRiga_FoglioConvertito()
        {
            // il vertice con codice 81 salta le righe del suo testo; il punto letto in anticipo come ultima riga si converte
            Assert.Equal(0, Esegui(Fcn("C066153.fcn",
                "5L000SPV038000500 10003000 015000 81 00", "100100000000000000005000000000", "CASA ROSSA",
                "2P000FOV038010000 10010000 015000 11 00", "2P000FOV038020000 10020000 015000 11 00")));
            Assert.Equal(1, Global.gResults.Single().numWarnings);
            // Both points come out in reading order, including the one read ahead as the last line
            // of the file.
            Assert.Equal(new[] { "5100100", "5100200" }, Leggi("066153aS.dxf").Di("INSERT", "2P000FO").Select(i => i["20"]));
        }

        [Fact]
        public void CondottaForzataConTrattoNascosto_SagomaDeiSoliTrattiVisibili()
        {
            // The third record has a blank where the others have V. Codes 21, 22 and 23 mark the
            // start, middle and end of the line.
            Assert.Equal(0, Esegui(Fcn("C066152.fcn",
                "6L000CFV038000000 10005000 015000 21 00", "6L000CFV038002000 10005000 015000 22 00", "6L000CF 038004000 10005000 015000 22 00",
                "6L000CFV038006000 10005000 015000 22 00", "6L000CFV038008000 10005000 015000 23 00")));
            Dxf d = Leggi("066152aS.dxf");
            Assert.Equal(new[] { 2, 3 }, d.Polilinee("6L000CF").Select(p => p.Count));
            // The X-layer outline follows only the visible pieces, two polylines for each: 2, 2
            // for the first piece and 3, 3 for the second.
            Assert.Equal(new[] { 2, 2, 3, 3 }, d.Polilinee("X6L000CF").Select(p => p.Count));
        }

        [Fact]
        public void DueScaleInUnaCorsa_OgniFoglioComeDaSolo()
        {
            // Converting both sheets in one run must give the 25000 file byte for byte as a run on
            // its own does, so no state carries over from one sheet to the next.
            Assert.Equal(0, Esegui(F5000, F25000));
            using (Conversione solo = new Conversione())
            {
                Assert.Equal(0, solo.Esegui(F25000));
                Assert.Equal(File.ReadAllBytes(Path.Combine(solo.outDir, "066aSOS.dxf")), File.ReadAllBytes(Path.Combine(outDir, "066aSOS.dxf")));
            }
            // A 5000-scale linetype must not leak into the 25000 file's LTYPE table.
            Assert.DoesNotContain("FVG25001", Leggi("066aSOS.dxf").Di("LTYPE").Select(t => t["2"]));
        }

        [Fact]
        public void SenzaFileOOpzioneIgnota_Uso()
        {
            // Exit code 2 covers an option with no file, an unknown option, and -o with no folder
            // after it.
            Assert.Equal(2, Program.Main(new[] { "-quote" }));
            Assert.Equal(2, Program.Main(new[] { "-x", "a.fcn" }));
            Assert.Equal(2, Program.Main(new[] { "a.fcn", "-o" }));
        }

        [Fact]
        public void FileEsistente_SovrascriviTuttiONessuno()
        {
            Assert.Equal(0, Esegui(F5000));
            string lDxf = Path.Combine(outDir, "066150aS.dxf");
            File.WriteAllText(lDxf, "vecchio");
            // The flag is set directly, with no prompt. Exit code 1 and eNonProcessato mean the
            // existing file was left as it was.
            FlagsConversione.gbOverwriteNone = true;
            Assert.Equal(1, Esegui(F5000));
            Assert.Equal(eConversioneResult.eNonProcessato, Global.gResults.Single().result);
            Assert.Equal("vecchio", File.ReadAllText(lDxf));
            FlagsConversione.gbOverwriteNone = false;
            // With gbOverwriteAll the same run replaces the file. Dispose resets both flags for
            // the next test.
            FlagsConversione.gbOverwriteAll = true;
            Assert.Equal(0, Esegui(F5000));
            Assert.NotEqual("vecchio", File.ReadAllText(lDxf));
        }
    }
}
