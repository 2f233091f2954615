/*
 * Shared enums and interfaces of the converter: result and dialog codes, symbol and spline kinds,
 * hatching flags, and the IWriter contract that WriterComposto implements and also stores in its
 * queue.
 */
namespace VestCtRN {
 /// <summary>
 /// Each nonzero result value is a distinct bit.
 /// </summary>
 internal enum eConversioneResult { eOk = 0,      eCancelledByUser=1,eAbort = 2,       eMissing=4,        eNonProcessato = 8   }

 /// <summary>
 /// Yes, No, Cancel and OK carry the same numbers as the Win32 message box result codes.
 /// </summary>
 internal enum DialogYesNoAllresult {   Yes = 6,
   No = 7,
   Cancel = 2,
   YesAll = 5,
   NoAll = 0,
   OK = 1,
   Error = 3
 }
 internal interface IColorChangeHandler {     void OnColorChanged(int aClass,  int aNewColor); }
 internal interface IPolyInfo { 
   bool bHasVisible { get; }
   int iHasHidden { get; }
   double fQmin { get; }
   double fQmax { get; }
   bool bIsHoriz { get; }
   bool bIsClosed { get; }
   int iPolyIsoleLast { get; }
   enumSplineType iIsSpline { get; }
   tLayerLayers layerLayers{ get; }
   }

/// <summary>
/// Both write methods return a success flag; WriterComposto ANDs these over its queued writers and
/// passes its own targets on to each of them.
/// </summary>
internal interface IWriter { 
   void Append(string value);
   void Dispose();
   bool writeToFileStream(System.IO.StreamWriter aw);
   bool writeTo4writers(IWriter aw1,  IWriter aw2,IWriter aw3,IWriter aw4);
    }
 

 internal enum eAggiornamentoStato { e0, eN, eC, eM, eV }

    internal enum eBtnEsegui { ePersonalizzato=0, e3dAutentico=2, e3dCompletoEsploso=3 ,e2dStandard=4 }


    internal enum eStranaTipo {    eStranaCircles0, eStrana1, eStranaBaffiUguali, eStranaBaffiAlternati, 
   eStranaBaffiDueLati, eStranaMuro, eStranaAsterisk, eStranaSeggiovia, eStranaRotabileMuro, eStranaCross, 
   eStranaSiepe, eStranaCrossLine, eStranaCircles, eStranaCrossDotDot, eStranaCrossRgione, eStranaCircleDot, 
   eStranaCirclesOff, eStranaSquares }

    internal enum eStranaTipoBaffo {
      gcBaffoSemplice=1,  
      gcBaffoTriangol=3,
      gcBaffoRoccia=2
      }

    internal enum enumSplineType {
      ciSplineNone=0x02,
      ciSplineCubic = 0x03,
      ciSplineBezier = 0x04
      }

 #region enumFlags
   public enum gc_tratt_ang_flag {
      gc_tratt_ang_l_massimo=0x02,
      gc_tratt_ang_primo=0x01,
      gc_tratt_ang_none=0x00,
      }
   public enum gc_tratt_flag {
      gc_tratt_camp_piena=0x04,
      gc_tratt_ortop=0x02,
      gc_tratt_norm=0x01,
      gc_tratt_none=0x00,
      /// <summary>
      /// At -1, every bit is set in two's complement, so a mask test for any of the bits 1, 2 or 4
      /// above would also match it.
      /// </summary>
      gc_tratt_skip=-0x01,
      }
#endregion enumFlags
   }
