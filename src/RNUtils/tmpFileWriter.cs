/*
 * Writes appended text straight into a file at the given path using Global.gEncoding, overwriting
 * any existing file. The first write-out closes the writer and reads the file back, after which
 * Append fails because _sw is null, so every Append must come first. Dispose closes the writer if
 * it is still open and deletes the file.
 */
using System.IO;

namespace VestCtRN {
   // testo scritto direttamente in un file temporaneo, cancellato da Dispose
   internal class tmpFileWriter : IWriter {
      private string _filePathNom;
      private StreamWriter _sw;

      internal tmpFileWriter(string aFilePathNom) {
         _filePathNom = aFilePathNom;
         _sw = new StreamWriter(aFilePathNom, false, Global.gEncoding);
         }

      public void Append(string value) {
         _sw.Write(value);
         }

      /// <summary>
      /// Closing the writer first flushes its pending text, so the reader sees the whole file.
      /// Later calls reopen the file for reading again.
      /// </summary>
      private StreamReader rileggi() {
         if(_sw != null) {
            _sw.Close();
            _sw = null;
            }
         return new StreamReader(_filePathNom, Global.gEncoding);
         }

      public bool writeToFileStream(StreamWriter aw) {
         using(StreamReader r = rileggi()) {
            char[] buf = new char[65536];
            int n;
            // Copies in 65,536-character chunks so the file is never held in memory as a whole.
            // The four-writer variant below, by contrast, reads it into one string.
            while((n = r.Read(buf, 0, buf.Length)) > 0) { aw.Write(buf, 0, n); }
            }
         return true;
         }

      public bool writeTo4writers(IWriter aw1, IWriter aw2, IWriter aw3, IWriter aw4) {
         string s;
         using(StreamReader r = rileggi()) { s = r.ReadToEnd(); }
         aw1.Append(s);
         aw2.Append(s);
         aw3.Append(s);
         aw4.Append(s);
         return true;
         }

      public void Dispose() {
         if(_sw != null) {
            _sw.Close();
            _sw = null;
            }
         File.Delete(_filePathNom);
         }
      }
   }
