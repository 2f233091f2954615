using System;

using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.IO;

namespace VestCtRN
{
    class LTyp
    {
        /// <summary>
        /// Keyed by tipoLType.nom; Add throws on a repeated name, so line type names in one file
        /// must be unique.
        /// </summary>
        internal static HybridDictionary gLTypes = new HybridDictionary(60); //key=tipoLType.nom, value=tipoLType

        internal static Dictionary<int,descrTratteggio> gDescrTratteggi = new Dictionary<int,descrTratteggio>();
        /// <summary>
        /// Path of the last file read to the end; a later call with the same path returns without
        /// rereading.
        /// </summary>
        static string gLastLTypeCaricato = null;
        internal class tipoShapeInsert //elemento di tipoLTypeTratto
        {  //da specifiche (search "Specify the relationship between shape size and sketched size" empty full in help) :  If you include a shape specification, the distance is scaled to the height of the shape.
            //[nome_shape,shp_file(che norlebex sempre uguale),RelativeScale,X xOffset, Y yOffset, Rotation]
            //[ARCH,NORLEBEX_SHP.SHX, S=0.25, R=0.00, X=-0.1, Y=-0.05]
            internal string nom;
            internal int shxId; //id numerico della shape in norlebex_shp
            internal double R, A, s, X, Y;
            internal  bool bHasR, bHasA, bHasS, bHasX, bHasY;

            internal void decodeTransformAttribute(string astr)
            {
                // Expects KEY=value, such as S=0.25; without '=' the strT[1] access below throws
                // and the caller's catch logs it.
                string[] strT = astr.Split('=');
                if (strT.Length != 2)
                    Global.strErrLog = Global.strErrLog + "\r\nerrore codifica attributo shp in tipolinea : " + astr;
                // Keys are matched case-insensitively, so s=0.25 and S=0.25 both set s.
                string strT0 = strT[0].ToUpper();
                string strT1 = strT[1];
                double d = Global.ParseDouble(strT1);
                switch (strT0)
                {
                    case "S":
                        s = d;
                        bHasS = true;
                        break;
                    case "R":
                        R = d;
                        bHasR = true;
                        break;
                    case "X":
                        X = d;
                        bHasX = true;
                        break;
                    case "Y":
                        Y = d;
                        bHasY = true;
                        break;
                    case "A":
                        A = d;
                        bHasA = true;
                        break;
                    default:
                        Global.strErrLog += "\r\nattributo non gestito per shp in tipolinea : " + astr;
                        break;
                }
            }
        }
        #region newshp
        internal class tipoLTypeTratto
        {
            internal double l;
            internal tipoShapeInsert shape;

            //ritorna ultimo indice gestito su s[]
            internal void getNewShapeInsertInd(
                string [] s, int InISfirst, out int OutISLast)
            { //s[sFirst]=[BURR,NORLEBEX_SHP.SHX, S=0.25, R=0.00, X=-0.1, Y=-0.05]
                // s[InISfirst] opens the block with '[' and the shape name; the next tokens are
                // the shape file and its attributes, up to the token ending in ']'.
                int i = InISfirst;
                tipoShapeInsert SHP1 = new tipoShapeInsert();
                try
                {
                    // Drops the leading '[', so "[132" gives the name "132".
                    SHP1.nom = s[i].Substring(1, s[i].Length - 1).Trim();
                }
                catch (Exception)
                {
                    Global.strErrLog = Global.strErrLog + "\r\n        errore gestione tipo linea " + s[InISfirst];
                }
                try
                {
                    // The name must be the numeric shape id; otherwise shxId stays 0 and the user
                    // is warned.
                    SHP1.shxId = int.Parse(SHP1.nom);
                }
                catch (Exception)
                {
                    string strE="VestCN chiede che i nomi delle shape coincidano con il loro id numerico, mentre il file .lin contiene riferimento alla shape avente nome non numerico "+SHP1.nom;
                    Global.strErrLog = Global.strErrLog + "\r\n        "+strE;
                    MessageBox.Show(Global.gIWin32Window,strE);
                }
                try
                {
                    i++;
                    bool StessaShape = true;
                    string s0;
                    // A file token that ends in ']' closes the block, so the shape has no
                    // attributes.
                    if (!s[i].EndsWith("]"))
                    {
                        // Needs at least 11 characters; a shorter token throws and is logged by
                        // the catch below.
                        s0 = s[i].Substring(0, 11);
                    }
                    else
                    {
                        StessaShape = false;
                        s0 = s[i].Substring(0, s[i].Length - 1).Trim().Substring(0, 11);
                    }
                    // Reads attribute tokens until one ends in ']', stripping that bracket before
                    // decoding.
                    while (StessaShape)
                    {
                        i++;
                        if (!s[i].EndsWith("]"))
                        {
                            SHP1.decodeTransformAttribute(s[i]);
                        }
                        else
                        {
                            SHP1.decodeTransformAttribute(s[i].Substring(0, s[i].Length - 1));
                            StessaShape = false;
                        }
                    }
                }
                catch (Exception)
                {
                    Global.strErrLog = Global.strErrLog + "\r\n       errore gestione shape nel tipo linea : nome shape=" + SHP1.nom
                        + "; parte di stringa non gestita ="+s[i];
                }
                // Index of the last token consumed, so the caller's i++ resumes after the block.
                // Example: with 0.5, [132, NORLEBEX_SHP.SHX, S=0.25, X=-0.1], -0.2 at indices 1 to
                // 6, a start of 2 returns 5 and the loop goes on with -0.2.
                OutISLast = i;
                this.shape = SHP1;
            }
        }//tipoLTypeTratto
        #endregion

        internal class tipoLType
        {  //manca in didascalia il comando RSCALE, che mette in relazione  la distanza di inserimento nel disegno con la dimensione in fascicolo
            //quindi gli shp nel .shx hanno la dimensione che avrebbero su fascicolo a scala 1:1

            internal string nom;  //[sono diversi da ;;Continuous o ;;solid line]
            internal string descr;
            internal ArrayList tratti = new ArrayList(2);//elementi tipoLTypeTratto

            internal tipoLType(string anom, string adescr)
            {
                nom = anom;
                descr = adescr;
            }
            internal tipoLType(string astrLTypLineRowString)
            { //linea di definizione del tratteggio nel file .lin di CAD
                string[] a = astrLTypLineRowString.Split(",".ToCharArray());
                // Removes every '*' from the name; the header needs a comma, or a[1] throws.
                nom = a[0].Replace("*", "").Trim();
                descr = a[1];
            }
            //* es: [*BURR, shape BURR, dente seghe rovesci]
            //       [shp,NORLEBEX_SHP.SHX, , S=0.25, R=0.00, X=-0.1, Y=-0.05],0.9
            internal void LTypNewLine(string astrLTypLineRowString)
            { //line read in .lin file
                string[ ] s = Global.SplitA(astrLTypLineRowString, ",");

                // Index 0 is skipped; pattern values start at index 1.
                for (int i = 1; i < s.Length; i++)
                {
                    int iNext;
                    tipoLTypeTratto LTypeTract1 = new tipoLTypeTratto();
                    if (!s[i].StartsWith("["))
                    {  //codifica di un tratto senza shape
                        LTypeTract1.l = Global.ParseDouble(s[i]);
                        LTypeTract1.shape = null;
                    }
                    else
                    {  //codifica di un tratto contenente riferimento a shape e relative caratteristiche di inserimento
                        // A shape entry adds no length of its own.
                        LTypeTract1.l = 0;
                        LTypeTract1.getNewShapeInsertInd(s, i, out iNext);
                        i = iNext;
                    }
                    this.tratti.Add(LTypeTract1);
                } //for i
            }
        }  //of tipoLType

      internal static void LTypInput(string fileLTypehNom)
        { //carica in gLTypes i tipi di linea
            StreamReader re = null; //parametro in file .LIN di CAD
            int RowCount =-1;
            try
            {
                // Skips the reload on a repeated path; gLastLTypeCaricato is set only after the
                // whole file is read, so a failed load is retried on the next call.
                if (gLastLTypeCaricato == fileLTypehNom)
                    return;
                // Because the clear comes first, a failed load leaves gLTypes holding only the
                // types read up to that point.
                gLTypes.Clear();
                re = new StreamReader(fileLTypehNom, Global.gEncoding);
                RowCount = 0;
                tipoLType ltype1=null;
                while (!re.EndOfStream)
                {
                    RowCount++;
                    string row = re.ReadLine();
                    row=row.Trim();
                    // Rows are trimmed first, so indented ';' comments and whitespace-only rows
                    // are skipped too.
                    if(row.StartsWith(";") || row=="")
                        continue;
                    char c0=row[0];

                    if(c0=='*')
                    {//nuova line
                        ltype1 = new tipoLType(row);
                    }
                    else
                    {
                        if (ltype1 == null)
                        {  //linea non iniziata
                            // Pattern rows before the first '*' header have no type to attach to;
                            // they are logged, not loaded.
                            Global.strErrLog = Global.strErrLog + "\r\nignoro tratto di linea (linea non iniziata)  caricando " + fileLTypehNom + " alla riga " + RowCount;
                        }
                        else
                        {
                            ltype1.LTypNewLine(row);
                            // A type enters gLTypes only once a pattern row follows its header; a
                            // header with no pattern row is never stored.
                            gLTypes.Add(ltype1.nom, ltype1);
                        }
                    }
                }
                gLastLTypeCaricato = fileLTypehNom;
            }
            catch(Exception err)
            {
                // RowCount -1 in the log means the failure happened before the file was opened.
                Global.strErrLog += "\r\neccezione " + err.Message + " caricando " + fileLTypehNom + " alla riga " + RowCount;
                throw err;
            }
            finally
            {
                // Runs on both success and exception, so the file is closed even when the error is
                // rethrown.
                if (re != null)
                    re.Close();
            }
        }
    }
}
