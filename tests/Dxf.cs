/*
 * Test helpers that parse an ASCII DXF file into a flat list of objects and run Program.Main into
 * a new temporary folder. Dxf reads the file as code/value line pairs, starting an Ent at each
 * group 0 and attaching the following pairs to it. Conversione creates the folder when
 * constructed, passes it with -o, and on Dispose resets the static overwrite flags and deletes the
 * folder. The assembly attribute turns off parallel xUnit runs, because the converter works
 * through static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using VestCtRN;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VestCtRN.Tests
{
    // un oggetto DXF (voce di tabella o entita'): il tipo dopo il gruppo 0 e le coppie codice/valore che seguono
    public class Ent
    {
        public string tipo;
        public List<string[]> g = new List<string[]>();
        /// <summary>
        /// Returns the first value for the code, or null when it is absent. With repeated codes
        /// such as the 10/20 pairs of a HATCH, only the first pair is seen.
        /// </summary>
        public string this[string codice] { get { return g.Where(p => p[0] == codice).Select(p => p[1]).FirstOrDefault(); } }
        /// <summary>
        /// Uses the invariant culture to match the dot decimals of DXF. A missing code gives null,
        /// which double.Parse rejects with an exception.
        /// </summary>
        public double D(string codice) { return double.Parse(this[codice], System.Globalization.CultureInfo.InvariantCulture); }
    }

    public class Dxf
    {
        public List<Ent> e = new List<Ent>();

        public Dxf(string aFile)
        {
            string[] r = File.ReadAllLines(aFile, Encoding.GetEncoding(1252));
            // The last line must be EOF, so a truncated output fails here.
            Assert.Equal("EOF", r[r.Length - 1]);
            Ent cur = null;
            // Reads two lines at a time and trims both, since DXF group codes may be padded. Pairs
            // that come before the first group 0 are dropped.
            for (int i = 0; i + 1 < r.Length; i += 2)
            {
                if (r[i].Trim() == "0") { cur = new Ent { tipo = r[i + 1].Trim() }; e.Add(cur); }
                else if (cur != null) cur.g.Add(new[] { r[i].Trim(), r[i + 1].Trim() });
            }
        }

        public IEnumerable<Ent> Di(string tipo, string layer = null) { return e.Where(x => x.tipo == tipo && (layer == null || x["8"] == layer)); }
        public List<string> Layers { get { return Di("LAYER").Select(x => x["2"]).ToList(); } }

        // vertici di ogni POLYLINE del layer
        public List<List<Ent>> Polilinee(string layer)
        {
            List<List<Ent>> l = new List<List<Ent>>();
            for (int i = 0; i < e.Count; i++)
            {
                if (e[i].tipo != "POLYLINE" || e[i]["8"] != layer) continue;
                List<Ent> v = new List<Ent>();
                // Collects the VERTEX entities that directly follow the POLYLINE and stops at the
                // first other entity. The outer i++ then resumes after that entity.
                for (i++; e[i].tipo == "VERTEX"; i++) v.Add(e[i]);
                l.Add(v);
            }
            return l;
        }
    }

    // converte i fogli di esempio con Program, come da riga di comando, in una cartella di output nuova
    public class Conversione : IDisposable
    {
        /// <summary>
        /// A GUID-based name gives each test instance its own folder. xUnit creates a new instance
        /// for every test.
        /// </summary>
        public string outDir = Path.Combine(Path.GetTempPath(), "vestctrn_test_" + Guid.NewGuid().ToString("N"));
        public const string F5000 = "C066150.fcn", F25000 = "T250663.fcn";

        public Conversione() { Directory.CreateDirectory(outDir); }

        public int Esegui(params string[] args)
        {
            string lDir = AppDomain.CurrentDomain.BaseDirectory;
            // A .fcn name is joined to the test binary folder. Path.Combine returns an already
            // absolute second path unchanged, so files made by Fcn pass through as they are.
            return Program.Main(new[] { "-o", outDir }.Concat(args.Select(a => a.EndsWith(".fcn") ? Path.Combine(lDir, a) : a)).ToArray());
        }

        public Dxf Leggi(string aNome) { return new Dxf(Path.Combine(outDir, aNome)); }

        // scrive nella cartella di output un foglio FCN fatto a mano e ne rende il percorso
        public string Fcn(string aNome, params string[] aRighe)
        {
            string lFile = Path.Combine(outDir, aNome);
            // CRLF line ends, one after the last record as well, in code page 1252.
            File.WriteAllText(lFile, string.Join("\r\n", aRighe) + "\r\n", Encoding.GetEncoding(1252));
            return lFile;
        }

        public void Dispose()
        {
            FlagsConversione.gbOverwriteAll = false;
            FlagsConversione.gbOverwriteNone = false;
            Directory.Delete(outDir, true);
        }
    }
}
