/*
 * Keeps all appended text in a StringBuilder and copies it out in one piece, either to a stream or
 * to four IWriter targets. mixedWriter derives from it and works directly on _sb. After Dispose,
 * _sb is null, so any later call throws.
 */
using System.IO;
using System.Text;

namespace VestCtRN {
   // testo tenuto in memoria
   internal class MemoryWriter : IWriter {
      protected StringBuilder _sb = new StringBuilder();

      public virtual void Append(string value) {
         _sb.Append(value);
         }

      public virtual bool writeToFileStream(StreamWriter aw) {
         aw.Write(_sb.ToString());
         return true;
         }

      public virtual bool writeTo4writers(IWriter aw1, IWriter aw2, IWriter aw3, IWriter aw4) {
         string s = _sb.ToString();
         aw1.Append(s);
         aw2.Append(s);
         aw3.Append(s);
         aw4.Append(s);
         return true;
         }

      public virtual void Dispose() {
         _sb = null;
         }
      }
   }
