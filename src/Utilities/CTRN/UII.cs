/*
 * Static progress tracking for a BackgroundWorker. AvanzamentoInit stores the worker and the
 * starting byte total and resets the counters. Each AvanzamentoSetAddBytes call then adds bytes
 * and reports a percentage, and the total can grow through AvanzamentoSetAddTotBytes. All callers
 * share this state, so Init must run before the first add.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace VestCtRN
{
    class UII
    {
        static long conta;
        static long tot_bytes;              //tot bytes lettura files registrati inizio lavoro
        static long bytes;                  //parziale lettura files gia'fatto
        static long _FCN_rowNum;
        private static BackgroundWorker _BackgroundWorker;
        private static int _iFileInList;

        internal static void fileIndInc() {_iFileInList++;}
        internal static int iFileInList {get { return _iFileInList; }}
        internal static void AvanzamentoInit(BackgroundWorker aBackgroundWorker,long aTot_bytes)
        {
            tot_bytes = aTot_bytes;
            bytes =0;
            // Starting at -1 makes the first fileIndInc call give index 0.
            _iFileInList = -1;
            _FCN_rowNum = 0;
            _BackgroundWorker = aBackgroundWorker;
        }
        internal static void AvanzamentoEnd()
        {
        }
        internal static void AvanzamentoSetCaption(string value)
        {
        }
        internal static void AvanzamentoSetAddTotBytes(long value)
        {
            tot_bytes += value;
        }
        internal static long FCN_rowNum
        {
            get { return _FCN_rowNum; }
        }
        internal static void AvanzamentoSetAddBytes(long value,long aFCN_rowNum)
        {
            bytes += value;
            _FCN_rowNum = aFCN_rowNum;
            conta +=1;
            if (tot_bytes != 0) 
            {
                // Multiplies before dividing, in long arithmetic, so 250 of 1000 bytes gives 25.
                int perc = (int) ( bytes * 100 / tot_bytes);
                _BackgroundWorker.ReportProgress(perc);
            }
            else
            {
                // With a zero total, the division is skipped and 0 is reported.
                _BackgroundWorker.ReportProgress(0);
            }
        }
    }
}
