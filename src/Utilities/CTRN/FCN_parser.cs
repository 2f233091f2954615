/*
 * Converts one fixed-column FCN text file into a DXF drawing, keeping per-file state on an
 * instance and sharing settings and log text through FlagsConversione, Global and UII. The calls
 * must come in order: first the constructor, then preApri, which reads the first line to pick
 * 1:5000 or 1:25000 handling and historical update mode, builds the output name and settles
 * overwriting; then eseguiConversioneFile, which calls apri to publish those choices and create
 * the writer and geometry, scans the file, and writes the DXF. During the scan convPT parses each
 * record, and handleVertice, handlePunto or handleTesto consume it, the last two reading extra
 * lines. Errors are counted and appended to the global logs; a VestCNWarning discards one element
 * without stopping the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace VestCtRN
{
    /// <summary>
    /// Holds the state of a single file conversion: the reader, the shared current line, the line
    /// and error counters, the cache of layer information and the open-polyline counter.
    /// </summary>
    class FCN_parser
    {
        /// <summary>
        /// Folder of the executing assembly; preApri and apri use it to find the Sim5000.dxf or
        /// Sim25000.dxf seed file and the linetype and pattern files. It is static, so all
        /// instances share it, and the constructor sets it again to the same value.
        /// </summary>
        internal static string _sSemePath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

        /// <summary>
        /// Returns an empty string until preApri has created the output pathname object.
        /// </summary>
        internal string outDir
        {
            get { return _FileCurElab == null ? "" : _FileCurElab.outDir; }
        }
        #region eventi
        /// <summary>
        /// Byte length of the input, set in preApri and written into the log header by apri.
        /// </summary>
        private long _FCNFileLength;
        internal long FCN_fileLength
        {
            get { return _FCNFileLength; }
        }
        internal string FCN_pathname
        {
            get { return _FCN_pathname; }
        }
        #endregion
        #region variabili di istanza
        /// <summary>
        /// Counts every line read during the scan, which includes the look-ahead and continuation
        /// lines read by the handlers. It is reset to 0 just before the scan, and error messages
        /// quote it as the position in the file.
        /// </summary>
        internal int _gFCNRigheLette;
        public string gsFCNRigheLette
        {
            get { return _gFCNRigheLette.ToString(); }
        }
        /// <summary>
        /// Reset at the start of eseguiConversioneFile and copied into the result as numWarnings;
        /// both blocking and non-blocking errors increment it.
        /// </summary>
        internal int _iNumFCNErrors;
        /// <summary>
        /// Output naming and paths, built in preApri from the input file name; apri and the writer
        /// depend on it being set.
        /// </summary>
        private OutputDXFFilePathname _FileCurElab;
        private string _FileCurlog;
        #endregion
        /// <summary>
        /// The reader is opened twice: preApri opens it to read the first line only and closes it,
        /// and resetFileInput reopens it for the scan. The finally block of eseguiConversioneFile
        /// closes it.
        /// </summary>
        private StreamReader _fisr;
        internal DXF_writer _DXF_writer;
        /// <summary>
        /// Cache keyed by the 7-character input layer (columns 0–6 of a record), so each distinct
        /// input layer gets exactly one tLayerLayers built against the current writer.
        /// </summary>
        private Dictionary<string, tLayerLayers> _layers = new Dictionary<string, tLayerLayers>();
        /// <summary>
        /// Mirrors EndOfStream after reads; handlePunto checks it so it does not try to read a
        /// look-ahead line past the end.
        /// </summary>
        private bool _bEOF;
        /// <summary>
        /// Current record line, shared across methods: the scan loop keeps a non-empty value as the
        /// next record to process, handleTesto appends a continuation line to it, and error
        /// messages print it. The parameter of convPT shadows this field.
        /// </summary>
        private string w;
        private string b;
        private string _FCNagg;
        private string _sDateTimeIn;
        /// <summary>
        /// Decided in preApri and copied into FlagsConversione by apri; keeping them on the
        /// instance lets preApri run without changing the global settings.
        /// </summary>
        private bool _FlagsConversione_gOpt_storico;
        private bool _FlagsConversione_gb5000;
        private bool _bOverWrite;
        /// <summary>
        /// State of the open polyline: 0 when none is open, 1 after a first vertex, and one higher
        /// for each middle vertex; a last vertex resets it to 0.
        /// </summary>
        private int _iPolyOpen;
        /// <summary>
        /// Baseline layer code, either Global.gcstrPrimoImpianto05 or Global.gcstrPrimoImpianto25,
        /// chosen by scale in preApri and used for layerBase and, outside historical mode, for
        /// every output layer.
        /// </summary>
        internal string _strLayPrimoImpianto;
        /// <summary>
        /// Null until apri creates it; the polyline handling and pattern loading need it.
        /// </summary>
        internal Geom _geom;

        /// <summary>
        /// Seed DXF for the scale, passed to dxf_testa after the scan.
        /// </summary>
        private string _sSemePathName;


        #region inizializzazione
        private string _FCN_pathname;
        private tConversioneFileResult _result;
        /// <summary>
        /// Only records the path and starts the result as eNonProcessato with zero counters; no
        /// file is opened here.
        /// </summary>
        internal FCN_parser(string aFCN_pathname)
        {
            _FCN_pathname = aFCN_pathname;

            _result = new tConversioneFileResult();
            _result.fileName = aFCN_pathname;
            _result.result = eConversioneResult.eNonProcessato;
            _result.numWarnings = 0;
            _result.numFCN_righeLette = 0;

            _sSemePath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            _geom = null;
        }
        /// <summary>
        /// Throws a plain Exception if the input disappeared after preApri; eseguiConversioneFile
        /// then logs it and aborts the file.
        /// </summary>
        private void resetFileInput()
        {
            FileInfo ifi = new FileInfo(_FCN_pathname);

            if (!ifi.Exists)
            {
                throw new Exception("errore nel percorso del file seme:\r\n" + _FCN_pathname + "\r\n(verificare se è stato cancellato)");
            }
            _fisr = new StreamReader(_FCN_pathname, Global.gEncoding);
            _bEOF = false;
        }
        #endregion
        #region conversione e scrittura geometrie
        /// <summary>
        /// Parses one record by fixed columns: 0 class, 1 geometry type, 2–3 update code, 4 update
        /// flag, 5–6 subclass, 7 attribute, 8–16 X, 18–25 Y, 27–32 Z, 34–35 code, 37 and 38
        /// indices. Coordinates are stored in hundredths, so an X field of 000123456 becomes
        /// 1234.56 plus offsetx. It returns null for an empty line and for vertices that are
        /// suppressed or in excluded classes; points and texts in those cases are still returned so
        /// their extra lines get consumed.
        /// </summary>
        private Geom.punto convPT(string w)
        {
            string as2, as1;
            char ia2, ia5;
            Geom.punto Reta;

            try
            {
                // An empty line yields null, and the scan loop then clears w and reads the next
                // line.
                if (w.Length == 0)
                {
                    return null;
                }
                as2 = w.Substring(0, 2);                //classe a due caratteri
                as1 = w.Substring(0, 1);                //classe a un carattere
                ia2 = w[1];                             //codice della geometria     
                ia5 = w[4];                             //flag aggiornamento a carattere
                string sLayLayer;
                // In simplified mode, vertices (A or L) flagged C are dropped. Any other flag
                // becomes '0', and the output layer takes the baseline code, so the update does
                // not show in the layer name.
                if (!FlagsConversione.gOpt_storico)
                {//gestione semplificata dell'aggiornamento ai fini della ridenominazione output
                    if (ia5 == 'C')
                    {
                        switch (ia2)
                        {
                            case 'A':
                            case 'L':
                                return null;    //solo sopprime ponendo a C in gestione successiva
                        }
                    }
                    else
                    {//se non c'è flag aggiorn.o c'è errore lo setto a zero
                        ia5 = '0';
                    }
                    // non conservo l'aggiorn. nel layer di output
                    sLayLayer = _strLayPrimoImpianto;
                }
                else
                {//gestione storica dell'aggiornamento ai fini della ridenominazione output
                    if (ia5 == 'V')
                    {//corregge eventuale errore di segnalazione
                        ia5 = '0';
                    }
                    sLayLayer = w.Substring(2, 2) + ia5;   //aggiorn a 2 caratteri e stato                   
                }
                string sClasse;
                sClasse = w.Substring(5, 2);
                int iClasse;
                // At 1:5000 the class is the digit in column 0, and int.Parse throws on a letter.
                // At 1:25000 the class is a letter mapped A→1, B→2 and so on. Either value indexes
                // gbOpt_ClasseOut, so a class outside that array throws.
                if (FlagsConversione.gb5000)
                {//per 5000
                    iClasse = int.Parse(as1);
                }
                else
                {//per 25000
                    iClasse = as1[0] - 'A' + 1; //classe di appartenenza numerica a un carattere
                }
                // Excluded classes drop only vertices; points and texts continue so handlePunto
                // and handleTesto can still read their extra lines and decide whether to draw.
                if (!FlagsConversione.gbOpt_ClasseOut[iClasse])
                {//classi escluse
                    switch (ia2)
                    {
                        case 'A':
                        case 'L':
                            return null;
                    }
                }
                // Points and texts take the same fields; the text-specific values are filled later
                // by handleTesto from the following lines.
                if (ia2 != 'T')
                {//non è un testo

                    Geom.punto p = new Geom.punto();
                    p.classe = iClasse;
                    p.subClasse = sClasse;
                    p.hashKey = as2 + sClasse;              //   uno dei fattori del codice hashkey
                    p.tipo = w[1];
                    p.codice = int.Parse(w.Substring(34, 2));
                    p.attrib = w.Substring(7, 1).ToCharArray()[0];                  //carattere "a"
                    p.layerBase = as2 + _strLayPrimoImpianto + sClasse;             //layer base da cui derivano gli altri
                    p.layer = as2 + sLayLayer + sClasse;                            //layer di output
                    p.aggiornamento = sLayLayer.Substring(0, 2);
                    p.flagAggiornamento = ia5;
                    p.layerIn = w.Substring(0, 7);                                  //layer del dato in input
                    p.X = FlagsConversione.offsetx + (double.Parse(w.Substring(8, 9))) / 100.0;
                    p.Y = FlagsConversione.offsety + (double.Parse(w.Substring(18, 8))) / 100.0;
                    p.z = (double.Parse(w.Substring(27, 6))) / 100.0;
                    p.indK = w.Substring(37, 1).ToCharArray()[0];                 //indice posizione simbolo
                    p.indw = w.Substring(38, 1).ToCharArray()[0];
                    Reta = p;
                }
                else
                {//come il punto ma con dati ancllari sul testo
                    Geom.testo t = new Geom.testo();
                    t.classe = iClasse;
                    t.subClasse = sClasse;
                    t.hashKey = as2 + sClasse;              //   uno dei fattori del codice hashkey
                    t.tipo = w[1];
                    t.codice = int.Parse(w.Substring(34, 2));
                    t.attrib = w.Substring(7, 1).ToCharArray()[0];                  //carattere "a"     
                    t.layerBase = as2 + _strLayPrimoImpianto + sClasse;             //layer base da cui derivano gli altri
                    t.layer = as2 + sLayLayer + sClasse;                            //layer di output
                    t.aggiornamento = sLayLayer.Substring(0, 2);
                    t.flagAggiornamento = ia5;
                    t.layerIn = w.Substring(0, 7);                                  //layer del dato in input
                    t.X = FlagsConversione.offsetx + (double.Parse(w.Substring(8, 9))) / 100.0;
                    t.Y = FlagsConversione.offsety + (double.Parse(w.Substring(18, 8))) / 100.0;
                    t.z = (double.Parse(w.Substring(27, 6))) / 100.0;

                    t.indK = w.Substring(37, 1).ToCharArray()[0];                 //indice posizione simbolo
                    t.indw = w.Substring(38, 1).ToCharArray()[0];
                    Reta = t;
                }
                // The layer lookup is skipped only for C-flagged records outside historical mode,
                // which leaves layerLayers unset. The handlers' drawing condition is false in
                // exactly that case, so they never dereference it there.
                if ((Reta.flagAggiornamento != 'C') || FlagsConversione.gOpt_storico)
                {
                    Reta.layerLayers = getLayerLayers(ref Reta);                 //accoppia alla geometria informazioni sul layer....
                }
                // ritorno
                return Reta;
            }
            catch (Exception ex)
            {
                string sMessIn;
                sMessIn =
                    "errore imprevisto  " + ex.Message + " " + ex.StackTrace.ToString()
                    + "\r\n(riga FCN = " + _gFCNRigheLette + ")\r\n"
                    + w + "\r\n"
                    ;
                _iNumFCNErrors++;
                Global.strErrLogFileSingolo += ("\r\n" + sMessIn);
                if (ex is VestCNWarning)
                {
                    return null;
                }
                throw ex;
            }
        }
        /// <summary>
        /// A missing key makes the indexer throw, and the empty catch turns that into null; the
        /// method then builds a new entry and caches it. The ref parameter is only read.
        /// </summary>
        private tLayerLayers getLayerLayers(ref Geom.punto aLayerInfo)
        {
            tLayerLayers _layerLayers = null;
            try
            {
                _layerLayers = _layers[aLayerInfo.layerIn];
            }
            catch { }
            if( _layerLayers == null)
            {
                _layerLayers = new tLayerLayers(_DXF_writer, aLayerInfo);
                _layers.Add(aLayerInfo.layerIn, _layerLayers);
            }
            return _layerLayers;
        }
        /// <summary>
        /// After a point record, reads the next line to see whether it carries the symbol's
        /// rotation. A trimmed line shorter than 25 characters is taken as rotation, and the text
        /// after its first space is read as a number, with angle = 90 × value / 10000: for x 5000
        /// that gives 45.0. A longer line is a new record and is returned so the scan loop
        /// processes it without reading again. With _p null, the method only consumes that line.
        /// </summary>
        private string handlePunto(Geom.punto _p)
        {
            bool bFind;
            string w = null;
            double zausil;
            // At end of file there is no line to inspect, so the symbol is drawn with angle 0.
            if (_bEOF)
            {
                zausil = 0.0;
                bFind = false;
            }
            else
            {
                w = _fisr.ReadLine();
                _gFCNRigheLette++;
                UII.AvanzamentoSetAddBytes(w.Length, _gFCNRigheLette);
                try
                {
                    if (w.Trim().Length < 25)
                    {
                        bFind = true;
                        w = w.Trim();
                        // A trimmed line with no space makes IndexOf return −1 and Substring
                        // throw, which sends it to the catch below.
                        w = w.Substring(w.IndexOf(" "));
                        zausil = 90.0 * ((double.Parse(w)) / 10000.0);
                    }
                    else
                    {
                        zausil = 0.0;
                        bFind = false;
                    }
                }
                catch (Exception)
                {
                    _iNumFCNErrors++;
                    bFind = false;
                    if (_fisr.EndOfStream)
                    {
                        _bEOF = true;
                        bFind = true;
                        return null;
                    }
                    else
                    {
                        throw new VestCNWarning("errore riga fcn " + _gFCNRigheLette + " con impostazioni punto :\r\n" + w);
                    }
                }
            }
            if( _p != null)
            {
                // Draws when the flag is not C, or in historical mode when the class is enabled;
                // in both cases convPT has set layerLayers.
                if( FlagsConversione.gbOpt_ClasseOut[_p.classe] && FlagsConversione.gOpt_storico
                    || _p.flagAggiornamento != 'C')
                {//puo' accader e che le classi siano escluse ma il simbolo sia comunque necessario
                    _DXF_writer.dxf_simbolo(_p.layerLayers.layerOutput, _p.X, _p.Y, _p.z, zausil, _p.layerLayers.nomeBlocco, _p.tipo);
                }
            }
            // Returns the look-ahead line only if it was not used as rotation, and null when it
            // was used or the end of file was reached.
            if (!bFind && !_bEOF)
            {
                _bEOF = _fisr.EndOfStream;
                return w;
            }
            _bEOF = _fisr.EndOfStream;
            return null;
        }
        /// <summary>
        /// Reads the continuation of a text record and appends it to w, so that columns 39 and up
        /// (vertex, count, x1, y1, x2, y2) come from the joined two lines. It then reads ceil(nCar
        /// / 39) text lines; nCar = 80 gives 3 lines, each drawn with its index iTxt. The lines are
        /// read even when _t is null or nothing is drawn, so the reader stays aligned on the next
        /// record.
        /// </summary>
        private void handleTesto(Geom.testo _t)
        {
            string wSeguito = _fisr.ReadLine();
            _gFCNRigheLette++;
            UII.AvanzamentoSetAddBytes(wSeguito.Length, _gFCNRigheLette);
            w += wSeguito;
            int nCar = int.Parse(w.Substring(40, 4));

            if (_t != null)
            {
                _t.nCar = nCar;
                _t.vertice = int.Parse(w.Substring(39, 1));
                _t.x1 = double.Parse(w.Substring(44, 6));
                _t.y1 = double.Parse(w.Substring(50, 6));
                _t.x2 = double.Parse(w.Substring(56, 7));
                _t.y2 = double.Parse(w.Substring(63, 6));
                // The angle uses the same 90 × value / 10000 scaling as a point rotation; x2 =
                // 10000 gives 90.0.
                _t.ang = 90.0 * _t.x2 / 10000.0;
            }
            int ic40 = (int)(System.Math.Ceiling(nCar / 39.0));
            for (int iTxt = 1; iTxt <= ic40; iTxt++)
            {
                w = _fisr.ReadLine();
                _gFCNRigheLette++;
                UII.AvanzamentoSetAddBytes(w.Length, _gFCNRigheLette);
                // Same drawing rule as for points: draw if the flag is not C, or in historical
                // mode when the class is enabled.
                if (_t != null && (FlagsConversione.gbOpt_ClasseOut[_t.classe] && FlagsConversione.gOpt_storico 
                    || _t.flagAggiornamento != 'C'))
                {//puo' accader e che le classi siano escluse ma la stringa sia comunque necessaria
                    _DXF_writer.dxf_testo(
                        _t.layerLayers.layerOutput, _t.X, _t.Y, _t.z, _t.ang, w.Trim(), iTxt,
                        _t.layerLayers.repertorioLayerEntry.gText_strStyle,
                        _t.layerLayers.repertorioLayerEntry.gText_dh
                    );
                }
            }
        }
        /// <summary>
        /// Builds polylines from vertex records. The first character of codString must be 2, 3 or
        /// 4; the second selects the role: 1 starts a polyline, 3 ends and emits it, and any other
        /// value adds a middle vertex. A first character outside 2–4 is logged, and for codes 11
        /// and 81 the extra lines a point or text would carry are consumed, while the vertex itself
        /// is still processed.
        /// </summary>
        private void handleVertice(Geom.punto _p)
        {
            //   ( codice attributo e descrittore d'apertura poligonale )
            char[] caC1C2 = _p.codString.ToCharArray();
            char C1 = caC1C2[0];
            char C2 = caC1C2[1];
            //vertici in quota relativa
            switch (C1)
            {
                case '2':
                //in quota reale
                case '3':
                //virtuale ignora quota
                case '4':
                    break;
                default:
                    string aserr;
                    aserr = "errore layer linee " + _p.layer
                        + "\r\ncodice non ammesso per linea : " + _p.codice
                        + "\r\n(riga FCN = " + _gFCNRigheLette + ")\r\n"
                        + w + "\r\n";
                    _iNumFCNErrors++;
                    Global.strErrLogFileSingolo += aserr;
                    switch (_p.codice)
                    {
                        case 11:
                            handlePunto(null);
                            break;
                        case 81:
                            handleTesto(null);
                            break;
                    }                            
                    break;
            }
            // A first vertex discards any polyline already in progress and starts a new one.
            if (C2 == '1')
            {//e' il primo vertice
                _geom.gPoligonale.Reset(_p);
                _iPolyOpen = 1;
                return;
            }
            // A middle or last vertex with no open polyline is logged and starts a new polyline,
            // with _iPolyOpen left at 0.
            if( _iPolyOpen==0)
            {
                string s;
                s = "errore layer linee " + _p.layer 
                    + "\r\nlinea non iniziata "
                    + "\r\n(riga FCN = " + _gFCNRigheLette + ")\r\n"
                    + w + "\r\n";
                _iNumFCNErrors++;
                Global.strErrLogFileSingolo += s;
                _geom.gPoligonale.Reset(_p);
                return;
            }
            // At the last vertex the polyline is completed and emitted. A VestCNWarning from that
            // step is only logged and the polyline still counts as closed. Any other exception is
            // logged to both logs with the vertex count and goes back to the scan loop.
            if (C2 == '3')
            {// è l'ultimo vertice
                try
                {
                    _geom.gPoligonale.AddPoligonaleLastVertice(_p);
                    _geom.gPoligonale.polilinee(_p.tipo, _p.classe, _p.subClasse, _p.tipo);
                }
                catch (Exception ex)
                {
                    if (ex is VestCNWarning)
                    {
                        Global.strErrLogFileSingolo += ("\r\n" + ex.Message);
                    }
                    else
                    {
                        string ss;
                        ss = "\r\neccezione in handleVertice ";
                        if (_geom.gPoligonale != null)
                        {
                            ss += " (num.vertici=" + _geom.gPoligonale._iPoligonaleVNum + ") ";
                        }
                        else
                        {
                            ss += " (poligonale null)";
                        }
                        ss += ex.Message + " " + ex.StackTrace.ToString();
                        Global.strErrLogFileSingolo += ss;
                        Global.strErrLog += ss;
                        throw ex;
                    }
                }
                _iPolyOpen = 0;
                return;
            }
            _geom.gPoligonale.AddPoligonaleVertice(_p);
            _iPolyOpen++;
        }
        /// <summary>
        /// Main loop. It reads a new line only when w is empty, because handlePunto may leave the
        /// next record in w. For this reason the loop also continues after EndOfStream while w
        /// still holds a line. It stops when the user cancels.
        /// </summary>
        private void eseguiUnaScansioneFile()
        {
            w = null;
            resetFileInput();
            while ((!Global.gCancelledByUser) && (!_fisr.EndOfStream || !string.IsNullOrEmpty(w)))
            {
                if (w == null || w.Length == 0)
                {
                    w = _fisr.ReadLine();
                    _gFCNRigheLette++;
                    UII.AvanzamentoSetAddBytes(w.Length, _gFCNRigheLette);
                    _bEOF = _fisr.EndOfStream;
                }
                Geom.punto p = null;
                try
                {
                    p = convPT(w);
                }
                catch (Exception ex)
                {
                    // Errors on the last line are logged and swallowed whatever their type; on
                    // other lines only VestCNWarning is swallowed. When an error is swallowed p
                    // stays null and w is cleared below.
                    if( _bEOF)
                    {
                        Global.strErrLogFileSingolo += ("\r\nerrore conversione ultima riga\r\n" + w);
                    }
                    else if ( ex is VestCNWarning)
                    {
                        Global.strErrLogFileSingolo += ("\r\n" + w);
                    }
                    else
                    {
                        Global.strErrLogFileSingolo += ("\r\nin convPt errore riga\r\n" + w);
                        throw ex;
                    }
                }
                try
                {
                    if (p != null)
                    {


                        // Dispatches on the geometry type. Vertices and texts clear w so the next
                        // line is read. A point keeps whatever look-ahead line handlePunto
                        // returns. Any other type throws a plain exception, which the catch below
                        // passes on and which stops the file.
                        switch (p.tipo)
                        {
                            case 'A':                                   //"un vertice di linea"
                            case 'L':                                   //"Vertice di linea"
                                if (p != null)
                                {
                                    handleVertice(p);
                                }
                                w = null;
                                break;

                            case 'P':
                                w = handlePunto(p);
                                break;

                            case 'T':                                   //"Simbolo alfanumerico"
                                handleTesto((Geom.testo)p);
                                w = null;
                                break;

                            default:
                                // errore
                                w = null;
                                throw new Exception("tipo " + p.tipo);
                        }
                    }
                    else
                    {
                        w = null;
                    }
                }
                catch (Exception ex)
                {
                    // A VestCNWarning skips the element and the loop continues. Anything else is
                    // logged and passed on to eseguiConversioneFile, which marks the file eAbort.
                    if (ex is VestCNWarning)
                    {
                        Global.strErrLogFileSingolo += ("\r\nerrore non bloccante gestione riga" + w + "\r\n" +ex.Message);
                    }
                    else
                    {
                        Global.strErrLogFileSingolo += ("\r\nerrore bloccante gestione riga\r\n" + w + "\r\n" + ex.Message);
                        throw ex;
                    }
                }
            }
        }
        #endregion
        #region conversioni
        /// <summary>
        /// Always null; in the log header concatenation a null adds no text.
        /// </summary>
        private string FileDATInfo(string asfilename)
        {
            return null;
        }
        /// <summary>
        /// Loads the linetype and pattern files from the given folder and fills gNORLEBEXPatInd,
        /// mapping a pattern number to its position in gPats. Slots without a match stay −1. A name
        /// of 8 characters starting with FVG (in any case) supplies the number from its last three
        /// digits, so a name FVGxx012 fills slot 12, and that number must be inside the array.
        /// </summary>
        private void initNORLEBEX_grafismi(string aSemePath)
        {
            LTyp.LTypInput(Path.Combine(aSemePath, FlagsConversione.gstrPathNameLin));
            for (int iInd = 0; iInd < _geom.Pat.gNORLEBEXPatInd.Length; iInd++)
            {
                _geom.Pat.gNORLEBEXPatInd[iInd] = -1;
            }
            _geom.Pat.PatInput(Path.Combine(aSemePath, FlagsConversione.gstrPathNamePat));
            for (int iPat = 0; iPat <= _geom.Pat.giLastPat; iPat++)
            {
                string sNomPat = _geom.Pat.gPats[iPat].nom;
                if (sNomPat.Length == 8 && sNomPat.ToUpper().Substring(0, 3) == "FVG")
                {//il numero del pattern sono gli ultimi tre caratteri del nome
                    int iNumPat = int.Parse(sNomPat.Substring(sNomPat.Length - 3));
                    _geom.Pat.gNORLEBEXPatInd[iNumPat] = iPat;
                }
            }
        }
        /// <summary>
        /// Works out everything that can be decided before converting: file size, creation time,
        /// scale, historical mode, output name and overwrite choice. It returns Cancel if the
        /// output folder cannot be used, No if the existing output is to be kept, Error after any
        /// exception (shown in a message box and logged), and otherwise the dialog result or OK.
        /// </summary>
        internal DialogYesNoAllresult preApri()
        {
            DialogYesNoAllresult allresult = DialogYesNoAllresult.OK;
            string w;
            string slpath, slname, b;
            int i;
            string lserr = "";
            try
            {
                lserr = "ottieni file info";
                FileInfo ifi = new FileInfo(_FCN_pathname);
                _FCNFileLength = ifi.Length;
                slpath = ifi.Directory.FullName + Path.DirectorySeparatorChar;
                slname = ifi.Name;
                _sDateTimeIn = ifi.CreationTime.ToString("dd/MM/yyyy HH:mm:ss");

                lserr = "lettura prima riga del file";
                _fisr = new StreamReader(_FCN_pathname, Global.gEncoding);
                b = _fisr.ReadLine();
                _fisr.Close();

                // The scale comes from the first character of the first line: a digit means
                // 1:5000, and anything else makes int.Parse throw and selects 1:25000. Historical
                // mode is chosen only when gOpt_storicoDucj is set and columns 2–4 differ from
                // that scale's baseline code. An empty file (null line) or a first line shorter
                // than five characters throws out to the outer catch and gives Error.
                lserr = "determina se 1:5000 o 1:25000 e crea nome file output";
                try
                {
                    i = int.Parse(b.Substring(0, 1));
                    if (!FlagsConversione.gOpt_storicoDucj)
                    {
                        _FlagsConversione_gOpt_storico = false;
                    }
                    else if (b.Substring(2, 3) == Global.gcstrPrimoImpianto05)
                    {
                        _FlagsConversione_gOpt_storico = false;
                    }
                    else
                    {
                        _FlagsConversione_gOpt_storico = true;
                    }
                    _FlagsConversione_gb5000 = true;
                }
                catch
                {
                    //errore procede a 25000 !
                    if (!FlagsConversione.gOpt_storicoDucj)
                    {
                        _FlagsConversione_gOpt_storico = false;
                    }
                    else if (b.Substring(2, 3) == Global.gcstrPrimoImpianto25)
                    {
                        _FlagsConversione_gOpt_storico = false;
                    }
                    else
                    {
                        _FlagsConversione_gOpt_storico = true;
                    }
                    _FlagsConversione_gb5000 = false;
                }

                _FCNagg = b.Substring(2, 2);
                string ss;
                char cultPar;
                if (FlagsConversione.gOpt_vest)
                {
                    cultPar = '_';
                }
                else
                {
                    cultPar = 'a';
                }
                // The name is built from the input file name. At 1:5000 it takes characters 1–6
                // plus the separator: X123456.fcn with the a separator gives 123456a. At 1:25000
                // it takes characters 3–5, the separator and a quadrant from character 6:
                // X123452.fcn with _ gives 345_SE.
                if (_FlagsConversione_gb5000)
                {
                    _strLayPrimoImpianto = Global.gcstrPrimoImpianto05;
                    _sSemePathName = Path.Combine(_sSemePath, "Sim5000.dxf");
                    ss = slname.Substring(1, 6);
                    ss += cultPar;
                }
                else
                {
                    _strLayPrimoImpianto = Global.gcstrPrimoImpianto25;
                    _sSemePathName = Path.Combine(_sSemePath, "Sim25000.dxf");
                    ss = slname.Substring(3, 3);
                    ss += cultPar;

                    switch (slname.Substring(6, 1))
                    {
                        case ("1"):
                            ss += ("NE");
                            break;
                        case ("2"):
                            ss += ("SE");
                            break;
                        case ("3"):
                            ss += ("SO");
                            break;
                        case ("4"):
                            ss += ("NO");
                            break;
                        default:
                            ss += ("XX");
                            break;
                    }
                }
                string slfilesuffix;
                slfilesuffix = FlagsConversione.gstrSuffissoFilesDXF;
                // A timestamp to the second replaces the configured suffix, so repeated runs get
                // distinct names.
                if (FlagsConversione.gOptSuffissoFileUnicoConData)
                {
                    slfilesuffix = "_"+ DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                }
                // The final letter records the gOpt_quote option, Q when set and S otherwise:
                // 345_SE becomes 345_SES without it.
                if (FlagsConversione.gOpt_quote)
                {
                    ss += "Q";
                }
                else
                {
                    ss += "S";
                }
                _FileCurElab = new OutputDXFFilePathname(ss, slfilesuffix);
                lserr = "verifica che la cartella di output sia scrivibile";
                if ( FlagsConversione.gsOutputPath.Trim() != "")
                {
                    if (! _FileCurElab.setupPath(FlagsConversione.gsOutputPath, "\r\n(La cartella impostata è bloccata in scrittura)"))
                    {
                        allresult = DialogYesNoAllresult.Cancel;
                        return allresult;
                    }
                }
                else
                {
                    if (!_FileCurElab.setupPath(slpath, "\r\n(I files da convertire sono su CD o DVD ?)"))
                    {
                        allresult = DialogYesNoAllresult.Cancel;
                        return allresult;
                    }
                }
                _FileCurlog = _FileCurElab.logPathName;
                lserr = "verifico se il file di output esite già";
                // For an existing output, the global overwrite-all or overwrite-none choice
                // applies without asking. Otherwise a dialog asks, and YesAll or NoAll set those
                // globals so later files are not asked. Cancel sets gCancelledByUser, which makes
                // eseguiConversioneFile return eCancelledByUser.
                if (_FileCurElab.Exists())
                {
                    if (FlagsConversione.gbOverwriteAll)
                    {
                        _bOverWrite = true;
                    }
                    else if (FlagsConversione.gbOverwriteNone)
                    {
                        _bOverWrite = false;
                        allresult = DialogYesNoAllresult.No;
                        return allresult;
                    }
                    else
                    {
                        allresult = DialogYesNoAll.ShowDialogYesNoAll
                            (Global.gIWin32Window, 
                            "Sovrascrivo file esistente ?",
                            "File già esistente : \r\n"
                            + _FileCurElab.pathName_singolo
                            + "\r\n\r\nconfermare sovrascrittura di questo file o la scelta da applicare a tutti gli eventuali altri files nella selezione"
                            + "\r\nPremere 'Annulla Tutto' per non effettuare le conversioni adesso "
                            );
                        switch (allresult)
                        {
                            case DialogYesNoAllresult.Yes:
                                _bOverWrite = true;
                                break;
                            case DialogYesNoAllresult.YesAll:
                                FlagsConversione.gbOverwriteAll = true;
                                _bOverWrite = true;
                                break;
                            case DialogYesNoAllresult.No:
                                _bOverWrite = false;
                                break;
                            case DialogYesNoAllresult.NoAll:
                                FlagsConversione.gbOverwriteNone = true;
                                _bOverWrite = false;
                                break;
                            case DialogYesNoAllresult.Cancel:
                                Global.gCancelledByUser = true;
                                _bOverWrite = false;
                                break;
                            default:
                                _bOverWrite = false;
                                break;
                        }
                        if (!_bOverWrite)
                        {
                            string slAlert;
                            slAlert = "\r\n\r\ningnoro:" + _FCN_pathname
                                + "\r\n\tper non sovrascrivare " + _FCN_pathname;
                            Global.strErrLog += slAlert;
                            Global.strErrLogFileSingolo += slAlert;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                w =
                    "\r\n eccezione"
                    + ex.Message
                    + "\r\n  in preApri al passo " + lserr + " "
                    + ex.StackTrace.ToString();

                MessageBox.Show(Global.gIWin32Window, w, "Errore");
                Global.strErrLogFileSingolo += w;
                Global.strErrLog += w;
                allresult = DialogYesNoAllresult.Error;
            }
            return allresult;
        }
        /// <summary>
        /// Publishes the instance's choices into FlagsConversione and Global, checks again that the
        /// output was not created since preApri without permission to overwrite, writes the log
        /// header, and creates the writer and geometry before loading patterns. It returns false on
        /// any exception (after a message box and logging) or when the file is skipped.
        /// </summary>
        internal bool apri()
        {
            string sl = "";
            string _HeadLog;
            bool btemp;
            try
            {
                sl = "impostazione flags";
                FlagsConversione.gOpt_storico = _FlagsConversione_gOpt_storico;
                FlagsConversione.gb5000 = _FlagsConversione_gb5000;
                if (_FlagsConversione_gb5000)
                {//5000
                    FlagsConversione.imposta_5000();
                    FlagsConversione.gstrLTypeNom_AreaRoccia = "FVG05167";
                    FlagsConversione.gstrLTypeNom_TL_R1 = "FVG05165";
                    FlagsConversione.gstrLTypeNom_TL_R2 = "FVG05166";
                    FlagsConversione.gstrLTypeNom_Hidden = "FVG05168";
                }
                else
                {//25000
                    FlagsConversione.imposta25000();
                    FlagsConversione.gstrLTypeNom_AreaRoccia = "FVG25167";
                    FlagsConversione.gstrLTypeNom_TL_R1 = "FVG25165";
                    FlagsConversione.gstrLTypeNom_TL_R2 = "FVG25166";
                    FlagsConversione.gstrLTypeNom_Hidden = "FVG25168";
                }
                Global.gstrLayPrimoImpianto = _strLayPrimoImpianto;
                sl = "verifico nuovamente se il file esiste già";
                // If the output exists now but overwriting was not agreed, the file is skipped. If
                // the output is absent, _bOverWrite is cleared so the log reports a new output.
                if (_FileCurElab.Exists())
                {
                    if (!_bOverWrite)
                    {
                        string aslMessaggi;
                        aslMessaggi =
                            "\r\n"
                            + "\r\nLa cartella di output contiene già un file con lo stesso nome che non era presente prima delle elaborazioni:"
                            + "\r\n\t" + _FileCurElab.pathName_singolo 
                            + "\r\nsalto il file FCN"
                            + "\r\n\t" + _FCN_pathname;

                        Global.strErrLog += aslMessaggi;
                        Global.strErrLogFileSingolo += aslMessaggi;

                        return false;
                    }
                }
                else
                {
                    _bOverWrite = false;
                }

                sl = "intestazione del log";
                _HeadLog =
                    "\r\n\r\nin:     " + _FCN_pathname 
                    +"\r\n        " + _sDateTimeIn + " ; " + _FCNFileLength + " bytes"
                    +"\r\n        Aggiorn. : " + _FCNagg
                    +"\r\n"
                    +FileDATInfo(_FCN_pathname) 
                    +"out:    " + _FileCurElab.logDescr; 
                Global.strErrLog += _HeadLog;
                Global.strErrLogFileSingolo += 
                    FlagsConversione.strHeadLog() + "\r\n" + _HeadLog;
                if (! _bOverWrite)
                {
                    Global.strErrLogFileSingolo += ("\r\n        " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " output NUOVO :");
                    Global.strErrLog += ("\r\n        " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "  NUOVO ");
                }
                else
                {
                    Global.strErrLogFileSingolo += ("\r\n        " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " SOSTITUISCO ESISTENTE :");
                    Global.strErrLog += ("\r\n        " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "  SOSTITUISCO ESISTENTE ");
                }
                Global.strErrLogFileSingolo += "\r\n";

                sl = "instanzio writer e altro ..";
                // The writer and geometry receive this parser, and the writer gets the output
                // pathname; initNORLEBEX_grafismi needs _geom, so it must follow.
                _DXF_writer = new DXF_writer(_FileCurElab, this);
                _geom = new Geom(this);

                sl = "eventuale inizializzazione grafismi";
                initNORLEBEX_grafismi(_sSemePath);

                sl = "fine";
                btemp = true;

            }
            catch (Exception ex)
            {
                string w;
                w =
                    ex.Message
                    + "\r\n  in Apri al passo " + sl + " "
                    + ex.StackTrace.ToString();

                MessageBox.Show(Global.gIWin32Window, w, "Errore");
                Global.strErrLogFileSingolo += w;
                Global.strErrLog += w;

                btemp = false;
            }
            return btemp;
        }
        /// <summary>
        /// Runs a full conversion and always returns the result object. The projection check throws
        /// before the try block, so that warning reaches the caller without the cleanup below. Any
        /// other failure becomes eAbort. The finally block closes the input, disposes the writer,
        /// writes the totals to the global log, and saves and clears the per-file log.
        /// </summary>
        internal tConversioneFileResult eseguiConversioneFile()
        {
            if( (! FlagsConversione.bOptProiezGaussBoaga) && (!FlagsConversione.bOptProiezUTM) && (!FlagsConversione.bOptProiezUser))
            {
                throw new VestCNWarning("selezionare il tipo di proiezione dei files in input");
            }
            _iNumFCNErrors = 0;
            if ( Global.gCancelledByUser)
            {
                _result.result = eConversioneResult.eCancelledByUser;
                return _result;
            }
            string s;
            try
            {
                Global.strErrLogFileSingolo += (Global.strExeInfo + Global.strLogImpostazioni);
                if (!apri())
                {
                    _result.result = eConversioneResult.eAbort;

                    return _result;
                }
                // The counters are reset after apri and before the scan, so the scan reports only
                // its own lines and open polylines.
                _gFCNRigheLette = 0;
                _iPolyOpen = 0;
                _DXF_writer.dxf_init();
                UII.AvanzamentoSetCaption("Anzamento");
                eseguiUnaScansioneFile();
                _result.numWarnings = _iNumFCNErrors;
                _result.numFCN_righeLette = _gFCNRigheLette;
                if (Global.gCancelledByUser)
                {
                    _result.result = eConversioneResult.eCancelledByUser;
                    return _result;
                }
                // Header and tail are written only after the scan, using the seed file and the
                // patterns loaded in apri.
                _DXF_writer.dxf_testa(_sSemePathName, _geom.Pat);
                _DXF_writer.dxf_coda();
                string lserr = "";
                // If writing fails, the user is asked to fix the problem and one retry follows; a
                // second failure throws VestCNErr, which the catch below turns into eAbort.
                if (!_DXF_writer.WriteToFile(out lserr))
                {
                    MessageBox.Show(Global.gIWin32Window,
                        "verifica e chiudi questo dialogo quando pronto per riprovare !!\r\n" + lserr);
                    if (!_DXF_writer.RetryWriteToFile(null, out lserr))
                    {
                        throw new VestCNErr(lserr);
                    }
                }

                _result.result = eConversioneResult.eOk;

                Global.strErrLogFileSingolo += ("\r\n\r\n"
                    + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")
                    + " chiuso dxf");
            }
            catch (Exception ex)
            {
                s = "\r\nerrore imprevisto: " + ex.Message + " " + ex.StackTrace.ToString();
                _result.result = eConversioneResult.eAbort;
                // A non-zero line count means the failure happened during the scan, so the current
                // line is included; otherwise it came from opening or setup.
                if (_gFCNRigheLette > 0)
                {
                    s += ("\r\n(riga FCN = " + _gFCNRigheLette + ")\r\n"
                       + w + "\r\n");
                }
                else
                {
                    s += "\r\n(in fase di apertura o avvio elaborazioni)\r\n";
                }
                _iNumFCNErrors++;
                Global.strErrLogFileSingolo += s;
                Global.strErrLog += ("\r\n" + s);
            }
            finally
            {
                if (_fisr != null)
                {
                    _fisr.Close();
                }
                // If apri failed before creating the writer, Dispose is called on null and the
                // resulting exception is only logged.
                try
                {
                    _DXF_writer.Dispose();

                }
                catch (Exception ex)
                {
                    Global.strErrLogFileSingolo += ("\r\neccezione in DXF_Writer.dispose  " + ex.Message);
                }
                if (_iNumFCNErrors > 0)
                {
                    Global.strErrLog += (
                        "\r\n        " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")
                        + "  n. errori= " + _iNumFCNErrors);
                }
                switch (_result.result)
                {
                    case (eConversioneResult.eOk):
                        Global.strErrLog += ("\r\n        " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "  fine ok");
                        break;
                    case (eConversioneResult.eCancelledByUser):
                    case (eConversioneResult.eAbort):
                        string slabort = " ELABORAZIONE ANNULLATA ";
                        if (_result.result == eConversioneResult.eAbort)
                        {
                            slabort += " a causa di errori";
                        }
                        else
                        {
                            slabort += " dall'utente";
                        }
                        Global.strErrLogFileSingolo += (System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + slabort);
                        Global.strErrLog += ("\r\n        " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + slabort);
                        break;
                }
                UII.AvanzamentoEnd();
                // The per-file log goes to the log path computed in preApri and is then cleared,
                // so the next file starts an empty log.
                Global.saveStringToPathName(Global.strErrLogFileSingolo, _FileCurlog);
                Global.strErrLogFileSingolo = "";
                GC.Collect();
            }
            return _result;
        }
        #endregion
    }
    // classi delle eccezioni
    /// <summary>
    /// Exception condizione valida non bloccante procede con scarto singolo elemento
    /// </summary>
    public class VestCNWarning : Exception
    {
        /// <summary>
        /// Thrown by handlePunto and by the projection check; the catch blocks in the parser test
        /// for this type to log and continue rather than stop.
        /// </summary>
        public VestCNWarning(string message)
            : base(message)
        {
        }
    }
    /// <summary>
    /// Exception condizione valida ma bloceante per tutta l'elaborazione
    /// </summary>
    public class VestCNErr : Exception
    {
        /// <summary>
        /// Thrown when the retry of the DXF write fails; eseguiConversioneFile catches it like any
        /// other exception and records eAbort.
        /// </summary>
        public VestCNErr(string message)
            : base(message)
        {
        }
    }
    /// <summary>
    /// Exception imprevista e sicuramente bloceante per tutta l'elaborazione elaborazione
    /// </summary>
    public class VestCNFatal : Exception
    {
        public VestCNFatal(string message)
            : base(message)
        {
        }
    }
}
