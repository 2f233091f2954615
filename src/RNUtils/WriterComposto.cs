/*
 * Collects text into an ordered queue of writers and emits them in order. Text always goes to the
 * current writer. Inserting another writer or splitting moves the current one into the queue and
 * starts a fresh one, so queue order is output order. Each new writer lives in memory or in a
 * numbered temp file, depending on a global flag. The output methods queue the current writer,
 * then walk the whole queue into one StreamWriter or four target writers.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;

namespace VestCtRN {
   internal class WriterComposto : IWriter {
      /// <summary>
      /// The process id in the prefix keeps temp names of separate processes apart; the static
      /// counter below, shared by all instances, numbers files within one process.
      /// </summary>
      private static string _newWriterFileNameBase = "VestCN" + Process.GetCurrentProcess().Id + "_";
      private static int _newWriterNum = 1;

      internal IWriter _lsbCurrent;

      private Queue _q = new Queue();

      internal WriterComposto() { _lsbCurrent = newWriter(); }

      private IWriter newWriter() {
         // With the flag set, pid 1234 and counter 7 give "VestCN1234_00007.tmp" in the system
         // temp directory, and the counter then advances.
         if(FlagsConversione.gOptUseTmpFileStreams) {
            string aFilePathNom = Path.Combine(Path.GetTempPath(), WriterComposto._newWriterFileNameBase +
                                 WriterComposto._newWriterNum.ToString("00000") + ".tmp");
            WriterComposto._newWriterNum++;
            return new mixedWriter(aFilePathNom);
            }
         else { return new MemoryWriter(); }
         }

      internal IWriter current { get { return _lsbCurrent; } }

      internal void Append(string value) {
         _lsbCurrent.Append(value);
         }

      internal void Append(IWriter value) {
         Insert(value);
         }

      void IWriter.Append(string value) {       
         _lsbCurrent.Append(value);
         }

      /// <summary>
      /// Moves the current writer into the queue and returns the new empty one, which later Append
      /// calls on this object also fill.
      /// </summary>
      internal IWriter Spezza() {
         _q.Enqueue(_lsbCurrent);
         _lsbCurrent = newWriter();
         return _lsbCurrent;
         }

      /// <summary>
      /// The given writer sits whole between the text written so far and whatever is appended next.
      /// </summary>
      private void Insert(IWriter value) {
         _q.Enqueue(_lsbCurrent);
         _q.Enqueue(value);
         _lsbCurrent = newWriter();
         }

      private void writeStringLogFile(string afilenom, string astringToLog) {
         StreamWriter fw=new StreamWriter(afilenom+".tmp");
         fw.Write(astringToLog);
         fw.Flush();
         fw.Close();
         }

      public bool writeTo4writers(IWriter aw1, IWriter aw2, IWriter aw3, IWriter aw4) {
         bool aRes = true;
         _q.Enqueue(_lsbCurrent);
         // Every writer is visited even after a failure; the result is false if any reported
         // false.
         foreach(IWriter aw in _q) {
            if(!aw.writeTo4writers(aw1, aw2, aw3, aw4)) { aRes=false; }
            }
         return aRes;
         }

      public bool writeToFileStream(StreamWriter aWriter) {
         bool aRes = true;


         _q.Enqueue(_lsbCurrent);
         
         foreach(IWriter aw in _q) {
            if(!aw.writeToFileStream(aWriter)) { aRes=false; }
            }
         return aRes;
         }
       
      public override string ToString() {
         Debugger.Break();
         return base.ToString();
         }

      internal bool SaveToFile(string aFilePathNom, out string aErrDescr) {
         bool aRes = true;
         aErrDescr = null;
         StreamWriter aWriter = null;
         
         _q.Enqueue(_lsbCurrent);
         try {
            // Append is false, so an existing file is overwritten.
            aWriter=new StreamWriter(aFilePathNom, false, Global.gEncoding);
            
            
            if(aWriter == null) {
               string aErrDescr1 ="errore scrittura di " + aFilePathNom + " : streamwriter non allocato";
               Global.strErrLogFileSingolo += aErrDescr1;
               Global.strErrLog += aErrDescr1;
               }
            foreach(IWriter aw in _q) {
               // A null entry is logged to both error logs and skipped without changing the
               // result.
               if(aw!=null) {
                  if(!aw.writeToFileStream(aWriter)) { aRes=false; }
                  }
               else {
                  string aErrDescr1="errore scrittura di " + aFilePathNom + " : subwriter non allocato";
                  Global.strErrLogFileSingolo+=aErrDescr1;
                  Global.strErrLog+=aErrDescr1;
                  }
               }
            aWriter.Flush();
            return aRes;
            }
         catch(System.Exception e){
            // If the file could not be opened, the message is returned through aErrDescr instead
            // of being logged.
            if(aWriter==null) {
               aErrDescr=e.Message;
               return false; // non posso scrivere il log file
               }
            string strAppoErr="\r\neccezione in SaveTofile "+e.Message+" "+e.StackTrace.ToString() ;
            Global.strErrLogFileSingolo+=strAppoErr;
            // A VestCNWarning counts as success once logged; other exceptions propagate.
            if(e is VestCNWarning) { return true; }
            throw e; 
            }
         finally {
            if(aWriter!=null) {
               aWriter.Close();
               aWriter.Dispose();
               }
            }
         }
 
         internal IWriter Corrente { get { return _lsbCurrent; } } 

         internal void _Dispose() { 
            // The check keeps the current writer from being queued twice when an output method
            // already queued it.
            if(!_q.Contains(_lsbCurrent)) { _q.Enqueue(_lsbCurrent); }
            foreach(IWriter aw in _q) {
               // Exceptions are swallowed so one failing writer does not stop the rest from being
               // disposed.
               try { aw.Dispose(); }
               catch(System.Exception){}
               }
            }

          void IWriter.Dispose() { _Dispose(); }

         internal void Dispose() { _Dispose(); }

      }
   }
