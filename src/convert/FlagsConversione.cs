/*
 * Holds the converter's settings as static fields that the whole program reads and writes, so
 * every change is global. imposta_5000 and imposta25000 each switch the scale, the gb5000 flag,
 * the plot scale and the linetype and pattern file names together as one group. The two file-name
 * fields stay null until one of those two methods has run. regioneBoundingExtent derives a shifted
 * extent from the fixed region rectangle and the two offsets.
 */
using System.Windows.Forms;
using VestCtRN.Properties;


namespace VestCtRN
{
    internal static class FlagsConversione
    {
        /// <summary>
        /// Sets scale 5 and the files for that scale, and copies gdScala into gdPltScala so the two
        /// start out equal. A later direct write to either field breaks that pairing.
        /// </summary>
        internal static void imposta_5000()
        {
            gdScala = 5.0;
            gb5000 = true;
            gdPltScala = gdScala;
            gstrPathNameLin = "NORLEBEX05.lin"; 
            gstrPathNamePat = "NORLEBEX05.pat";
        }
        /// <summary>
        /// Mirrors imposta_5000 for scale 25, clearing gb5000 so code that branches on it takes the
        /// non-5000 path.
        /// </summary>
        internal static void imposta25000()
        {
            gdScala = 25.0;
            gb5000 = false;
            gdPltScala = gdScala;
            gstrPathNameLin = "NORLEBEX25.lin";
            gstrPathNamePat = "NORLEBEX25.pat";
        }
        internal static string gsOutputPath = null;
        /// <summary>
        ///  this is the default and it is each time overset 
        /// </summary>
        internal static bool bOptProiezGaussBoaga = false; 
        internal static bool bOptProiezUTM = true;
        internal static bool bOptProiezUser = true; //do always user prior to other projections
        //globals
        internal static double gdScala = 5.0;
        internal static bool gb5000=true;

        internal static int gbR14 = 0;//creiamo solo R12
        internal static bool gOpt_storicoDucj = false;
        internal static bool gOpt_storico=false;
        internal static bool gOpt_quote=false;
        internal static bool gOpt_LinW = false;//use avg_thica
        internal static bool gbOpt_VestizioniInQuota = false;
        internal static bool gbOpt_NoLayerX = false;
        internal static bool gbOpt_LayerDescrittivi = false;
        internal static bool gbOpt_LinW = false;
        internal static double gdPltScala = 1.0;
        internal static bool gOpt_vest = false;

        internal static bool gbOpt_NoCampitureAree = false;
        /// <summary>
        /// ogni edificio avera' il solito layer con trasparenza
        /// ed un secondo layer con nello stesso nome ma con il prefisso PANNELLO_ 
        /// per eventuali campiture solido opache
        /// </summary>
        internal static bool gOpt_EdificiCampituraPiena = true;
        internal static bool gOpt_DopreHatchAssociativi=true;
        internal static bool gbOpt_NoSuddividiPoly = false;
        internal static bool gbOpt_NoStrane = false;
        /// <summary>
        /// One flag per class, indices 0 to 9, all false at start; an index of 10 or more throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static bool[] gbOpt_ClasseOut = new bool[10];
        internal static double gQmax = 9999;
        /// <summary>
        /// Added to the region rectangle by regioneBoundingExtent; the rectangle itself stays
        /// unshifted.
        /// </summary>
        internal static double offsetx = 2000000, offsety = 5000000;
        internal static rectangle regioneBoundingExtentNoOffset = new rectangle
        {
            maxx = 435750,
            maxy = 168550,
            minx = 313600,
            miny = 48200
        };
        /// <summary>
        /// Builds a new rectangle on every call, so callers may change it freely. With the defaults
        /// it returns minx 313600+2000000=2313600, maxx 2435750, miny 48200+5000000=5048200 and
        /// maxy 5168550.
        /// </summary>
        internal static rectangle regioneBoundingExtent()
        {
            rectangle ret1 = new rectangle();
            ret1.maxx = FlagsConversione.regioneBoundingExtentNoOffset.maxx + offsetx;
            ret1.maxy = FlagsConversione.regioneBoundingExtentNoOffset.maxy + offsety;
            ret1.minx = FlagsConversione.regioneBoundingExtentNoOffset.minx + offsetx;
            ret1.miny = FlagsConversione.regioneBoundingExtentNoOffset.miny + offsety;
            return ret1;
        }
        /// <summary>
        /// Returns null, so callers get no header text.
        /// </summary>
        internal static string strHeadLog()
        {
            return null;
        }
        /// <summary>
        /// Left without an initializer, so it is null until imposta_5000 or imposta25000 assigns
        /// it.
        /// </summary>
        internal static string gstrPathNameLin;
        internal static string gstrPathNamePat;
        internal static bool gOpt_LayersColorati = false;
        internal static double gLin_dWMin = 0.07; //flag will be used when massimo spessore
        internal static bool gbOpt_AggiungiVerticiSplines = true;
        internal static bool gOptUseTmpFileStreams = false;
        internal static bool gOptSuffissoFileUnicoConData = false;
        internal static string gstrSuffissoFilesDXF = "";
        internal static bool gbOverwriteAll = false;
        internal static bool gbOverwriteNone = false;
        internal static bool gbSeparaDXFALPT = false;
        internal static eBtnEsegui lastBtnEseguiPressed = eBtnEsegui.ePersonalizzato;

        internal static string gstrLTypeNom_AreaRoccia = "NORLEBEX25167";
        internal static string gstrLTypeNom_TL_R1 = "NORLEBEX25165";
        internal static string gstrLTypeNom_TL_R2 = "NORLEBEX25166";
        internal static string gstrLTypeNom_Hidden = "NORLEBEX25168";
        #region nomi layers
        internal static string LayInfoPrefix = "";
        #endregion
    }
}
