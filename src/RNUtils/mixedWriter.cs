/*
 * Buffers text like MemoryWriter, but whenever the buffer reaches 1 << 20 (1,048,576) characters,
 * its contents move to a tmpFileWriter created on first need at the given path, and the buffer is
 * emptied. Output sends the temporary file's contents first and then the in-memory remainder, so
 * the original append order is kept.
 */
using System.IO;

namespace VestCtRN {
   // testo in memoria, spostato nel suo file temporaneo quando diventa grande
   internal class mixedWriter : MemoryWriter {
      private const int ciMaxCaratteriInMemoria = 1 << 20;
      private string _filePathNom;
      private tmpFileWriter _tmp;

      internal mixedWriter(string aFilePathNom) { _filePathNom = aFilePathNom; }

      public override void Append(string value) {
         base.Append(value);
         // The check runs after each append. For example, 1,048,000 buffered characters plus a
         // 1,000-character value give 1,049,000, so everything is flushed and the buffer drops to
         // 0.
         if(_sb.Length >= ciMaxCaratteriInMemoria) {
            if(_tmp == null) { _tmp = new tmpFileWriter(_filePathNom); }
            _tmp.Append(_sb.ToString());
            _sb.Length = 0;
            }
         }

      public override bool writeToFileStream(StreamWriter aw) {
         return (_tmp == null || _tmp.writeToFileStream(aw)) && base.writeToFileStream(aw);
         }

      public override bool writeTo4writers(IWriter aw1, IWriter aw2, IWriter aw3, IWriter aw4) {
         return (_tmp == null || _tmp.writeTo4writers(aw1, aw2, aw3, aw4)) && base.writeTo4writers(aw1, aw2, aw3, aw4);
         }

      public override void Dispose() {
         if(_tmp != null) { _tmp.Dispose(); }
         base.Dispose();
         }
      }
   }
