using System.Windows.Forms;
using VestCtRN.Properties;

namespace VestCtRN
{
    internal class passo
    {
        internal double a;
        internal double b;
    }
    class descrTratteggio
    {
        internal int gTrt_n;
        internal passo[] gTrt;
        internal bool gStrana; //gUsaStrana 0
        internal eStranaTipo gStrana_iTipo; //gStrana[4];
        internal double gStrana_dDl; //gStrana[0] la parte del passo solida
        internal double gStrana_dDd; //gStrana[1] distanza tra due simboli
        internal double gStrana_dDd1; //gStrana[2] distanza di cui è traslata la posizione del simbolo dalla 
        internal bool gTratt_StranaExit;
        // massima partecipazione della parte solida della linea di tratteggio (continua) , 0=prima si usano sempre me simboli possibili, 1 la parte solida si usa appena possibile
        internal bool gTratt_StranaSempreConPortante;
        internal bool gStrana_BaffiAlternatiAllineaEsterno;
        //' roccia, vuoto
        internal eStranaTipoBaffo gStrana_TipoBaffo;
        internal double gStrana_PiedeBaffo;
        internal double gStrana_FlagBaffoIniz;
        internal bool gcOleodotto;
        internal double gLin_dWid;
        internal int giCodLin;
        internal bool bUsatoLayerPortante;
        /// <summary>
        /// Starts with gTrt_n at -1 and the passo objects already allocated, so readers can set a
        /// and b without creating entries.
        /// </summary>
        internal descrTratteggio()
        {
            gTrt_n = -1;
            gTrt = new passo[17];
            // Each of slots 0 to 15 gets its own passo, so no two steps share the same a and b.
            for (int i = 0; i < 16; i++)
            {
                gTrt[i] = new passo();
            }
        }
    }
}
