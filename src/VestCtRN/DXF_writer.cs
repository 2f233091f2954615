// DXF_writer.cs
// classe per gestire le strutture ausiliarie e la scrittura in formato DXF di files separati
// a mano a mano che vengono letti e decodificati i records in CTRN2
//
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;


namespace VestCtRN
{
    /// <summary>
    /// Builds the DXF output for one conversion. The constructor sets up the writers and dxf_init
    /// resets the per-run state. dxf_testa copies a seed DXF up to its ENTITIES line and
    /// regenerates the header and tables on the way. The drawing methods (dxf_polilinea, dxf_testo,
    /// dxf_linea and others) append entities to one writer per type letter A, L, P or T. dxf_coda
    /// closes the sections and fills the deferred parts, and WriteToFile saves one file or four,
    /// depending on FlagsConversione.gbSeparaDXFALPT. One counter hands out the hexadecimal handles
    /// of the R14 form, so the order of these calls decides the handle values.
    /// </summary>
    class DXF_writer
    {
        /// <summary>
        /// Start value of the handle counter. nextProgEntNum increments before returning, so after
        /// dxf_init the first handle given out is 2.
        /// </summary>
        private const int gcLngProgEntNumInit = 1;
        /// <summary>
        /// Message prefix thrown by testa_blocks_inizioBlock when a BLOCK header in the seed does
        /// not carry group 8 and then group 2 in that order. The thrown text adds the seed line
        /// count.
        /// </summary>
        private const string lstrerrbl = "descriz. blocco con ordine dei tag diverso da quello atteso ";

        /// <summary>
        /// Output path set. pathName_singolo is used when everything goes into one file, and
        /// pathName_A, _L, _P and _T when the output is split. RetryWriteToFile swaps it
        /// temporarily.
        /// </summary>
        private OutputDXFFilePathname _objFilePathNom;
        /// <summary>
        /// Main composite writer. It receives the seed copy, the header, the tables and the blocks.
        /// In single-file mode it also receives the four per-type composites and the closing
        /// sections.
        /// </summary>
        private WriterComposto _sbr = null;
        /// <summary>
        /// Segment split off from _sbr right after the $HANDSEED group code in testa_header. It
        /// stays empty until dxf_coda writes the next free handle into it, so the header can carry
        /// a value that is known only at the end.
        /// </summary>
        private IWriter _sbrHandSeed = null;
        //
        private IWriter _sbr4Testi = null;
        /// <summary>
        /// Per-type composites for the letters A, L, P and T (the T one is declared just above).
        /// Each one holds the entity writer of its type, preceded in split mode by a header
        /// segment.
        /// </summary>
        private IWriter _sbr3Punti = null;
        private IWriter _sbr2Linee = null;
        private IWriter _sbr1Aree = null;
        // valorizzati solo nel caso di file separati per tipo: intestazioni dei writer composti per tipo
        private IWriter _sbrHead4Testi = null;
        /// <summary>
        /// Together with _sbrHead4Testi above, these keep the current segment of each per-type
        /// composite as it stood before the entity writer was appended. dxf_coda then has
        /// writeTo4writers put the shared header into them.
        /// </summary>
        private IWriter _sbrHead3Punti = null;
        private IWriter _sbrHead2Linee = null;
        private IWriter _sbrHead1Aree = null;
        //
        private IWriter _sbrEnt4Testi = null;
        /// <summary>
        /// Entity writers that the drawing methods append to, chosen by getEntityStringBuilder from
        /// the type letter. They are temp-file writers when gOptUseTmpFileStreams is set and memory
        /// writers otherwise.
        /// </summary>
        private IWriter _sbrEnt3Punti = null;
        private IWriter _sbrEnt2Linee = null;
        private IWriter _sbrEnt1Aree = null;
        //
        private int gLngProgEntNum = 0;
        /// <summary>
        /// Incremented once per dxf_polilinea call and set back to 0 by dxf_init.
        /// </summary>
        private int lldebugpolycount = 0;
        /// <summary>
        /// Number of seed lines read so far. dxf_testa resets it and each reader adds one per
        /// ReadLine, so the exceptions in testa_blocks_inizioBlock can point at the line being
        /// read.
        /// </summary>
        private int llInputRowCount = 0;
        /// <summary>
        /// Handle reserved by HandleStyleDefault for the first STYLE record. 0 means not yet
        /// reserved, and dxf_init puts it back to 0.
        /// </summary>
        private int gLngProgStyleDefault = 0;
        //
        internal Queue _usedBlocks = new Queue();
        //
        private int giIdStyleShx = -1;
        //
        private Hashtable gRepertorioLayHash = new Hashtable();
        //
        private rectangle _regioneBoundingExtent = null;
        /// <summary>
        /// Fetches the drawing extent from FlagsConversione on first use and caches it for the life
        /// of this writer, so the header extents and the viewport centring use the same rectangle.
        /// </summary>
        private rectangle regioneBoundingExtent { get {
            if (_regioneBoundingExtent == null) {
                _regioneBoundingExtent = FlagsConversione.regioneBoundingExtent();
            }
            return _regioneBoundingExtent;
        } }
        //
        private FCN_parser _parentParser;
        //
        internal void Dispose() {
            // Each writer is disposed inside its own try, so a failure on one does not stop the
            // others; exceptions are discarded.
            try { _sbr._Dispose(); } catch (Exception ) { }
            try { _sbr4Testi.Dispose(); } catch (Exception ) { }
            try { _sbr3Punti.Dispose(); } catch (Exception ) { }
            try { _sbr2Linee.Dispose(); } catch (Exception ) { }
            try { _sbr1Aree.Dispose(); } catch (Exception ) { }
            // Asks the garbage collector to collect the generation this object currently lives in,
            // after the writers above have been released.
            try { GC.Collect(GC.GetGeneration(this)); } catch (Exception ) { }
            _sbr4Testi = null;
            _sbr3Punti = null;
            _sbr2Linee = null;
            _sbr1Aree = null;
        }
        /// <summary>
        /// Finishes the output once the entities are written. It fills the BLOCK_RECORD table,
        /// closes the ENTITIES section, adds OBJECTS sections in the R14 form, writes EOF and
        /// finally the handle seed. Single-file mode appends the per-type composites to _sbr in the
        /// order A, L, P, T. Split mode closes each per-type composite on its own and then gives
        /// each a copy of the header. Handles are taken in this order, so the seed written last is
        /// one above the last handle taken from the counter.
        /// </summary>
        internal void dxf_coda()
        {
            string err;
            try {
                // Runs first so that the BLOCK_RECORD handles are taken before those of the
                // OBJECTS sections. It does nothing outside the R14 form.
                testa_block_records_popola();
                //
                if (!FlagsConversione.gbSeparaDXFALPT) {
                    // Single-file mode: the four per-type composites follow the tables and blocks
                    // in _sbr. One ENDSEC then closes the ENTITIES section that dxf_testa left
                    // open.
                    this._sbr.Append(this._sbr1Aree);
                    this._sbr.Append(this._sbr2Linee);
                    this._sbr.Append(this._sbr3Punti);
                    this._sbr.Append(this._sbr4Testi);
                    this._sbr.Append("0\r\nENDSEC\r\n");
                    // testa_objectsSection reserves four handles each time it runs.
                    if (FlagsConversione.gbR14 > 0) {
                        testa_objectsSection(_sbr);
                    }
                    this._sbr.Append("0\r\nEOF\r\n");
                } else {
                    // Split mode: each per-type output gets its own ENDSEC, its own EOF and, in
                    // the R14 form, its own OBJECTS section, which takes sixteen handles across
                    // the four files.
                    _sbr4Testi.Append("0\r\nENDSEC\r\n");
                    _sbr3Punti.Append("0\r\nENDSEC\r\n"); ;
                    _sbr2Linee.Append("0\r\nENDSEC\r\n");
                    _sbr1Aree.Append("0\r\nENDSEC\r\n");
                    //
                    if (FlagsConversione.gbR14 > 0) {
                        testa_objectsSection(_sbr4Testi);
                        testa_objectsSection(_sbr3Punti);
                        testa_objectsSection(_sbr2Linee);
                        testa_objectsSection(_sbr1Aree);
                    }
                    //
                    this._sbr4Testi.Append("0\r\nEOF\r\n");
                    this._sbr3Punti.Append("0\r\nEOF\r\n");
                    this._sbr2Linee.Append("0\r\nEOF\r\n");
                    this._sbr1Aree.Append("0\r\nEOF\r\n");
                }
                //il seme degli handle dopo le sezioni OBJECTS, che ne riservano altri; poi l'intestazione va nei file separati
                this._sbrHandSeed.Append(nextProgEntNum().ToString("X"));
                this._sbrHandSeed.Append("\r\n");
                if (FlagsConversione.gbSeparaDXFALPT) {
                    // In split mode the header and tables held in _sbr, including the handle seed
                    // just written, go into the four head segments, so each separate file starts
                    // with the same header.
                    _sbr.writeTo4writers(_sbrHead4Testi, _sbrHead3Punti, _sbrHead2Linee, _sbrHead1Aree);
                }
            } catch (Exception e) {
                // The failure is added to both the per-file and the global error log and then
                // rethrown. A VestCNWarning is first shown in a message box.
                err = "errore gestion ememoria per " + this._objFilePathNom.logDescr + " : " + e.Message ;
                Global.strErrLogFileSingolo += err ;
                Global.strErrLog += err ;
                if (e is VestCNWarning) {
                    MessageBox.Show(Global.gIWin32Window,e.Message) ;
                    throw e;
                } else {
                    throw e;
                }
            }
        }
        /// <summary>
        /// Saves one composite writer to a path and returns the result of SaveToFile, passing its
        /// error description back through aErrDescr. Exceptions are logged to both error logs and
        /// rethrown, with a message box first for a VestCNWarning.
        /// </summary>
        private bool WriteSbrToFile(WriterComposto asbr, string asFilePathNom, out string aErrDescr) {
            aErrDescr = null;
            string err;
            if (asbr == null) {
                err = "errore scrittura di " + asFilePathNom + " : writer non allocato";
                Global.strErrLogFileSingolo += err;
                Global.strErrLog += err;
            }
            try {
                return asbr.SaveToFile(asFilePathNom, out aErrDescr);
            } catch (Exception e) {
                err = "errore scrittura di " + asFilePathNom + " : " + e.Message;
                Global.strErrLogFileSingolo += err;
                Global.strErrLog += err;
                if (e is VestCNWarning) {
                    MessageBox.Show(Global.gIWin32Window, e.Message);
                    throw e;
                } else {
                    throw e;
                }
            }
        }
        /// <summary>
        /// Writes the output to disk and returns false or throws as WriteSbrToFile does.
        /// </summary>
        internal bool WriteToFile(out string aErrDescr)
        {
            aErrDescr = null;
            // In single-file mode only _sbr is saved, to pathName_singolo.
            if (!FlagsConversione.gbSeparaDXFALPT) {
                return WriteSbrToFile(this._sbr,_objFilePathNom.pathName_singolo, out aErrDescr);
            } else {
                string descrT = null;
                string descrP = null;
                string descrL = null;
                string descrA = null;
                bool r;
                // The && chain stops at the first save that returns false. The files after it in
                // the order A, L, P, T are then not written, and their descriptions stay null.
                r = WriteSbrToFile((WriterComposto)_sbr1Aree, this._objFilePathNom.pathName_A, out descrA);
                r = r && WriteSbrToFile((WriterComposto)_sbr2Linee, this._objFilePathNom.pathName_L, out descrL);
                r = r && WriteSbrToFile((WriterComposto)_sbr3Punti, this._objFilePathNom.pathName_P, out descrP);
                r = r && WriteSbrToFile((WriterComposto)_sbr4Testi, this._objFilePathNom.pathName_T, out descrT);
                //
                aErrDescr = descrA;
                if (aErrDescr != null && descrL != null && aErrDescr != "" && descrL != "") {
                    aErrDescr += "\r\n";
                }
                aErrDescr += descrL;
                if (aErrDescr != null && descrP != null && aErrDescr != "" && descrP != "") {
                    aErrDescr += "\r\n";
                }
                aErrDescr += descrP;
                if (aErrDescr != null && descrT != null && aErrDescr != "" && descrT != "") {
                    aErrDescr += "\r\n";
                }
                aErrDescr += descrT;
                //
                return r;
            }
        }
        /// <summary>
        /// Writes again, either to a new path set or, when aNewObjFilePathNom is null, to the
        /// current one. The original path set is restored in finally, so the writer keeps its own
        /// paths even when the retry throws.
        /// </summary>
        internal bool RetryWriteToFile(OutputDXFFilePathname aNewObjFilePathNom, out string aErrDescr) {
            aErrDescr = null;
            OutputDXFFilePathname objSaveOutputDXFFilePathname = _objFilePathNom;
            try {
                if (aNewObjFilePathNom != null) {
                    _objFilePathNom = aNewObjFilePathNom;
                }
                return this.WriteToFile(out aErrDescr);
            } finally {
                _objFilePathNom = objSaveOutputDXFFilePathname;
            }
        }
        /// <summary>
        /// Builds the writer tree: _sbr for the header and tables, and for each type letter a
        /// composite that contains its entity writer. The entity writers must exist before any
        /// drawing method runs, since those methods append to them through getEntityStringBuilder.
        /// </summary>
        internal DXF_writer(OutputDXFFilePathname aobjFilePathNom,FCN_parser aParentParser)
        {
            _parentParser = aParentParser;
            _objFilePathNom = aobjFilePathNom;
            _sbr = new WriterComposto();
            // Temp-file names derive from the final output names. In single-file mode they are
            // pathName_singolo plus ".T.tmp", ".P.tmp", ".L.tmp" or ".A.tmp"; in split mode they
            // are each type's own path plus ".tmp".
            if (FlagsConversione.gOptUseTmpFileStreams) {
                if (!FlagsConversione.gbSeparaDXFALPT) {
                    _sbrEnt4Testi = new tmpFileWriter(this._objFilePathNom.pathName_singolo + ".T.tmp");
                    _sbrEnt3Punti = new tmpFileWriter(this._objFilePathNom.pathName_singolo + ".P.tmp");
                    _sbrEnt2Linee = new tmpFileWriter(this._objFilePathNom.pathName_singolo + ".L.tmp");
                    _sbrEnt1Aree = new tmpFileWriter(this._objFilePathNom.pathName_singolo + ".A.tmp");
                } else {
                    _sbrEnt4Testi = new tmpFileWriter(this._objFilePathNom.pathName_T + ".tmp");
                    _sbrEnt3Punti = new tmpFileWriter(this._objFilePathNom.pathName_P + ".tmp");
                    _sbrEnt2Linee = new tmpFileWriter(this._objFilePathNom.pathName_L + ".tmp");
                    _sbrEnt1Aree = new tmpFileWriter(this._objFilePathNom.pathName_A + ".tmp");
                }
            } else {
                _sbrEnt4Testi = new MemoryWriter();
                _sbrEnt3Punti = new MemoryWriter();
                _sbrEnt2Linee = new MemoryWriter();
                _sbrEnt1Aree = new MemoryWriter();
            }
            _sbr4Testi = new WriterComposto();
            _sbr3Punti = new WriterComposto();
            _sbr2Linee = new WriterComposto();
            _sbr1Aree = new WriterComposto();
            // Each head segment is captured before the entity writer is appended, so in split mode
            // it sits ahead of the entities in its composite and later receives the header.
            if (FlagsConversione.gbSeparaDXFALPT) {
                _sbrHead4Testi = ((WriterComposto)_sbr4Testi).current;
                _sbrHead3Punti = ((WriterComposto)_sbr3Punti).current;
                _sbrHead2Linee = ((WriterComposto)_sbr2Linee).current;
                _sbrHead1Aree = ((WriterComposto)_sbr1Aree).current;
            }
            ((WriterComposto)_sbr4Testi).Append(_sbrEnt4Testi);
            ((WriterComposto)_sbr3Punti).Append(_sbrEnt3Punti);
            ((WriterComposto)_sbr2Linee).Append(_sbrEnt2Linee);
            ((WriterComposto)_sbr1Aree).Append(_sbrEnt1Aree);
        }
        /// <summary>
        /// Returns the repertorio entry for aLayInfo.hashKey. With bCrealo false, a key not present
        /// gives null. With bCrealo true, an absent entry is built from the layer info, filled by
        /// the Param routine for its type letter, given its update flag and stored.
        /// </summary>
        internal tRepertorioLayerEntry gRepertorioLayGet(tLayerInfo aLayInfo, bool bCrealo) {
            tRepertorioLayerEntry lrle = (tRepertorioLayerEntry)gRepertorioLayHash[aLayInfo.hashKey];
            if (bCrealo) {
                if (lrle == null) {
                    string lstrerr ;
                    lrle = new tRepertorioLayerEntry();
                    lrle.nome = aLayInfo.layerBase;
                    lrle.tipo = aLayInfo.tipo;
                    lrle.classe = aLayInfo.classe;
                    lrle.subClasse = aLayInfo.subClasse;
                    // The type letter A, L, P or T selects the parameter routine; type A also
                    // receives the Pat object of the parent parser's geometry.
                    switch (aLayInfo.tipo) {
                    case 'A':
                            Param.param_aree(ref lrle,aLayInfo.classe,aLayInfo.subClasse,_parentParser._geom.Pat);
                            break;
                    case 'L':
                            Param.param_linee(ref lrle,aLayInfo.classe,aLayInfo.subClasse);
                            break;
                    case 'P':
                            Param.param_punti(ref lrle,aLayInfo.classe,aLayInfo.subClasse) ;
                            break;
                    case 'T':
                            Param.param_testi(ref lrle,aLayInfo.classe,aLayInfo.subClasse);
                        break ;
                    // An unrecognised type is logged, but the entry is still created without type
                    // parameters and stored below.
                    default:
                            lstrerr = "\r\nerrore classe ='" + aLayInfo.layer + "' del tipo non gestito'" + aLayInfo.tipo + "'";
                            Global.strErrLog += lstrerr;
                            Global.strErrLogFileSingolo += lstrerr;
                        break ;
                    }
                    // Without the storico option a new entry is registered with update flag '0';
                    // with it, the layer's own flagAggiornamento is used.
                    if (!FlagsConversione.gOpt_storico) { 
						lrle.addAggiornamento_IfMissing(aLayInfo,'0');
					} else { 
						lrle.addAggiornamento_IfMissing(aLayInfo,aLayInfo.flagAggiornamento);
					}
                    // Add is reached only after the lookup above returned null for this key.
                    gRepertorioLayHash.Add(aLayInfo.hashKey, lrle);
                } else { 
                    // An existing entry gains further update flags only in storico mode; otherwise
                    // it is returned unchanged.
                    if (FlagsConversione.gOpt_storico) { 
						lrle.addAggiornamento_IfMissing(aLayInfo,aLayInfo.flagAggiornamento);
					}
            }
            }
            return lrle;
        }
        //
        private void testa_objectsSection(IWriter asbr)
        {
            // serve con opzione solo R14
            int ll2;
            int ll3;
            int ll4;
            int ll5;
            // Writes a whole OBJECTS section using four consecutive handles: ll2 for the root
            // dictionary, ll3 for ACAD_GROUP, ll4 for ACAD_MLINESTYLE and ll5 for the STANDARD
            // multiline style. Example: with the counter at 40, the handles are 41 to 44, written
            // as 29, 2A, 2B and 2C. The method closes the section with its own ENDSEC.
            ll2 = nextProgEntNum();
            ll3 = nextProgEntNum();
            ll4 = nextProgEntNum();
            ll5 = nextProgEntNum();
            // --
            asbr.Append("0\r\n");
            asbr.Append("SECTION\r\n");
            asbr.Append("2\r\n");
            asbr.Append("OBJECTS\r\n");
            // Root dictionary (required)
            asbr.Append("0\r\n");
            asbr.Append("DICTIONARY\r\n");
            asbr.Append("5\r\n");
            asbr.Append(ll2.ToString("X"));
            asbr.Append("\r\n");
            asbr.Append("100\r\n");
            asbr.Append("AcDbDictionary\r\n");
            asbr.Append("3\r\n");
            asbr.Append("ACAD_GROUP\r\n");
            asbr.Append("350\r\n");
            asbr.Append(ll3.ToString("X"));
            asbr.Append("\r\n");
            asbr.Append("3\r\n");
            asbr.Append("ACAD_MLINESTYLE\r\n");
            asbr.Append("350\r\n");
            asbr.Append(ll4.ToString("X"));
            asbr.Append("\r\n");
            // -- dizionario ACAD_GROUP
            asbr.Append("0\r\n");
            // Group 330 inside the ACAD_REACTORS braces points back to the owner, here the root
            // dictionary ll2. The MLINESTYLE dictionary and the style record below follow the same
            // pattern, each with its own owner.
            asbr.Append("DICTIONARY\r\n");
            asbr.Append("5\r\n");
            asbr.Append(ll3.ToString("X"));
            asbr.Append("\r\n");
            asbr.Append("102\r\n");
            asbr.Append("{ACAD_REACTORS\r\n");
            asbr.Append("330\r\n");
            asbr.Append(ll2.ToString("X"));
            asbr.Append("\r\n");
            asbr.Append("102\r\n");
            asbr.Append("}\r\n");
            asbr.Append("100\r\n");
            asbr.Append("AcDbDictionary\r\n");
            // -- dizionario ACAD_MLINESTYLE
            asbr.Append("0\r\n");
            asbr.Append("DICTIONARY\r\n");
            asbr.Append("5\r\n");
            asbr.Append(ll4.ToString("X"));
            asbr.Append("\r\n");
            asbr.Append("102\r\n");
            asbr.Append("{ACAD_REACTORS\r\n");
            asbr.Append("330\r\n");
            asbr.Append(ll2.ToString("X"));
            asbr.Append("\r\n");
            asbr.Append("102\r\n");
            asbr.Append("}\r\n");
            asbr.Append("100\r\n");
            asbr.Append("AcDbDictionary\r\n");
            asbr.Append("3\r\n");
            asbr.Append("STANDARD\r\n");
            asbr.Append("350\r\n");
            asbr.Append(ll5.ToString("X"));
            asbr.Append("\r\n");
            // -- MLINESTYLE STANDARD
            asbr.Append("0\r\n");
            // STANDARD multiline style with two elements (group 71) at offsets +0.5 and -0.5,
            // colour 256 and linetype BYLAYER.
            asbr.Append("MLINESTYLE\r\n");
            asbr.Append("5\r\n");
            asbr.Append(ll5.ToString("X"));
            asbr.Append("\r\n");
            asbr.Append("102\r\n");
            asbr.Append("{ACAD_REACTORS\r\n");
            asbr.Append("330\r\n");
            asbr.Append(ll4.ToString("X"));
            asbr.Append("\r\n");
            asbr.Append("102\r\n");
            asbr.Append("}\r\n");
            asbr.Append("100\r\n");
            asbr.Append("AcDbMlineStyle\r\n");
            asbr.Append("2\r\n");
            asbr.Append("STANDARD\r\n");
            asbr.Append("70\r\n");
            asbr.Append("0\r\n");
            asbr.Append("3\r\n");
            asbr.Append("\r\n");
            asbr.Append("62\r\n");
            asbr.Append("256\r\n");
            asbr.Append("51\r\n");
            asbr.Append("90.0\r\n");
            asbr.Append("52\r\n");
            asbr.Append("90.0\r\n");
            asbr.Append("71\r\n");
            asbr.Append("2\r\n");
            asbr.Append("49\r\n");
            asbr.Append("0.5\r\n");
            asbr.Append("62\r\n");
            asbr.Append("256\r\n");
            asbr.Append("6\r\n");
            asbr.Append("BYLAYER\r\n");
            asbr.Append("49\r\n");
            asbr.Append("-0.5\r\n");
            asbr.Append("62\r\n");
            asbr.Append("256\r\n");
            asbr.Append("6\r\n");
            asbr.Append("BYLAYER\r\n");
            asbr.Append("0\r\n");
            asbr.Append("ENDSEC\r\n");
        }
        /// <summary>
        /// Copies the VPORT table from the seed, reading tag and value lines in pairs. In the R14
        /// form the table and each VPORT record get a handle and subclass markers. Names under
        /// group 2 are upper-cased, and the values of groups 12, 22, 40 and 41 are replaced with
        /// figures from the drawing extent. The method returns right after copying a 0 followed by
        /// ENDSEC or ENDTAB.
        /// </summary>
        private void testa_vports(StreamReader lfisr)
        {
            string lsin;
            dxf_writeProgEntNum(_sbr);
            if(FlagsConversione.gbR14 > 0) {
                _sbr.Append("100\r\nAcDbSymbolTable\r\n");
            }
            while ((lsin = lfisr.ReadLine()) != null) {
                llInputRowCount++;
                lsin = lsin.Trim();
                _sbr.Append(lsin );
                _sbr.Append("\r\n");
                // Group 0 starts a new record or ends the table, so its value is read and copied
                // before deciding what follows.
                if (lsin == "0") {
                    lsin = lfisr.ReadLine();
                    llInputRowCount++;
                    lsin = lsin.Trim();
                    _sbr.Append(lsin);
                    _sbr.Append("\r\n");
                    if (lsin.StartsWith("VPORT")) {
                        dxf_writeProgEntNum(_sbr);
                        if (FlagsConversione.gbR14 > 0) {
                            _sbr.Append("100\r\nAcDbSymbolTableRecord\r\n100\r\nAcDbViewportTableRecord\r\n");
                        }
                    } else if (lsin.StartsWith("ENDSEC")) {
                        return;
                    } else if (lsin.StartsWith("ENDTAB")) {
                        return;
                    }
                } else if (lsin == "2") {
                    // Record names under group 2 are trimmed and upper-cased before being written.
                    lsin = lfisr.ReadLine();
                    llInputRowCount++;
                    lsin = lsin.Trim().ToUpper();
                    _sbr.Append(lsin);
                    _sbr.Append("\r\n");
                } else if (lsin == "12") {
                    //' centra finestra in X
                    lsin = lfisr.ReadLine();
                    llInputRowCount++;
                    // The seed value is read and discarded, and the extent's medx is written in
                    // its place with at most two decimals.
                    _sbr.Append(intlFormat(regioneBoundingExtent.medx(), "########0.##"));
                    _sbr.Append("\r\n");
                } else if (lsin == "22") {
                    //' centra finestra in Y
                    lsin = lfisr.ReadLine();
                    llInputRowCount++;
                    _sbr.Append(intlFormat(regioneBoundingExtent.medy(), "########0.##"));
                    _sbr.Append("\r\n");
                } else if (lsin == "40") {
                    //' specifica altezza
                    lsin = lfisr.ReadLine();
                    llInputRowCount++;
                    // Same replacement for group 40 here and group 41 below, using the extent's h
                    // and w.
                    _sbr.Append(intlFormat(regioneBoundingExtent.h(), "########0.##"));
                    _sbr.Append("\r\n");
                } else if (lsin == "41") {
                    //' spcifica larghezza
                    lsin = lfisr.ReadLine();
                    llInputRowCount++;
                    _sbr.Append(intlFormat(regioneBoundingExtent.w(), "########0.##"));
                    _sbr.Append("\r\n");
                } else {
                    // Any other group keeps its seed value, trimmed.
                    lsin = lfisr.ReadLine();
                    llInputRowCount++;
                    _sbr.Append(lsin.Trim());
                    _sbr.Append("\r\n");
                }
            }
        }
        /// <summary>
        /// Writes a fixed set of header variables built from the drawing extent and the flags, then
        /// discards the seed's own header up to its ENDSEC, which is copied. $ACADVER is AC1014 in
        /// the R14 form and AC1009 otherwise. The R14 form also gets $ACADMAINTVER and
        /// $DWGCODEPAGE.
        /// </summary>
        private void testa_header(StreamReader lfisr)
        {
            string lsin;
            double x ;
            double y ;
            //
            _sbr.Append("9\r\n");
            _sbr.Append("$ACADVER\r\n");
            _sbr.Append("1\r\n");
            if(FlagsConversione.gbR14 > 0) {
                _sbr.Append("AC1014\r\n");
                _sbr.Append("9\r\n");
                _sbr.Append("$ACADMAINTVER\r\n");
                _sbr.Append("70\r\n");
                _sbr.Append("0\r\n");
                _sbr.Append("9\r\n");
                _sbr.Append("$DWGCODEPAGE\r\n");
                _sbr.Append("3\r\n");
                _sbr.Append("ANSI_1252\r\n");
            } else {
                _sbr.Append("AC1009\r\n");
            }
            _sbr.Append("9\r\n");
            _sbr.Append("$INSBASE\r\n");
            _sbr.Append("10\r\n");
            _sbr.Append("0.0\r\n");
            _sbr.Append("20\r\n");
            _sbr.Append("0.0\r\n");
            _sbr.Append("30\r\n");
            _sbr.Append("0.0\r\n");
            _sbr.Append("9\r\n");
            // The minimum corner of the extent feeds both $EXTMIN and $LIMMIN, and the maximum
            // corner feeds $EXTMAX and $LIMMAX below. The values pass through intlFormat, so the
            // decimal separator is a dot in any culture.
            x = regioneBoundingExtent.minx;
            y = regioneBoundingExtent.miny;
            _sbr.Append("$EXTMIN\r\n");
            _sbr.Append("10\r\n");
            _sbr.Append(intlFormat(x, "########0.##"));
            _sbr.Append("\r\n");
            _sbr.Append("20\r\n");
            _sbr.Append(intlFormat(y, "########0.##"));
            _sbr.Append("\r\n");
            _sbr.Append("30\r\n");
            _sbr.Append("0.0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$LIMMIN\r\n");
            _sbr.Append("10\r\n");
            _sbr.Append(intlFormat(x, "########0.##"));
            _sbr.Append("\r\n");
            _sbr.Append("20\r\n");
            _sbr.Append(intlFormat(y, "########0.##"));
            _sbr.Append("\r\n");
            _sbr.Append("9\r\n");
            x = regioneBoundingExtent.maxx;
            y = regioneBoundingExtent.maxy;
            _sbr.Append("$EXTMAX\r\n");
            _sbr.Append("10\r\n");
            _sbr.Append(intlFormat(x, "########0.##"));
            _sbr.Append("\r\n");
            _sbr.Append("20\r\n");
            _sbr.Append(intlFormat(y, "########0.##"));
            _sbr.Append("\r\n");
            _sbr.Append("30\r\n");
            // The $EXTMAX elevation is fixed at 10100.00, while $EXTMIN uses 0.0.
            _sbr.Append("10100.00\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$LIMMAX\r\n");
            _sbr.Append("10\r\n");
            _sbr.Append(intlFormat(x, "########0.##"));
            _sbr.Append("\r\n");
            _sbr.Append("20\r\n");
            _sbr.Append(intlFormat(y, "########0.##"));
            _sbr.Append("\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$UNITMODE\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$MEASUREMENT\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("1\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$ANGBASE\r\n");
            _sbr.Append("50\r\n");
            _sbr.Append("0.0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$ANGDIR\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$PDMODE\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$PDSIZE\r\n");
            _sbr.Append("40\r\n");
            _sbr.Append("0.0\r\n");
            /* -- scritta qui per distinguerla dalle successive
            $PLINEWID
            40
            0.13                  < specifica larg polilinee globale x comodità
              */
            _sbr.Append("9\r\n");
            _sbr.Append("$PLINEWID\r\n");
            _sbr.Append("40\r\n");
            // The width scales with the plot scale: gdPltScala 2 gives 0.26. The format drops
            // trailing zeros, and intlFormat turns a comma separator into a dot.
            _sbr.Append(intlFormat(0.13 * FlagsConversione.gdPltScala, "###0.####"));
            _sbr.Append("\r\n");
            //
            _sbr.Append("9\r\n");
            _sbr.Append("$PLINEGEN\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("1\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$SPLINETYPE\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("6\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$CMLJUST\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("1\r\n");
                            /* ' justification                   '
                                ' 0 =  Top
                                ' 1 =  Middle
                                ' 2 =  Bottom  */
            _sbr.Append("9\r\n");
            _sbr.Append("$COORDS\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("2\r\n");
                            /* '  controls when coordinate and distance information updates
                                '  in the status line:
                                '    0 - Update the coordinate display only when a new point is
                                '  specified.
                                '    1 - (default) Continuously update the coordinate display.
                                '    2 - Update the coordinate display and enable preset distance
                                '        and angle point selection when a distance or angle prompt
                                '        is issued (also called distance display mode) */
            _sbr.Append("9\r\n");
            _sbr.Append("$DIMSCALE\r\n");
            _sbr.Append("40\r\n");
            _sbr.Append("1\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$LIMCHECK\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$PLIMCHECK\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$TILEMODE\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("1\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$VISRETAIN\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$HANDLING\r\n");
            _sbr.Append("70\r\n");
            _sbr.Append("0\r\n");
            _sbr.Append("9\r\n");
            _sbr.Append("$HANDSEED\r\n");
            _sbr.Append("5\r\n");
            // $HANDSEED gets only its group code here. The value goes into the split-off segment
            // kept in _sbrHandSeed, which dxf_coda fills once the last handle has been reserved.
            _sbrHandSeed = _sbr.Spezza();
            //
            _sbr.Spezza();
            _sbr.Append("9\r\n");
            _sbr.Append("$PSLTSCALE\r\n");
            _sbr.Append("70\r\n");
            // $PSLTSCALE is 1 unless gbOpt_LinW is set, in which case it is 0.
            if (!FlagsConversione.gbOpt_LinW) {
                _sbr.Append("1\r\n");
            } else {
                _sbr.Append("0\r\n");
            }
            _sbr.Append("9\r\n");
            _sbr.Append("$PLINEWID\r\n");
            _sbr.Append("40\r\n");
            _sbr.Append("0.13\r\n");
            // This "0" is the group code of the ENDSEC copied below. The loop discards seed header
            // lines until a trimmed line equals ENDSEC; if the seed has none, the reader reaches
            // its end and no ENDSEC is written.
            _sbr.Append("0\r\n");
            while ((lsin = lfisr.ReadLine()) != null) {
                llInputRowCount++;
                lsin = lsin.Trim();
                if (lsin == "ENDSEC") {
                    _sbr.Append(lsin);
                    _sbr.Append("\r\n");
                    return;
                }
            }
        }
        //
        internal string testa_ltypeNom(int aicodlin)
        {
            // Linetype name for a code. It is CONTINUOUS when gOpt_vest is set and the code is
            // below 165; otherwise "FVG25", or "FVG05" with gb5000, followed by the code padded to
            // three digits. Example: code 7 without gOpt_vest and without gb5000 gives "FVG25007".
            if (FlagsConversione.gOpt_vest && aicodlin < 165) {
                return "CONTINUOUS";
            } else {
                if (!FlagsConversione.gb5000) {
                    return "FVG25" + aicodlin.ToString("000");
                } else {
                    return "FVG05" + aicodlin.ToString("000");
                }
            }
        }
        /// <summary>
        /// Writes the LAYER records for one repertorio entry and decides _nomeLayerBlocco, the
        /// layer its blocks will use. The primo-impianto update is looked up with the first two
        /// characters of Global.gstrLayPrimoImpianto. An exception during that lookup is swallowed
        /// and leaves lAgg null.
        /// </summary>
        private void testa_Layer_salva(tRepertorioLayerEntry arle)
        {
            tAggiornamento lAgg = null;
            string lsPrimoImpianto = Global.gstrLayPrimoImpianto.Substring(0,2);
            try {
                lAgg = arle.Aggiornamento(lsPrimoImpianto);
            }catch {
            }
            tLayerLayers lloLayerLayers = null;
            // lloLayerLayers stays null when there is no primo-impianto update. That decides below
            // whether an extra block layer is declared.
            if (lAgg != null) {
                lloLayerLayers = lAgg.getLayers(eAggiornamentoStato.e0);
            }
            string lsflayPrimoImpianto = null;
            bool lbLayBloccoInitialized = false;
            // Without storico, one layer set (state e0 of the primo-impianto update) is written,
            // and its primo-impianto layer name becomes the block layer.
            if (!FlagsConversione.gOpt_storico) {
                // prende stato attuale
                this.testa_layer_salvaneUno(arle, false, lloLayerLayers);
                arle._nomeLayerBlocco = lloLayerLayers.layerPrimoImpianto;
                lbLayBloccoInitialized = true;
            } else {
                // In storico mode every update's five slots 0 to 4 are visited and each non-null
                // slot is written. Slot 2 is written with isC true, which makes its colour
                // negative.
                foreach (tAggiornamento la in arle.Aggiornamenti) {
                    for (int i = 0; i <= 4;i++ ) {
                        tLayerLayers lloLayerLayersAgg = la._layerLayers[i];
                        if (lloLayerLayersAgg != null) {
                            // The first primo-impianto name met becomes the block layer name;
                            // later ones do not change it.
                            this.testa_layer_salvaneUno(arle, i == 2, lloLayerLayersAgg);
                            if (lsflayPrimoImpianto == null) {
                                lsflayPrimoImpianto = lloLayerLayersAgg.layerPrimoImpianto ;
                                arle._nomeLayerBlocco = lsflayPrimoImpianto;
                            }
                            // Set when some slot writes its output directly to its primo-impianto
                            // layer, so that layer already exists in the table.
                            if (lloLayerLayersAgg.layerOutput == lloLayerLayersAgg.layerPrimoImpianto) {
                                lbLayBloccoInitialized = true;
                            }
                        }
                    }
                }
                if (!lbLayBloccoInitialized) {
                    arle._nomeLayerBlocco = lsflayPrimoImpianto;
                }
            }
            // per i blocchi metto per ora X nl nome...
            if (arle.tipo != 'P') {
                // Types other than P get "X" in front of the block layer name, which is then cut
                // to 32 characters by tLayerLayers.trimTo32char. Type P keeps the name as it is.
                arle._nomeLayerBlocco = "X" + arle._nomeLayerBlocco;
                tLayerLayers.trimTo32char(ref arle._nomeLayerBlocco);
            }
            // When the entry has a block but no primo-impianto layer set, the block layer is
            // declared here so the table contains it. Type A uses the solid colour and skips this
            // when the layer was already written above.
            if (arle.bHasBlock && lloLayerLayers == null) {
                // inserisco qui il layer blk per evitare exception in caricamento dxf
                if (arle.tipo != 'A') {
                    this.testa_layer_salvaneUnoNonImpostato(arle._nomeLayerBlocco, arle.gcolore);
                } else {
                    if (!lbLayBloccoInitialized) {
                        this.testa_layer_salvaneUnoNonImpostato(arle._nomeLayerBlocco, arle.gcoloreSolid);
                    }
                }
            }
        }
        /// <summary>
        /// Writes a bare LAYER record with the name, flags 0 and the given colour, without a
        /// linetype. Callers that need a linetype append group 6 themselves, as
        /// testa_layers_inner_layer0 does.
        /// </summary>
        private void testa_layer_salvaneUnoNonImpostato(string llay, int aColor) {
            int lli;
            salvaUnLayerHead();
            //
            this._sbr.Append("2\r\n");
            this._sbr.Append(llay);
            this._sbr.Append("\r\n");
            //
            this._sbr.Append("70\r\n");
            lli = 0;
            this._sbr.Append(lli.ToString());
            this._sbr.Append("\r\n");
            //          
            this._sbr.Append("62\r\n");
            this._sbr.Append(aColor.ToString());
            this._sbr.Append("\r\n");
        }
        /// <summary>
        /// Writes up to three LAYER records for one layer set: the main output layer with the
        /// entry's colour and linetype, an optional layerX record and an optional layerPortante
        /// record.
        /// </summary>
        private void testa_layer_salvaneUno(tRepertorioLayerEntry arle, bool isC, tLayerLayers al) {
            int lli = 0;
            bool lbMain = true;
            salvaUnLayerHead();
            //
            this._sbr.Append("2\r\n");
            this._sbr.Append(al.layerOutput);
            this._sbr.Append("\r\n");
            //
            this._sbr.Append("70\r\n");
            // The group 70 value is appended without a line end, because
            // testa_layer_salvaneunoImpostazioni starts with "\r\n".
            this._sbr.Append(lli.ToString());
            //
            int lcolore = arle.gcolore;
            string lnomeLinea = "CONTINUOUS";
            int lTratNum;

            bool lbStranaRoccia;
            bool lbLinW1a;

            // With a hatch description, the linetype name comes from its code through
            // testa_ltypeNom, and gStrana and bUsatoLayerPortante are taken from it. Without one,
            // both flags are false and the line stays CONTINUOUS.
            if (arle.gDescrTratteggio != null) {
                lnomeLinea = this.testa_ltypeNom(arle.gDescrTratteggio.giCodLin);
                lTratNum = arle.gDescrTratteggio.gTrt_n;
                lbStranaRoccia = arle.gDescrTratteggio.gStrana;
                lbLinW1a = arle.gDescrTratteggio.bUsatoLayerPortante;
            } else {
                lbLinW1a = false ;
                lbStranaRoccia = false;
                lTratNum = -1;
            }
            //
            this.testa_layer_salvaneunoImpostazioni(isC, ref lcolore, lnomeLinea, lbMain, lTratNum );
            //
            lbMain = false;
            // The X layer is written when gStrana is set, or for a type A entry whose hatch line
            // distance is non-zero or whose flag is gc_tratt_camp_piena, unless gbOpt_NoLayerX is
            // set. It always gets CONTINUOUS, because lbMain is now false.
            if (lbStranaRoccia || 
                (arle.tipo == 'A' && 
                ((arle.gArea_dDistLinee != 0.0 || arle.gArea_flagLinOrto == gc_tratt_flag.gc_tratt_camp_piena) &&
                 !FlagsConversione.gbOpt_NoLayerX))) {
                salvaUnLayerHead();
                //
                this._sbr.Append("2\r\n");
                this._sbr.Append(al.layerX);
                this._sbr.Append("\r\n");
                //
                this._sbr.Append("70\r\n");
                this._sbr.Append(lli.ToString());
                //
                if(arle.gArea_flagLinOrto == gc_tratt_flag.gc_tratt_camp_piena){ lcolore = arle.gcoloreSolid; };
                this.testa_layer_salvaneunoImpostazioni(isC, ref lcolore, lnomeLinea, lbMain, lTratNum);
            }
            // In the DXF standard, flag bit 1 marks a layer as frozen and a negative colour marks
            // it as off; this record gets both.
            if (lbLinW1a) {
                salvaUnLayerHead();
                //
                this._sbr.Append("2\r\n");
                this._sbr.Append(al.layerPortante);
                this._sbr.Append("\r\n");
                //
                this._sbr.Append("70\r\n");
                this._sbr.Append((lli | 1).ToString());
                //
                lcolore = -arle.gcolore;
                if (lcolore > 0) lcolore = -lcolore;
                this.testa_layer_salvaneunoImpostazioni(isC, ref lcolore, lnomeLinea, lbMain, lTratNum);               
            }
        }
        /// <summary>
        /// Writes the colour (group 62) and the linetype (group 6) of a LAYER record. It starts
        /// with "\r\n" to end the flags value the caller left open. A colour of 0 is replaced by 7,
        /// and the new value goes back to the caller through aColore.
        /// </summary>
        private void testa_layer_salvaneunoImpostazioni(bool isC, ref int aColore, string astrNomeLinea, bool abIsUnoBase , int agTrt_n ) {
            this._sbr.Append("\r\n62\r\n");
            if (aColore == 0) { aColore = 7; }
            string lstrdaIC = aColore.ToString();
            // With isC, a positive colour is written with a leading minus, so 5 becomes "-5"; a
            // value already negative is left alone. Only the written text changes, not aColore.
            if (isC && !(lstrdaIC.StartsWith("-"))) {
                lstrdaIC = "-" + lstrdaIC;
            }
            this._sbr.Append(lstrdaIC);
            this._sbr.Append("\r\n");
            //
            this._sbr.Append("6\r\n");
            // Only the main record gets the computed linetype; the X and layerPortante records get
            // CONTINUOUS.
            if (abIsUnoBase) {
                this._sbr.Append(astrNomeLinea);
                this._sbr.Append("\r\n");
            } else {
                this._sbr.Append("CONTINUOUS\r\n");
            }
        }
        /// <summary>
        /// Opens a LAYER record with group 0, a handle in the R14 form, and the symbol-table
        /// subclass markers.
        /// </summary>
        private void salvaUnLayerHead()
        {
            this._sbr.Append("0\r\n");
            this._sbr.Append("LAYER\r\n");
            dxf_writeProgEntNum(_sbr);
            if (FlagsConversione.gbR14 > 0) {
                this._sbr.Append("100\r\n");
                this._sbr.Append("AcDbSymbolTableRecord\r\n");
                this._sbr.Append("100\r\n");
                this._sbr.Append("AcDbLayerTableRecord\r\n");
            }
        }
        /// <summary>
        /// Replaces the seed LAYER table. It writes the table handle and a maximum-count value,
        /// then discards seed lines in pairs until the pair "0" and ENDTAB. At that point it writes
        /// layer 0 and each repertorio layer, followed by ENDTAB. Layers added to the repertorio
        /// after this call do not appear in the table.
        /// </summary>
        private void testa_layers(StreamReader lfisr)
        {
            string lsin = "..";
            string ltag = lsin;
            string lsTit;
            try {
                dxf_writeProgEntNum(_sbr);
                if (FlagsConversione.gbR14 > 0) {
                    _sbr.Append("100\r\nAcDbSymbolTable\r\n");
                }
                // Group 70 is 5 plus ten per repertorio entry; for example, 12 entries give 125.
                this._sbr.Append("70\r\n");
                this._sbr.Append((5 + this.gRepertorioLayHash.Count * 10).ToString());
                this._sbr.Append("\r\n");
                //
                while ((lsin = lfisr.ReadLine()) != null) {
                    llInputRowCount++;
                    ltag = lsin.Trim();
                    // The value line is read straight after the tag line, so tags and values stay
                    // paired while the seed records are skipped.
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    if (ltag == "0" && lsin.StartsWith("ENDTAB")) {
                        this.testa_layers_inner();
                        this._sbr.Append("0\r\n");
                        this._sbr.Append("ENDTAB\r\n");
                        return;
                    }
                }
            } catch (Exception e) {
                // Errors are logged with the last tag and value read. A VestCNWarning is swallowed
                // and the method returns; any other exception is rethrown.
                lsTit = "\r\neccezione " + e.Message+" in testa_layers, layer tag=" + ltag+" value="+lsin;
                Global.strErrLog += lsTit ;
                Global.strErrLogFileSingolo += lsTit ;
                if (!(e is VestCNWarning)) {
                    throw e;
                }
            }
        }
        /// <summary>
        /// Layer 0 is written first, with colour 7 and CONTINUOUS.
        /// </summary>
        private void testa_layers_inner_layer0()
        {
            this.testa_layer_salvaneUnoNonImpostato("0" ,7);
            this._sbr.Append("6\r\nCONTINUOUS\r\n");
        }
        /// <summary>
        /// Enumerates the Hashtable values, so the layer records come in the Hashtable's own order,
        /// which need not match insertion order.
        /// </summary>
        private void testa_layers_inner() {
            this.testa_layers_inner_layer0();
            //
            foreach (tRepertorioLayerEntry lR in this.gRepertorioLayHash.Values) {
                testa_Layer_salva(lR);
            }
        }
        /// <summary>
        /// Reads the header of one seed block right after its BLOCK line and builds the output text
        /// in lstrdescr, replacing the caller's buffer. Through its ref parameters it returns the
        /// block name without a leading X, the layer the block's entities will use, and whether the
        /// whole block is to be dropped.
        /// </summary>
        private void testa_blocks_inizioBlock(StreamReader lfisr,ref string lslin, ref string lstrdescr,ref string lbloc , ref bool lbscartato,ref string llay)
        {
            bool bIsHatch = false;
            // The buffer restarts with "0" and BLOCK; in the R14 form a new handle and the
            // AcDbEntity marker follow.
            lstrdescr = "0\r\nBLOCK";
            if (FlagsConversione.gbR14 > 0) {
                dxf_writeProgEntNumToString(ref lstrdescr);
                lstrdescr += "\r\n100\r\nAcDbEntity";
            }
            lslin = lfisr.ReadLine().Trim();
            llInputRowCount++;
            //
            if (int.Parse(lslin) == 67) {
                // An optional group 67 pair before the layer is copied as read.
                testa_blocks_writeb(ref lstrdescr, lslin);
                lslin = lfisr.ReadLine();
                llInputRowCount++;
                testa_blocks_writeb(ref lstrdescr, lslin);
                lslin = lfisr.ReadLine().Trim();
                llInputRowCount++;
            }
            //
            if (int.Parse(lslin) != 8) {
                // The next tag must be 8 (layer) and then 2 (name); anything else throws with the
                // seed line count. int.Parse also throws on a non-numeric tag line.
                throw new Exception(lstrerrbl + "(8) riga in = " + this.llInputRowCount);
            } else {
                testa_blocks_writeb(ref lstrdescr, lslin);
                llay = lfisr.ReadLine().Trim();
                llInputRowCount++;
            }
            //
            lslin = lfisr.ReadLine();
            llInputRowCount++;
            if (int.Parse(lslin) != 2) {
                throw new Exception(lstrerrbl + "(2) riga in = " + this.llInputRowCount);
            } else {
                lbloc = lfisr.ReadLine().Trim();
                llInputRowCount++;
                // A leading X is dropped from the name, so "XAB" becomes "AB"; the name written
                // and returned has no X.
                if (lbloc.StartsWith("X")) {
                    lbloc = lbloc.Substring(1);
                }
                // A block on layer 0 whose name does not start with $ or * takes its own name as
                // its layer. The name must have at least one character, or Substring throws.
                if (llay == "0") {
                    string st = lbloc.Substring(0, 1);
                    switch (st) {
                    case "$":
                    case "*":
                        break;
                    default:
                        llay = lbloc.Trim();
                        break;
                    }
                }
                // For a real layer, a four-character key is built from two pairs of characters of
                // the layer name and looked up in the repertorio. Example: "AB123CD" gives "AB" +
                // "CD", and "XAB123CD" gives the same key by skipping the X. If the key is not
                // found, or the name is too short for the substrings, the block is marked as
                // dropped.
                if (llay != "0") {
                    tRepertorioLayerEntry lre;
                    string lstr;
                    try {
                        if (!llay.StartsWith("X")) {
                            //                           012345
                            lstr = llay.Substring(0, 2) + llay.Substring(5, 2);

                        } else {
                            //                           X123456
                            lstr = llay.Substring(1, 2) + llay.Substring(6, 2);
                        }
                        lre = (tRepertorioLayerEntry)this.gRepertorioLayHash[lstr];
                        bIsHatch = (lre == null);
                    } catch {
                        lre = null;
                        bIsHatch = true;
                    }
                    // A found entry keeps the block. Type P entries, and other entries that have a
                    // block, move the block to the entry's _nomeLayerBlocco.
                    lbscartato = bIsHatch;
                    if (!bIsHatch) {
                        try {
                            if (lre.tipo == 'P') {
                                llay = lre._nomeLayerBlocco;
                            } else {
                                if (lre.bHasBlock) {
                                    llay = lre._nomeLayerBlocco;
                                }
                            }
                            lbscartato = false;
                        } catch {
                            Global.strErrLogFileSingolo += "\r\nwarn : verificare l'impiego del layer " + llay
                                + " per il blocco "
                                + lbloc + "\r\n";
                        }
                    }
                } else {
                    // Layer-0 blocks named *MODEL_SPACE or *PAPER_SPACE are dropped, but only
                    // outside the R14 form; other layer-0 blocks leave lbscartato as the caller
                    // set it.
                    if (FlagsConversione.gbR14 <= 0) {
                        // tolgo blocchi impliciti
                        if (lbloc.ToUpper() == "*MODEL_SPACE" || lbloc.ToUpper() == "*PAPER_SPACE") {
                            lbscartato = true;
                        }
                    }
                }
            }
            // The layer value completes the group 8 pair added above. The text ends with the group
            // 2 name and no trailing line end, which the next testa_blocks_writeb supplies.
            lstrdescr += "\r\n" + llay + "\r\n";
            if (FlagsConversione.gbR14 > 0) {
                lstrdescr += "100\r\n";
                lstrdescr += "AcDbBlockBegin\r\n";
            }
            lstrdescr += "2\r\n" + lbloc;
        }
        /// <summary>
        /// Copies the seed BLOCKS section. Each block is buffered in lstrdescrNonScritta and
        /// appended to _sbr at its ENDBLK, unless it was dropped. In the R14 form each entity gets
        /// a fresh handle and an AcDbEntity marker after its name, and its class marker waits in
        /// lstrdescr until the group 8 pair has been written. Layer values inside a block are
        /// replaced by the block's layer. The loop ends at ENDSEC, and whatever is left in the
        /// buffer is written.
        /// </summary>
        private void testa_blocks(StreamReader lfisr)
        {
            string lsin;
            string lbloc = "";
            string lstrdescr = "";
            bool lbscartato = false;
            // Text of the block being read; it reaches _sbr only when ENDBLK arrives for a block
            // that was not dropped.
            string lstrdescrNonScritta = "";
            string llay="" ;
            while ((lsin = lfisr.ReadLine()) != null) {
                llInputRowCount++;
                lsin = lsin.Trim();
                if (lsin == "0") {
					testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    if (lsin == "POLYLINE") {
						testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        // In this method lstrdescr holds the pending subclass marker of the
                        // current entity, not block text; it is emitted after the group 8 pair.
                        if (FlagsConversione.gbR14 > 0) {
                            dxf_writeProgEntNumToString(ref lstrdescrNonScritta);
                            lstrdescrNonScritta += "\r\n";
                            lstrdescrNonScritta += "100\r\n";
                            lstrdescrNonScritta += "AcDbEntity";
                            lstrdescr = "100\r\n";
                            lstrdescr += "AcDb2dPolyline";
                        }
                    } else if (lsin == "VERTEX") {
						testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        if (FlagsConversione.gbR14 > 0) {
                            dxf_writeProgEntNumToString(ref lstrdescrNonScritta);
                            lstrdescrNonScritta += "\r\n";
                            lstrdescrNonScritta += "100\r\n";
                            lstrdescrNonScritta += "AcDbEntity";
                            lstrdescr = "100\r\n";
                            lstrdescr += "AcDbVertex\r\n";
                            lstrdescr += "100\r\n";
                            lstrdescr += "AcDb2dVertex";
                        }
                    } else if (lsin == "SEQEND") {
						testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        if (FlagsConversione.gbR14 > 0) {
                            dxf_writeProgEntNumToString(ref lstrdescrNonScritta);
                            lstrdescrNonScritta += "\r\n";
                            lstrdescrNonScritta += "100\r\n";
                            lstrdescrNonScritta += "AcDbEntity";
                            lstrdescr = "";
                        }
                    } else if (lsin == "CIRCLE") {
						testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        if (FlagsConversione.gbR14 > 0) {
                            dxf_writeProgEntNumToString(ref lstrdescrNonScritta);
                            lstrdescrNonScritta += "\r\n";
                            lstrdescrNonScritta += "100\r\n";
                            lstrdescrNonScritta += "AcDbEntity";
                            lstrdescr = "100\r\n";
                            lstrdescr += "AcDbCircle";
                        }
                    } else if (lsin == "SOLID" || lsin == "TRACE") {
						testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        if (FlagsConversione.gbR14 > 0) {
                            dxf_writeProgEntNumToString(ref lstrdescrNonScritta);
                            lstrdescrNonScritta += "\r\n";
                            lstrdescrNonScritta += "100\r\n";
                            lstrdescrNonScritta += "AcDbEntity";
                            lstrdescr = "100\r\n";
                            lstrdescr += "AcDbTrace";
                        }
                    } else if (lsin == "LINE") {
						testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        if (FlagsConversione.gbR14 > 0) {
                            dxf_writeProgEntNumToString(ref lstrdescrNonScritta);
                            lstrdescrNonScritta += "\r\n";
                            lstrdescrNonScritta += "100\r\n";
                            lstrdescrNonScritta += "AcDbEntity";
                            lstrdescr = "100\r\n";
                            lstrdescr += "AcDbLine";
                        }
                    } else if (lsin.StartsWith("B")) {
                        // A BLOCK line starts a new block. Any other name starting with B is
                        // buffered and logged as a possible incomplete block.
                        if (lsin.StartsWith("BLOCK")) {
                            testa_blocks_inizioBlock(lfisr, ref lsin, ref lstrdescrNonScritta, ref lbloc, ref lbscartato,ref llay);

                        } else {
                            testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                            Global.strErrLog += "\r\nerrore scrittura blocco incompleto ?";
                        }
                    } else if (lsin.StartsWith("E")) {
                        // Names starting with E other than ENDSEC and ENDBLK are skipped, and
                        // ENDSEC ends the loop.
                        if (lsin.StartsWith("ENDSEC")) {
                            break;
                        } else if (!lsin.StartsWith("ENDBLK")) {
                            continue;
                        } else {
                            // salata fine-blocco
                            // controllo layer  e eventuale scarto block inteero
                            if (!(lbscartato)) {
                                // The buffered block is written with ENDBLK and, in the R14 form,
                                // with a handle, the block's layer and the AcDbBlockEnd marker.
                                testa_blocks_writeb(ref lstrdescrNonScritta, lsin);

                                if (FlagsConversione.gbR14 > 0) {
                                    dxf_writeProgEntNumToString(ref lstrdescrNonScritta);
                                    lstrdescrNonScritta += "\r\n";
                                    lstrdescrNonScritta += "100\r\n";
                                    lstrdescrNonScritta += "AcDbEntity\r\n";
                                    lstrdescrNonScritta += "8\r\n";
                                    lstrdescrNonScritta += llay;
                                    lstrdescrNonScritta += "\r\n";
                                    lstrdescrNonScritta += "100\r\n";
                                    lstrdescrNonScritta += "AcDbBlockEnd";
                                }
                                this._sbr.Append(lstrdescrNonScritta);
                                this._sbr.Append("\r\n");
                            }
                            //
                            lstrdescrNonScritta = "";
                            // After ENDBLK, seed lines are skipped until the next BLOCK, which is
                            // read by testa_blocks_inizioBlock, or until ENDSEC. ENDSEC is
                            // buffered so that the final write emits it and the loop ends.
                            lbscartato = false;
                            bool lberr = false;
                            // Lines here are not counted in llInputRowCount, so later error line
                            // numbers leave out the lines skipped between blocks.
                            while ((lsin = lfisr.ReadLine().Trim()) != null) {
                                if (lsin == "BLOCK") {
                                    testa_blocks_inizioBlock(lfisr, ref lsin, ref lstrdescrNonScritta, ref lbloc, ref lbscartato,ref llay);
                                    break;
                                } else if (lsin == "ENDSEC") {
                                    testa_blocks_writeb(ref lstrdescrNonScritta, "0\r\nENDSEC");
                                    lberr = true;
                                    break;
                                }
                            }
                            if (lberr) {
                                break;
                            }
                        }
                    } else {
                        testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                    }
                } else {
                    // Coordinate values under groups 10, 20 and 30 are copied as read, without
                    // trimming.
                    if (lsin == "10") {
                        testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        lsin = lfisr.ReadLine();
                        llInputRowCount++;
                        lstrdescrNonScritta += "\r\n" + lsin;
                    } else if (lsin == "20") {
                        testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        lsin = lfisr.ReadLine();
                        llInputRowCount++;
                        lstrdescrNonScritta += "\r\n" + lsin;
                    } else if (lsin == "30") {
                        testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        lsin = lfisr.ReadLine();
                        llInputRowCount++;
                        lstrdescrNonScritta += "\r\n" + lsin;
                        //4 layer
                    } else if (lsin == "8") {
                        // The seed's layer value is read and discarded, and the block's layer llay
                        // is written instead.
                        testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        lsin = lfisr.ReadLine().Trim();
                        llInputRowCount++;
                        //
                        lstrdescrNonScritta += "\r\n" + llay;
                        // Example R14 LINE: "0", LINE, handle, AcDbEntity, "8" and the layer, then
                        // "100" and AcDbLine taken from lstrdescr. lstrdescr is then cleared so
                        // the marker is written once.
                        if (FlagsConversione.gbR14 > 0) {
                            // dopo il group code 8 va il subclass marker dell'entità
                            if (lstrdescr != "") {
                                lstrdescrNonScritta += "\r\n";
                                lstrdescrNonScritta += lstrdescr;
                                lstrdescr = "";
                            }
                        }
                    } else if (lsin == "5") {
                        // A seed handle is dropped and a new one taken from the counter; outside
                        // R14 nothing is added. In the R14 form it also logs that the seed should
                        // have been R12.
                        lsin = lfisr.ReadLine();
                        llInputRowCount++;
                        dxf_writeProgEntNumToString(ref lstrdescrNonScritta);
                        if (FlagsConversione.gbR14 > 0) {
                            Global.strErrLog += "\r\nerrore trovato tag 5 nel file dxf seme che dovrebbe essere scritto in DXF R12";
                        }

                    } else {
                        // una sola riga
                        testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                        // Any other group is buffered as a tag and trimmed value pair.
                        lsin = lfisr.ReadLine().Trim();
                        llInputRowCount++;
                        testa_blocks_writeb(ref lstrdescrNonScritta, lsin);
                    }
                }
            }
            //
            this._sbr.Append(lstrdescrNonScritta);
            // Writes what is left in the buffer, such as the ENDSEC buffered after the last block.
            this._sbr.Append("\r\n");
        }
        /// <summary>
        /// Appends a line to a buffer that has no trailing line end, putting CRLF in front only
        /// when the buffer is not empty. Example: "" plus "0" gives "0", then "LINE" gives
        /// "0\r\nLINE".
        /// </summary>
        private void testa_blocks_writeb(ref string lstrdescr ,string lslin) {
            if(lstrdescr.Length>0) {
                lstrdescr += "\r\n" + lslin;
            } else {
                lstrdescr = lslin;
            }
        }
        /// <summary>
        /// Copies the DIMSTYLE table. In the R14 form each DIMSTYLE record gets a handle under
        /// group 105 and subclass markers, and its group 340 value is replaced by the handle from
        /// HandleStyleDefault. A record without 340 gets one from chiudiDimStyle before the next
        /// record or the end of the table. Outside R14 the 340 pairs are dropped.
        /// </summary>
        private void testa_DIMSTYLEs(StreamReader lfisr)
        {
            string lsin;
            bool bIsDimStyle = false;
            bool bIs340Found = false;
            dxf_writeProgEntNum(_sbr);
            if (FlagsConversione.gbR14 > 0) {
                _sbr.Append("100\r\nAcDbSymbolTable\r\n");
            }
            while ((lsin = lfisr.ReadLine()) != null) {
                llInputRowCount++;
                lsin = lsin.Trim();
                if (lsin == "0") {
                    // sarebbe da proseguire fino a ENDTAB
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    if (lsin.StartsWith("D")) {
                        if (lsin.StartsWith("DIMSTYLE")) {
                            // The previous record is closed first, so its added 340 comes before
                            // this record's group 0.
                            if (bIsDimStyle) {
                                this.chiudiDimStyle(bIs340Found);
                            }
                            //
                            this._sbr.Append("0\r\n");
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            //
                            bIs340Found = false;
                            //
                            if (FlagsConversione.gbR14 > 0) {
                                this._sbr.Append("105\r\n");
                                this._sbr.Append(this.nextProgEntNum().ToString("X"));
                                this._sbr.Append("\r\n");
                                // One more number is taken after the written handle. Example: with
                                // the counter at 20, the handle 15 (hex of 21) is written and the
                                // counter ends at 22.
                                this.gLngProgEntNum = this.nextProgEntNum();
                                this._sbr.Append("100\r\nAcDbSymbolTableRecord\r\n");
                                this._sbr.Append("100\r\nAcDbDimStyleTableRecord\r\n");
                            }
                            //
                            bIs340Found = false;
                            bIsDimStyle = true;
                        } else {
                            // semplicemente scrive 0 e tag successivo
                            this._sbr.Append("0\r\n");
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                        }
                    } else if (lsin.StartsWith("E")) {
                        if (bIsDimStyle) {
                            this.chiudiDimStyle(bIs340Found);
                        }
                        //
                        this._sbr.Append("0\r\n");
                        this._sbr.Append(lsin);
                        this._sbr.Append("\r\n");
                        if (lsin.StartsWith("ENDSEC")) {
                            return;
                        } else if (lsin.StartsWith("ENDTAB")) {
                            return;
                        }
                    }
                } else if (lsin == "340") {
                    // The seed's 340 value is read and dropped in both forms.
                    if (FlagsConversione.gbR14 > 0) {
                        this._sbr.Append(lsin);
                        this._sbr.Append("\r\n");
                    }
                    lsin = lfisr.ReadLine();
                    llInputRowCount++;
                    if (FlagsConversione.gbR14 > 0) {
                        this._sbr.Append(this.HandleStyleDefault().ToString("X"));
                        this._sbr.Append("\r\n");
                    }
                    bIs340Found = true;
                } else {
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                }
            }
        }
        /// <summary>
        /// In the R14 form adds a 340 pointer to the default text style when the closed record had
        /// none; outside R14 it writes nothing.
        /// </summary>
        private void chiudiDimStyle(bool ab340Found)
        {
            if (FlagsConversione.gbR14 > 0) {
                if (!ab340Found) {
                    this._sbr.Append("340\r\n");
                    this._sbr.Append(this.HandleStyleDefault().ToString("X"));
                    this._sbr.Append("\r\n");
                }
            }
        }
        /// <summary>
        /// On the first call, reserves two consecutive numbers and returns the first; later calls
        /// return that number again. Example: with the counter at 10, the first call returns 11 and
        /// leaves the counter at 12, and later calls return 11 without moving the counter. The
        /// first STYLE record and the DIMSTYLE 340 pointers share this handle.
        /// </summary>
        private long HandleStyleDefault()
        {
            if (gLngProgStyleDefault == 0) {
                gLngProgStyleDefault = nextProgEntNum();
                nextProgEntNum();
            }
            return gLngProgStyleDefault;
        }
        /// <summary>
        /// Writes a new LTYPE table in place of the seed's. It writes the table handle, group 70
        /// set to 128, then BYLAYER, BYBLOCK and CONTINUOUS, then one record for each code from 1
        /// to 168 that has a hatch description in LTyp.gDescrTratteggi. The seed's own records are
        /// then skipped up to ENDTAB.
        /// </summary>
        private void testa_ltypes(StreamReader lfisr) {
            string lsin;
            dxf_writeProgEntNum(this._sbr);
            if (FlagsConversione.gbR14 > 0) {
                this._sbr.Append("100\r\nAcDbSymbolTable\r\n");
            }
            this._sbr.Append("70\r\n");
            this._sbr.Append("128\r\n");
            this.testa_ltype_salva(null,"BYLAYER", "");
            this.testa_ltype_salva(null,"BYBLOCK", "");
            this.testa_ltype_salva(null,"CONTINUOUS", "Solid line");
            string lstrscala;
            // Scale label used in the descriptions: "1:25", or "1:5" with gb5000.
            if (!FlagsConversione.gb5000) {
                lstrscala = "1:25";
            }else {
                lstrscala = "1:5";
            }
            descrTratteggio tl = null;
            for (int i = 1; i <= 168; i++) {
                tl = null;
                try {
                    // A lookup error for a code is swallowed, and that code is skipped.
                    tl = LTyp.gDescrTratteggi[i];
                } catch {
                }
                if (tl != null) {
                    // Example: code 7 without gb5000 gives the description "*FVG_1:25000_cod.7";
                    // testa_ltype_salva handles the leading *.
                    this.testa_ltype_salva(tl, this.testa_ltypeNom(i), "*FVG_" + lstrscala + "000_cod." +i.ToString());
                }
            }
            this._sbr.Append("0\r\n");
            this._sbr.Append("ENDTAB\r\n");
            //
            while ((lsin = lfisr.ReadLine()) != null) {
                // Lines are read in pairs and only the second line of each pair is checked, so
                // ENDTAB is found on the value line after a "0".
                llInputRowCount++;
                lsin = lfisr.ReadLine().Trim();
                llInputRowCount++;
                if (lsin.StartsWith("ENDTAB")) {
                    break;
                }
            }

            return;

        }
        /// <summary>
        /// Writes one LTYPE record. Without a hatch description it is a plain record with no
        /// elements. When gbOpt_NoStrane and the R14 form are set and LTyp.gLTypes has a pattern of
        /// that name, the elements come from the pattern, including embedded shapes. Otherwise they
        /// come from the dash and gap pairs of the hatch description.
        /// </summary>
        private void testa_ltype_salva(
            descrTratteggio aDescrTratteggio, 
            string anom, string adescr) {
            this._sbr.Append("0\r\n");
            this._sbr.Append("LTYPE\r\n");
            dxf_writeProgEntNum(this._sbr);
            if (FlagsConversione.gbR14 > 0) {
                this._sbr.Append("100\r\n");
                this._sbr.Append("AcDbSymbolTableRecord\r\n");
                this._sbr.Append("100\r\n");
                this._sbr.Append("AcDbLinetypeTableRecord\r\n");
            }
            this._sbr.Append("2\r\n");
            this._sbr.Append(anom);
            this._sbr.Append("\r\n");
            this._sbr.Append("70\r\n");
            this._sbr.Append("0\r\n");
            // Group 72 value 65 is the alignment code the DXF standard expects; 73 set to 0 and 40
            // set to 0 mean no elements and zero pattern length.
            if (aDescrTratteggio == null) {
                this._sbr.Append("3\r\n");
                this._sbr.Append(adescr);
                this._sbr.Append("\r\n");
                this._sbr.Append("72\r\n");
                this._sbr.Append("65\r\n");
                this._sbr.Append("73\r\n");
                this._sbr.Append("0\r\n");
                this._sbr.Append("40\r\n");
                this._sbr.Append("0\r\n");
                return;
            }
            double ld;
            LTyp.tipoLType ltt;
            try {
                // If the name is not found, ltt is null and the description keeps its own text
                // apart from the leading *.
                ltt = (LTyp.tipoLType)LTyp.gLTypes[anom];
            } catch {
                ltt = null;
            }
            if (ltt != null) {
                // A description starting with * is completed with the pattern's text T. Example:
                // "*FVG_1:25000_cod.7" becomes "FVG_1:25000_cod.7 T". If T itself begins with
                // "FVG_1:25000_cod.7" in any letter case, T replaces the description.
                if (adescr.StartsWith("*")) {
                    adescr = adescr.Substring(1);
                    if (ltt.descr.Length >= adescr.Length) {
                        if (ltt.descr.ToUpper().StartsWith(adescr.ToUpper())) {
                            adescr = ltt.descr ;
                        } else {
                            adescr += " " + ltt.descr;
                        }
                    } else {
                        adescr += " " + ltt.descr;
                    }
                }
            } else {
                if (adescr.StartsWith("*")) {
                    adescr = adescr.Substring(1);
                }
            }
            this._sbr.Append("3\r\n");
            this._sbr.Append(adescr);
            this._sbr.Append("\r\n");
            this._sbr.Append("72\r\n");
            this._sbr.Append("65\r\n");
            ld = 0.0;
            if (FlagsConversione.gbOpt_NoStrane && FlagsConversione.gbR14 > 0 && ltt != null) {
                if (ltt.tratti.Count > 0) {
                    int lnum = 0;
                    bool lb = false;
                    double dl;
                    // A first pass counts the elements and the total length. Each dash counts one
                    // and adds its absolute length, and a shape not preceded by a dash counts one
                    // more for the zero-length dash added below. Example: dash 2, shape, dash -1
                    // gives 73 = 2 and 40 = 3.
                    foreach (LTyp.tipoLTypeTratto ltt1 in ltt.tratti) {
                        if (ltt1.shape == null) {
                            lb = true;
                            lnum++;
                            dl = ltt1.l;
                            if (dl >= 0) {
                                ld += dl;
                            } else {
                                ld -= dl;
                            }
                        } else {
                            if (!lb) {
                                // shape non preceduto da un tratto: si aggiunge un tratto nullo
                                lnum++;
                            }
                            lb = false;
                        }
                    }
                    this._sbr.Append("73\r\n");
                    this._sbr.Append(lnum.ToString());
                    this._sbr.Append("\r\n");
                    this._sbr.Append("40\r\n");
                    this._sbr.Append(intlFormat(ld, "#.###"));
                    this._sbr.Append("\r\n");
                    //
                    lb = false;
                    for (int n = 0; n < ltt.tratti.Count; n++) {
                        LTyp.tipoLTypeTratto lttn = (LTyp.tipoLTypeTratto)ltt.tratti[n];
                        if (lttn.shape == null) {
                            lb = true;
                            this._sbr.Append("49\r\n");
                            this._sbr.Append(intlFormat(lttn.l, "#.###"));
                            this._sbr.Append("\r\n74\r\n");
                            // A dash followed by a shape carries type 4 under group 74, which
                            // attaches the shape to it; otherwise the type is 0.
                            if (n < ltt.tratti.Count - 1 && ((LTyp.tipoLTypeTratto)ltt.tratti[n + 1]).shape != null) {
                                this._sbr.Append("4\r\n");
                            } else {
                                this._sbr.Append("0\r\n");
                            }
                        } else {
                            // A shape with no dash before it gets a zero-length dash of type 4,
                            // matching the count from the first pass.
                            if (!lb) {
                                this._sbr.Append("49\r\n0\r\n74\r\n4\r\n");
                            }
                            lb = false;
                            LTyp.tipoShapeInsert lshape = lttn.shape;
                            this._sbr.Append("75\r\n");
                            this._sbr.Append(lshape.shxId.ToString());
                            this._sbr.Append("\r\n340\r\n");
                            // The shape style handle is reserved on first need and takes two
                            // numbers. testa_STYLEs uses the same handle for the shape STYLE
                            // record it writes at ENDTAB.
                            if (giIdStyleShx <= 0) {
                                giIdStyleShx = nextProgEntNum();
                                nextProgEntNum();
                            }
                            this._sbr.Append(giIdStyleShx.ToString("X"));
                            this._sbr.Append("\r\n");
                            this._sbr.Append("46\r\n");
                            // Scale, rotation or offsets that are not set are written as 0. Values
                            // go through "#.###", so 0.5 prints as ".5".
                            if (lshape.bHasS) {
                                this._sbr.Append(intlFormat(lshape.s, "#.###"));
                                this._sbr.Append("\r\n");
                            } else {
                                this._sbr.Append("0\r\n");
                            }
                            this._sbr.Append("50\r\n");
                            if (lshape.bHasR) {
                                this._sbr.Append(intlFormat(lshape.R, "#.###"));
                                this._sbr.Append("\r\n");
                            } else {
                                this._sbr.Append("0\r\n");
                            }
                            this._sbr.Append("44\r\n");
                            if (lshape.bHasX) {
                                this._sbr.Append(intlFormat(lshape.X, "#.###"));
                                this._sbr.Append("\r\n");
                            } else {
                                this._sbr.Append("0\r\n");
                            }
                            this._sbr.Append("45\r\n");
                            if (lshape.bHasY) {
                                this._sbr.Append(intlFormat(lshape.Y, "#.###"));
                                this._sbr.Append("\r\n");
                            } else {
                                this._sbr.Append("0\r\n");
                            }
                        }
                    }
                } else {
                    this._sbr.Append("73\r\n");
                    this._sbr.Append("0\r\n");
                    this._sbr.Append("40\r\n");
                    this._sbr.Append("0.0\r\n");
                }
            } else {
                // Reached when the pattern was not found. With gbOpt_NoStrane and R14, the listed
                // names are made continuous by setting gTrt_n to 0 on the shared description
                // object, and later readers of that object see the change. The literal TL_R1,
                // TL_R2 and AREAROCCIA names log a memo instead.
                if (FlagsConversione.gbOpt_NoStrane && FlagsConversione.gbR14 > 0) {
                    switch (anom) {
                    case "BYLAYER":
                    case "BYBLOCK":
                    case "CONTINUOUS":
                        aDescrTratteggio.gTrt_n = 0;
                        break;
                    case "FVG05001":
                    case "FVG05040":
                    case "FVG05041":
                    case "FVG05042":
                    case "FVG05052":
                    case "FVG25096":
                    case "FVG25097":
                    case "FVG25098":
                    case "FVG25099":
                        aDescrTratteggio.gTrt_n = 0;
                        break;
                    case "TL_R1":
                    case "TL_R2":
                    case "AREAROCCIA":
                        Global.strErrLog = Global.strErrLog + "\r\nmemo sviluppo: tipolinea non più riconosciuto " + anom;
                        break;
                    default:
                    // Any other name is also made continuous and logged as not found in the file
                    // named by gstrPathNameLin. The exceptions are the names held in
                    // gstrLTypeNom_AreaRoccia, _TL_R1, _TL_R2 and _Hidden, which keep their
                    // pattern.
                    if (anom != FlagsConversione.gstrLTypeNom_AreaRoccia &&
                        anom != FlagsConversione.gstrLTypeNom_TL_R1 &&
                        anom != FlagsConversione.gstrLTypeNom_TL_R2 &&
                        anom != FlagsConversione.gstrLTypeNom_Hidden) {

                            aDescrTratteggio.gTrt_n = 0;
                        string lstrT;
                            lstrT = "\r\n" + anom + " : tipolinea non esportatato nel dxf perché manca nel file  " + FlagsConversione.gstrPathNameLin;
                            Global.strErrLogFileSingolo += lstrT;
                            Global.strErrLog += lstrT;
                        }
                        break;
                    }
                }
                // A positive gTrt_n gives 2 * gTrt_n elements. Each pair writes its dash a and its
                // gap as -b, and group 40 is the sum of all a and b. Example: pairs (3, 1) and
                // (0.5, 1) give 73 4, 40 5.5 and the elements 3, -1, .5, -1. gTrt is indexed from
                // 1.
                if (aDescrTratteggio.gTrt_n > 0) {
                    this._sbr.Append("73\r\n");
                    this._sbr.Append(((aDescrTratteggio.gTrt_n) * 2).ToString());
                    this._sbr.Append("\r\n");
                    for (int i = 1; i <= aDescrTratteggio.gTrt_n; i++) {
                        ld = ld + aDescrTratteggio.gTrt[i].a + aDescrTratteggio.gTrt[i].b;
                    }
                    this._sbr.Append("40\r\n");
                    this._sbr.Append(intlFormat(ld, "#.###"));
                    this._sbr.Append("\r\n");
                    for (int i = 1; i <= aDescrTratteggio.gTrt_n; i++) {
                        this._sbr.Append("49\r\n");
                        this._sbr.Append(intlFormat(aDescrTratteggio.gTrt[i].a, "#.###"));
                        this._sbr.Append("\r\n");
                        if (FlagsConversione.gbR14 > 0) {
                            this._sbr.Append("74\r\n0\r\n");
                        }
                        this._sbr.Append("49\r\n");
                        this._sbr.Append(intlFormat(-aDescrTratteggio.gTrt[i].b, "#.###"));
                        this._sbr.Append("\r\n");
                        if (FlagsConversione.gbR14 > 0) {
                            this._sbr.Append("74\r\n0\r\n");
                        }
                    }
                } else {
                    // A count of zero means continuous. A negative count gives a two-element
                    // pattern built from the plot scale; for example, gdPltScala 1 gives length
                    // 100, dash 1 and gap -99.
                    if (aDescrTratteggio.gTrt_n == 0) {
                        this._sbr.Append("73\r\n");
                        this._sbr.Append("0\r\n");
                        this._sbr.Append("40\r\n");
                        this._sbr.Append("0.0\r\n");
                    } else {
                        this._sbr.Append("73\r\n");
                        this._sbr.Append("2\r\n");
                        this._sbr.Append("40\r\n");
                        this._sbr.Append(intlFormat(FlagsConversione.gdPltScala * 100, "#.###"));
                        this._sbr.Append("\r\n");
                        this._sbr.Append("49\r\n");
                        this._sbr.Append(intlFormat(FlagsConversione.gdPltScala, "#.###"));
                        this._sbr.Append("\r\n");
                        if (FlagsConversione.gbR14 > 0) {
                            this._sbr.Append("74\r\n0\r\n");
                        }
                        this._sbr.Append("49\r\n");
                        this._sbr.Append(intlFormat(-FlagsConversione.gdPltScala * 99, "#.###"));
                        this._sbr.Append("\r\n");
                        if (FlagsConversione.gbR14 > 0) {
                            this._sbr.Append("74\r\n0\r\n");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the UCS table pair by pair. In the R14 form only the table itself gets a handle,
        /// and the records keep their seed content. The method returns after copying ENDSEC or
        /// ENDTAB following a "0".
        /// </summary>
        private void testa_UCSs(StreamReader lfisr) {
            string lsin;
            dxf_writeProgEntNum(_sbr);
            if (FlagsConversione.gbR14 > 0) {
                _sbr.Append("100\r\nAcDbSymbolTable\r\n");
            }
            while ((lsin = lfisr.ReadLine()) != null) {
                llInputRowCount++;
                lsin = lsin.Trim();
                this._sbr.Append(lsin);
                this._sbr.Append("\r\n");
                if ((lsin == "0")) {
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                    if (lsin.StartsWith("E")) {
                        if (lsin.StartsWith("ENDSEC")) {
                            return;
                        } else if (lsin.StartsWith("ENDTAB")) {
                            return;
                        }
                    }
                } else {
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                }
            }
        }
        /// <summary>
        /// Copies the VIEW table pair by pair, adding only a table handle in the R14 form.
        /// </summary>
        private void testa_VIEWs(StreamReader lfisr) {
            string lsin;
            dxf_writeProgEntNum(this._sbr);
            if (FlagsConversione.gbR14 > 0) {
                this._sbr.Append("100\r\nAcDbSymbolTable\r\n");
            }
            while ((lsin = lfisr.ReadLine()) != null) {
                llInputRowCount++;
                lsin = lsin.Trim();
                this._sbr.Append(lsin);
                this._sbr.Append("\r\n");
                if (lsin == "0") {
                    //' sarebbe da proseguire fino a ENDTAB
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                    if (lsin.StartsWith("E")) {
                        if (lsin.StartsWith("ENDSEC")) {
                            return;
                        } else if (lsin.StartsWith("ENDTAB")) {
                            return;
                        }
                    }
                } else {
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                }
            }
        }
        /// <summary>
        /// Copies the APPID table; in the R14 form the table and each APPID record get a handle and
        /// subclass markers.
        /// </summary>
        private void testa_APPIDs(StreamReader lfisr) {
            string lsin;
            dxf_writeProgEntNum(this._sbr);
            if (FlagsConversione.gbR14 > 0) {
                this._sbr.Append("100\r\nAcDbSymbolTable\r\n");
            }
            while ((lsin = lfisr.ReadLine()) != null) {
                llInputRowCount++;
                lsin = lsin.Trim();
                this._sbr.Append(lsin);
                this._sbr.Append("\r\n");
                if (lsin == "0") {
                    //' sarebbe da proseguire fino a ENDTAB
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                    if (lsin.StartsWith("A")) {
                        if (lsin.StartsWith("APPID")) {
                            dxf_writeProgEntNum(this._sbr);
                            if (FlagsConversione.gbR14 > 0) {
                                this._sbr.Append("100\r\nAcDbSymbolTableRecord\r\n100\r\nAcDbRegAppTableRecord\r\n");
                            }
                        }
                    } else if (lsin.StartsWith("E")) {
                        if (lsin.StartsWith("ENDSEC")) {
                            return;
                        } else if (lsin.StartsWith("ENDTAB")) {
                            return;
                        }
                    }
                } else {
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                }
            }
        }
        /// <summary>
        /// Segment of _sbr set by testa_block_records and filled by testa_block_records_popola.
        /// </summary>
        private IWriter _sbrBlockRecords;
        /// <summary>
        /// In the R14 form, reserves a segment in _sbr right after the LAYER table for the
        /// BLOCK_RECORD table. Its contents depend on _usedBlocks, so they are written in dxf_coda.
        /// Outside R14 nothing is reserved.
        /// </summary>
        private void testa_block_records()
        {
            if (FlagsConversione.gbR14 <= 0) {
                return;
            }
            this._sbrBlockRecords = this._sbr.Spezza();
            this._sbr.Spezza();
        }
        /// <summary>
        /// Fills the reserved segment. It writes the table header with a handle and group 70 set to
        /// 92, then records for *MODEL_SPACE, *PAPER_SPACE, $MODEL_SPACE and $PAPER_SPACE, then one
        /// record per entry of _usedBlocks in queue order, and finally ENDTAB. Queue entries must
        /// be strings, since the loop casts each one.
        /// </summary>
        private void testa_block_records_popola()
        {
            if (FlagsConversione.gbR14 <= 0) {
                return;
            }
            string lstrHID = null;
            // lstrHID becomes "\r\n5\r\n" plus the hex handle. Appended after BLOCK_RECORD, it
            // yields the name line, the group 5 line and the value, which the next append ends.
            dxf_writeProgEntNumToString(ref lstrHID);
            this._sbrBlockRecords.Append("0\r\n");
            this._sbrBlockRecords.Append("TABLE\r\n");
            this._sbrBlockRecords.Append("2\r\n");
            this._sbrBlockRecords.Append("BLOCK_RECORD");
            this._sbrBlockRecords.Append(lstrHID);
            this._sbrBlockRecords.Append("\r\n");
            this._sbrBlockRecords.Append("100\r\n");
            this._sbrBlockRecords.Append("AcDbSymbolTable\r\n");
            this._sbrBlockRecords.Append("70\r\n");
            this._sbrBlockRecords.Append("92\r\n");
            this.testa_block_record_salva(ref _sbrBlockRecords, "*MODEL_SPACE");
            this.testa_block_record_salva(ref _sbrBlockRecords, "*PAPER_SPACE");
            this.testa_block_record_salva(ref _sbrBlockRecords, "$MODEL_SPACE");
            this.testa_block_record_salva(ref _sbrBlockRecords, "$PAPER_SPACE");
            foreach (string lKey in this._usedBlocks) {
                this.testa_block_record_salva(ref _sbrBlockRecords, lKey);
            }
            this._sbrBlockRecords.Append("0\r\nENDTAB\r\n");
        }
        /// <summary>
        /// Writes one BLOCK_RECORD entry with a new handle, the subclass markers and the name under
        /// group 2.
        /// </summary>
        private void testa_block_record_salva(ref IWriter asb,string aNomeBl)
        {
            string lstrHID = null;
            asb.Append("0\r\n");
            asb.Append("BLOCK_RECORD");
            dxf_writeProgEntNumToString(ref lstrHID);
            asb.Append(lstrHID);
            asb.Append("\r\n100\r\nAcDbSymbolTableRecord\r\n100\r\nAcDbBlockTableRecord\r\n2\r\n");
            //
            asb.Append(aNomeBl);
            asb.Append("\r\n");
        }
        /// <summary>
        /// Copies the STYLE table. In the R14 form the first STYLE record takes the shared handle
        /// from HandleStyleDefault and later records take fresh handles. At ENDTAB, with
        /// gbOpt_NoStrane and R14, one more STYLE record for the shape file is added before the
        /// ENDTAB is written, using the handle the linetype shapes point at.
        /// </summary>
        private void testa_STYLEs(StreamReader lfisr)
        {
            string lsin;
            bool lbHWithR14Defaults = false;
            dxf_writeProgEntNum(_sbr);
            if (FlagsConversione.gbR14 > 0) {
                this._sbr.Append("100\r\nAcDbSymbolTable\r\n");
            }
            while ((lsin = lfisr.ReadLine()) != null) {
                llInputRowCount++;
                lsin = lsin.Trim();
                this._sbr.Append(lsin);
                this._sbr.Append("\r\n");
                if (lsin == "0") {
                    //' sarebbe da proseguire fino a ENDTAB
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    if (lsin.StartsWith("S")) {
                        this._sbr.Append(lsin);
                        this._sbr.Append("\r\n");
                        if (lsin.StartsWith("STYLE")) {
                            if (FlagsConversione.gbR14 > 0) {
                                // lbHWithR14Defaults turns true after the first STYLE record, so
                                // only that record uses the handle the DIMSTYLE 340 pointers refer
                                // to.
                                if (!lbHWithR14Defaults) {
                                    this._sbr.Append("5\r\n");
                                    this._sbr.Append(HandleStyleDefault().ToString("X"));
                                    this._sbr.Append("\r\n");
                                } else {
                                    this.dxf_writeProgEntNum(this._sbr);
                                }
                                this._sbr.Append("100\r\nAcDbSymbolTableRecord\r\n");
                                this._sbr.Append("100\r\nAcDbTextStyleTableRecord\r\n");
                            }
                            lbHWithR14Defaults = true;
                        }
                    } else if (lsin.StartsWith("E")) {
                        if (lsin.StartsWith("ENDSEC")) {
                            this._sbr.Append(lsin + "\r\n");
                            return;
                        } else if (lsin.StartsWith("ENDTAB")) {
                            // stile per i simboli shape dei tipi linea
                            if (FlagsConversione.gbOpt_NoStrane && FlagsConversione.gbR14 > 0) {
                                // The "0" group code was already written above, so this appends
                                // the STYLE name and its fields, ending with "0" so that the
                                // ENDTAB written next forms a pair. Flag 70 value 1 marks a shape
                                // file, group 3 is Global.gStrPathNameShx and group 4 is empty.
                                this._sbr.Append("STYLE\r\n5\r\n");
                                if (giIdStyleShx <= 0) {
                                    giIdStyleShx = nextProgEntNum();
                                    nextProgEntNum();
                                }
                                this._sbr.Append(giIdStyleShx.ToString("X"));
                                this._sbr.Append("\r\n100\r\nAcDbSymbolTableRecord\r\n100\r\nAcDbTextStyleTableRecord\r\n2\r\n\r\n70\r\n1\r\n");
                                this._sbr.Append("40\r\n0.0\r\n");
                                this._sbr.Append("41\r\n1.0\r\n");
                                this._sbr.Append("50\r\n0.0\r\n");
                                this._sbr.Append("71\r\n0\r\n");
                                this._sbr.Append("42\r\n");
                                // The last height is half the scale: gdScala 10 gives "5", while
                                // gdScala 1 gives ".5" with the "##.#" format.
                                this._sbr.Append(intlFormat(0.5 * FlagsConversione.gdScala,"##.#"));
                                this._sbr.Append("\r\n3\r\n");
                                this._sbr.Append(Global.gStrPathNameShx);
                                this._sbr.Append("\r\n4");
                                this._sbr.Append("\r\n\r\n0\r\n");
                            }
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            return;
                        } else {
                            this._sbr.Append(lsin + "\r\n");
                        }
                    } else {
                        this._sbr.Append(lsin + "\r\n");
                    }
                } else {
                    lsin = lfisr.ReadLine().Trim();
                    llInputRowCount++;
                    this._sbr.Append(lsin);
                    this._sbr.Append("\r\n");
                }
            }
        }
        /// <summary>
        /// Resets the state for a new conversion. It clears the layer repertorio and the shared
        /// LTyp.gDescrTratteggi, puts the handle counter back to 1 and forgets the reserved style
        /// handles. Calling it after those collections are filled empties them.
        /// </summary>
        internal void dxf_init()
        {
            this.gRepertorioLayHash.Clear();
            LTyp.gDescrTratteggi.Clear();
            this.gLngProgEntNum = DXF_writer.gcLngProgEntNumInit;
            this.giIdStyleShx = -1;
            this.gLngProgStyleDefault = 0;
            this.lldebugpolycount = 0;
        }
        /// <summary>
        /// Reads the seed DXF line by line and copies it into _sbr, handing each recognised section
        /// or table name to its reader, which consumes lines up to its own end. Copying stops after
        /// the ENTITIES line and leaves that section open for the entity writers; dxf_coda closes
        /// it. The repertorio and the hatch descriptions must be filled before this call, since the
        /// LAYER and LTYPE readers write from them.
        /// </summary>
        internal void dxf_testa(string asDxfSemePathName,Pat aPat)
        {
            FileInfo lfi = new FileInfo(asDxfSemePathName);
            if (!lfi.Exists) {
                throw new Exception("errore nel percorso del file seme:\r\n" + asDxfSemePathName + "\r\n(verificare il parametro nelle icone e voci di menu)");
            }

            StreamReader lfisr = null;
            string lsin = null;
            string lsTemp;
            try {
                // The seed is decoded with Global.gEncoding, and the line counter restarts at 0
                // for error messages.
                lfisr = new StreamReader(asDxfSemePathName, Global.gEncoding);
                this.llInputRowCount = 0;
                while ((lsin = lfisr.ReadLine()) != null) {
                    bool lb = false;
                    llInputRowCount++;
                    lsin = lsin.Trim();
                    // Dispatches on the first character of the trimmed line. A blank line makes
                    // Substring throw, which the catch below logs and rethrows.
                    switch (lsin.Substring(0, 1)) {
                    case "H":
                        if (lsin == "HEADER") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_header(lfisr);
                            lb = true;
                        }
                        break;
                    case "B":
                        if (lsin == "BLOCKS") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_blocks(lfisr);
                            lb = true;
                        }
                        break;
                    case "L":
                        if (lsin == "LAYER") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_layers(lfisr);
                            // The BLOCK_RECORD segment is reserved right after the LAYER table
                            // ends, so the table takes that place in the output.
                            this.testa_block_records();
                            lb = true;
                        } else if (lsin == "LTYPE") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_ltypes(lfisr);
                            lb = true;
                        }
                        break;
                    case "V":
                        if (lsin == "VPORT") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_vports(lfisr);
                            lb = true;
                        } else if (lsin == "VIEW") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_VIEWs(lfisr);
                            lb = true;
                        }
                        break;
                    case "U":
                        if (lsin == "UCS") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_UCSs(lfisr);
                            lb = true;
                        }
                        break;
                    case "A":
                        if (lsin == "APPID") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_APPIDs(lfisr);
                            lb = true;
                        }
                        break;
                    case "S":
                        if (lsin == "STYLE") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_STYLEs(lfisr);
                            lb = true;
                        }
                        break;
                    case "D":
                        if (lsin == "DIMSTYLE") {
                            this._sbr.Append(lsin);
                            this._sbr.Append("\r\n");
                            this.testa_DIMSTYLEs(lfisr);
                            lb = true;
                        }
                        break;
                    default:
                        break;
                    }
                    // ENTITIES is written and the loop ends, so nothing after it in the seed is
                    // copied.
                    if (lsin == "ENTITIES") {
                        // entra nel blocco disegno
                        this._sbr.Append("ENTITIES\r\n");
                        break;
                    } else if (!lb) {
                        // Lines no reader consumed, such as SECTION, TABLE and their group codes,
                        // are copied trimmed.
                        this._sbr.Append(lsin);
                        this._sbr.Append("\r\n");
                    }
                }
            } catch (Exception ex) {
                // The message includes the inner exception and the stack trace, and the per-file
                // log also gets the seed line being read. The reader is closed in finally in both
                // outcomes.
                lsTemp = "\r\neccezione " + ex.Message + " in dxf_testa";
                if (ex.InnerException != null) {
                    lsTemp += " " + ex.InnerException.ToString();
                }
                lsTemp += " " + ex.StackTrace.ToString();
                Global.strErrLog += lsTemp;
                Global.strErrLogFileSingolo += lsTemp + " riga file dxf seme = " + lsin;
                throw ex;
            } finally {
                //
                if (lfisr != null) {
                    lfisr.Close();
                    lfisr.Dispose();
                }
            }
        }
        private double intlParsedouble(string value)
        {
            int i = value.IndexOf( ".");
            if(i<0) {
                return int.Parse(value);
            } else {
                int j = int.Parse(value.Substring(0, i));
                double ret = j;
                if (i > 0 && (i + 1) < value.Length) {
                    int k = int.Parse(value.Substring(i + 1));
                    ret += k * Math.Pow(10, -(value.Length - i - 1));
                }
                return ret;
            }
        }
        /// <summary>
        /// Formats a number with a .NET custom format and passes it through intlFormatInner, so DXF
        /// values use a dot whatever the current culture.
        /// </summary>
        internal string intlFormat(double avx,string astrFormat) {
            return this.intlFormatInner(avx.ToString(astrFormat));
        }
        /// <summary>
        /// Normalises a formatted number. A comma at the end is dropped and any other comma becomes
        /// a dot. An empty result, or a lone comma or dot, becomes "0", and a trailing dot is
        /// dropped. Example: 12.5 under a comma culture formats as "12,5" and becomes "12.5"; 0
        /// with "#.###" formats as "" and becomes "0".
        /// </summary>
        private string intlFormatInner(string aFormattedValue) {

            int idx = aFormattedValue.IndexOf(",");
            if (idx >= 0) {
                if (idx == (aFormattedValue.Length-1)) {
                    aFormattedValue = aFormattedValue.Substring(0,aFormattedValue.Length-1);
                } else {
                    aFormattedValue = aFormattedValue.Replace(",",".");
                }
            } else {
                if (aFormattedValue.Length == 0 || aFormattedValue == "," || aFormattedValue == ".") {
                    aFormattedValue = "0";
                } else {
                    if (aFormattedValue.EndsWith(".")) {
                        aFormattedValue = aFormattedValue.Substring(0, aFormattedValue.Length - 1);
                    }
                }
            }
            if (aFormattedValue.Length == 0) {
                aFormattedValue = "0";
            }

            return aFormattedValue;
        }
        /// <summary>
        /// Advances the shared handle counter and returns the new value, so each caller gets a
        /// number not handed out before since dxf_init.
        /// </summary>
        internal int nextProgEntNum()
        {
            gLngProgEntNum++;
            return gLngProgEntNum;
        }
        /// <summary>
        /// In the R14 form writes a group 5 handle from the counter. Outside R14 it writes nothing
        /// and leaves the counter where it is.
        /// </summary>
        private void dxf_writeProgEntNum(IWriter asbr)
        {
            if (FlagsConversione.gbR14 <= 0) {
                return;
            }
            asbr.Append("5\r\n");
            asbr.Append(this.nextProgEntNum().ToString("X"));
            asbr.Append("\r\n");
        }
        /// <summary>
        /// Same as dxf_writeProgEntNum, but appends to a string buffer and starts with CRLF because
        /// the buffer has no trailing line end.
        /// </summary>
        private void dxf_writeProgEntNumToString(ref string astrDescr)
        {
            if (FlagsConversione.gbR14 <= 0) {
                return;
            }
            astrDescr += "\r\n5\r\n" + this.nextProgEntNum().ToString("X");
        }
        /// <summary>
        /// Writes a POLYLINE with vertices p[1] to p[n], followed by a SEQEND, all on one layer.
        /// With a positive ACADHandle, the R14 form uses that handle and a reactor pointing at
        /// ACADHatchHandle instead of a counter handle. Elevation, 3D flag, widths and spline
        /// settings follow the quote, width and spline options.
        /// </summary>
        internal void dxf_polilinea(
            IWriter lsbr,
            int n, 
            Geom.poligonale[] p, 
            IPolyInfo aIPolyInfo, 
            bool isX,
            long ACADHandle,long ACADHatchHandle,bool bIsPortante
            ) {
            this.lldebugpolycount++;
            string laySr;
            // Layer choice: layerPortante when bIsPortante, otherwise layerX when isX, otherwise
            // layerOutput.
            if (!bIsPortante) {
                if (!isX) {
                    laySr = aIPolyInfo.layerLayers.layerOutput;
                } else {
                    laySr = aIPolyInfo.layerLayers.layerX;
                }
            } else {
                laySr = aIPolyInfo.layerLayers.layerPortante;
            }
            //
            int i;
            bool bIsHeigthDefined;
            // Per-vertex widths need gOpt_LinW and no gOpt_quote; the 3D branch below also clears
            // this flag.
            bool bLinW1 = FlagsConversione.gOpt_LinW && !FlagsConversione.gOpt_quote ;
            bool bIsHorizHeightBefWrited = false;
            string sH = "0";
            lsbr.Append("0\r\nPOLYLINE\r\n");
            if (ACADHandle <= 0) {
                this.dxf_writeProgEntNum(lsbr);
            } else {
				if (FlagsConversione.gbR14 > 0) {
                    lsbr.Append("5\r\n");
                    lsbr.Append(ACADHandle.ToString("X"));
                    lsbr.Append("\r\n102\r\n{ACAD_REACTORS\r\n330\r\n");
                    lsbr.Append(ACADHatchHandle.ToString("X"));
                    lsbr.Append("\r\n102\r\n}\r\n");
                }
			}
            if (FlagsConversione.gbR14 > 0) {
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(laySr);
            lsbr.Append("\r\n");
            if (FlagsConversione.gbR14 > 0) {
                // entity kind section
                lsbr.Append("100\r\n");
                if (FlagsConversione.gOpt_quote) {
                    lsbr.Append("AcDb3dPolyline\r\n");
                } else {
                    lsbr.Append("AcDb2dPolyline\r\n");
                }
            }
            // Group 66 value 1 announces that VERTEX entities follow. The polyline's own point is
            // 0,0, and its elevation under group 30 is chosen next.
            lsbr.Append("66\r\n1\r\n10\r\n0\r\n20\r\n0\r\n30\r\n");
            // With quote, a horizontal line or an X layer without gbOpt_VestizioniInQuota gets one
            // elevation for the whole polyline: fQmax for such an X layer, otherwise the z of the
            // first vertex. Any other quoted line becomes a 3D polyline with elevation 0 and
            // per-vertex z. Without quote the elevation is 0.
            if(FlagsConversione.gOpt_quote) {
                if (aIPolyInfo.bIsHoriz || (isX && !FlagsConversione.gbOpt_VestizioniInQuota)) {
                    if (isX) {
                        if (FlagsConversione.gbOpt_VestizioniInQuota) {
                            sH = intlFormat(p[1].z, "########0.##");
                        } else {
                            sH = intlFormat(aIPolyInfo.fQmax, "########0.##");
                        }
                    } else {
                        sH = intlFormat(p[1].z, "########0.##");
                    }
                    lsbr.Append(sH);
                    lsbr.Append("\r\n");
                    bIsHeigthDefined = false;
                    bIsHorizHeightBefWrited = true;
                } else {
                    lsbr.Append("0\r\n");
                    bIsHeigthDefined = true;
                    bLinW1 = false;
                }
            } else {
                lsbr.Append("0\r\n");
                bIsHeigthDefined = false;
            }
            int flag;
            int flag2;
            flag2 = 0;
            // Group 70 flags: 8 marks a 3D polyline and 128 the continuous linetype pattern; 1 is
            // added when closed and 4 when spline-fit. Example: a closed 2D polyline without
            // spline gets 129, and a closed 3D spline gets 13.
            if (bIsHeigthDefined) {
                // 3d polyline
                flag  = 8;

            } else {
                flag = 128;
            }
            if(aIPolyInfo.bIsClosed) {
                flag += 1;
            }
            if (aIPolyInfo.iIsSpline == enumSplineType.ciSplineNone) {
                // is std polyline
                if (flag != 0) {
                    lsbr.Append("70\r\n");
                    lsbr.Append(flag.ToString());
                    lsbr.Append("\r\n");
                }
            } else {
                // spline
                if(aIPolyInfo.iIsSpline == enumSplineType.ciSplineCubic) {
                    // Curve type for group 75: 6 for cubic, 8 for Bezier and 0 for other spline
                    // kinds. It is written only with gbOpt_AggiungiVerticiSplines.
                    flag2 = 6;
                } else if (aIPolyInfo.iIsSpline == enumSplineType.ciSplineBezier) {
                    flag2 = 8;
                } else {
                    flag2 = 0;
                }
                flag += 4;
                lsbr.Append("70\r\n");
                lsbr.Append(flag.ToString());
                lsbr.Append("\r\n");
            }
            // The default start and end widths come from the layer entry's hatch description and
            // are written only when iHasHidden is 0.
            if (bLinW1 && aIPolyInfo.iHasHidden==0 && !FlagsConversione.gOpt_quote) {
                lsbr.Append("40\r\n");
                string lsWid = intlFormat(aIPolyInfo.layerLayers.repertorioLayerEntry.gDescrTratteggio.gLin_dWid,"#0.###");
                lsbr.Append(lsWid);
                lsbr.Append("\r\n41\r\n");
                lsbr.Append(lsWid);
                lsbr.Append("\r\n");
            }
            if (FlagsConversione.gbOpt_AggiungiVerticiSplines && aIPolyInfo.iIsSpline != enumSplineType.ciSplineNone) {
                lsbr.Append("75\r\n");
                lsbr.Append(flag2.ToString());
                lsbr.Append("\r\n");
            }
            //
            string lsWidl = intlFormat(aIPolyInfo.layerLayers.repertorioLayerEntry.gDescrTratteggio.gLin_dWid,"#0.###");
            // Reduced width used for a vertex whose next point is not marked 'V'.
            string lsWidlMin = intlFormat(FlagsConversione.gLin_dWMin,"#0.###");
            for (i = 1; i <= n; i++) {
                lsbr.Append("0\r\nVERTEX\r\n");
                this.dxf_writeProgEntNum(lsbr);
                if (FlagsConversione.gbR14 > 0) {
                    // entity kind section
                    lsbr.Append("100\r\nAcDbEntity\r\n");
                }
                lsbr.Append("8\r\n");
                lsbr.Append(laySr);
                lsbr.Append("\r\n");
                if (FlagsConversione.gbR14 > 0) {
                    lsbr.Append("100\r\nAcDbVertex\r\n100\r\n");
                    if (FlagsConversione.gOpt_quote) {
                        lsbr.Append("AcDb3dPolylineVertex");
                    } else {
                        lsbr.Append("AcDb2dVertex");
                    }
                    lsbr.Append("\r\n");
                }
                lsbr.Append("10\r\n");
                lsbr.Append(intlFormat(p[i].X ,"########0.##"));
                lsbr.Append("\r\n20\r\n");
                lsbr.Append(intlFormat(p[i].Y,"########0.##"));
                if (bIsHeigthDefined) {
                    lsbr.Append("\r\n30\r\n");
                    lsbr.Append(intlFormat(p[i].z, "########0.##"));
                } else if (bIsHorizHeightBefWrited) {
                    lsbr.Append("\r\n30\r\n");
                    lsbr.Append(sH);
                }
                lsbr.Append("\r\n");
                if (bLinW1) {
                    String lsw;
                    lsw = lsWidl;
                    // Example with n = 3: vertex 1 uses the reduced width when p[2].v is not 'V',
                    // and vertex 2 depends on p[3]. Vertex 3 always keeps the full width, since it
                    // has no next point.
                    if (i < n && p[i + 1].v != 'V') {
                        lsw = lsWidlMin;
                    }
                    lsbr.Append("41\r\n");
                    lsbr.Append(lsw);
                    lsbr.Append("\r\n40\r\n");
                    lsbr.Append(lsw);
                    lsbr.Append("\r\n");
                }
                // Vertex flags: 32 for a 3D polyline vertex. With added spline vertices, 8 is
                // added for a point that is not interpolated and 16 for an interpolated one. When
                // the total is 0, no group 70 is written.
                int flagVertice = 0;
                if (bIsHeigthDefined) {
                    flagVertice = 32;
                }
                if (FlagsConversione.gbOpt_AggiungiVerticiSplines && aIPolyInfo.iIsSpline != enumSplineType.ciSplineNone) {
                    if (!p[i].interpolato) {
                        flagVertice += 8;
                    } else {
                        flagVertice += 16;
                    }
                }
                if (flagVertice != 0) {
                    lsbr.Append("70\r\n");
                    lsbr.Append(flagVertice.ToString());
                    lsbr.Append("\r\n");
                }
            }
            // The SEQEND closes the vertex list with its own handle, on the same layer.
            lsbr.Append("0\r\nSEQEND\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) {
                // entity kind section
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(laySr);
            lsbr.Append("\r\n");

        }

        /// <summary>
        /// Maps a type letter to its entity writer: A to _sbrEnt1Aree, L to _sbrEnt2Linee, P to
        /// _sbrEnt3Punti and T to _sbrEnt4Testi. Any other letter gives null.
        /// </summary>
        internal IWriter getEntityStringBuilder(char aTipo) {
            switch (aTipo) {
            case 'A': return this._sbrEnt1Aree;
            case 'L': return this._sbrEnt2Linee;
            case 'P': return this._sbrEnt3Punti;
            case 'T': return this._sbrEnt4Testi;
            default: return null;
            }
        }
        /// <summary>
        /// Writes one tag and value pair, each followed by CRLF.
        /// </summary>
        internal void dxf_printTagValue(IWriter asbr , string atag, string aval){
                asbr.Append(atag);
                asbr.Append("\r\n");
                asbr.Append(aval);
                asbr.Append("\r\n");
        }
        /// <summary>
        /// Looks up the writer for aTipo and writes the INSERT there.
        /// </summary>
        internal void dxf_simbolo(
            string la, 
            double X, double Y, double z, 
            double ang,
            string nomeBlocco,
            char aTipo)
        {
            IWriter lBuilder = this.getEntityStringBuilder(aTipo);
            this.dxf_simbolo(la, X, Y, z, ang, nomeBlocco, lBuilder);
        }
        /// <summary>
        /// Writes an INSERT of block nomeBlocco at X, Y on layer la. z goes under group 30 only
        /// with gOpt_quote, and the rotation goes under group 50 only when ang is non-zero, in the
        /// units given.
        /// </summary>
        internal void dxf_simbolo(
            string la, double X, double Y, double z, 
            double ang,
            string nomeBlocco,
            IWriter lsbr)  {
            lsbr.Append("0\r\nINSERT\r\n");
            this.dxf_writeProgEntNum(lsbr);
            //
            if (FlagsConversione.gbR14 > 0) {
                // entity kind section
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la);
            if (FlagsConversione.gbR14 > 0) {
                lsbr.Append("\r\n100\r\nAcDbBlockReference");
            }

            lsbr.Append("\r\n2\r\n");
            lsbr.Append(nomeBlocco + "\r\n");
            lsbr.Append("10\r\n");
            lsbr.Append(intlFormat(X, "########0.##"));
            lsbr.Append("\r\n20\r\n");
            lsbr.Append(intlFormat(Y, "########0.##"));
            if (FlagsConversione.gOpt_quote) {
                lsbr.Append("\r\n30\r\n");
                lsbr.Append(intlFormat(z, "########0.##"));
            }
            if (ang != 0){
                lsbr.Append("\r\n50\r\n");
                lsbr.Append(intlFormat(ang, "####0.####"));
            }
            lsbr.Append("\r\n");
            return;
        }
        /// <summary>
        /// Writes a TEXT entity to the T writer. Line num of a multi-line label is moved across the
        /// text direction by 1.7 text heights per line after the first. The CTRN1 style also gets
        /// an oblique angle of 20 under group 51.
        /// </summary>
        internal void dxf_testo(
            string la,
            double X, double Y, double z,
            double ang,
            string t,
            int num,
            string aText_strStyle,
            double aText_dh) {

            double dang = 0;
            if (aText_strStyle == "CTRN1") {
                dang = 20;
            }

            double yy;
            double xx;
            // ang is in degrees and is converted to radians with Geom.piGreco.
            double ch_cos = Math.Cos((ang * Geom.piGreco) / 180);
            double ch_sin = Math.Sin((ang * Geom.piGreco) / 180);

                // le righe successive alla prima sono spostate perpendicolarmente al testo
                yy = Y - 1.7 * (num-1) * aText_dh * ch_cos;
                // Example: ang 0, num 3 and height 2 leave X unchanged and lower Y by 6.8, while
                // ang 90 moves X by 6.8 instead. num 1 gives no shift.
                xx = X + 1.7 * (num-1) * (aText_dh) * ch_sin;

            _sbrEnt4Testi.Append("0\r\nTEXT\r\n");
            dxf_writeProgEntNum(_sbrEnt4Testi);
            if (FlagsConversione.gbR14 > 0) {
                _sbrEnt4Testi.Append("100\r\nAcDbEntity\r\n");
            }
            _sbrEnt4Testi.Append("8\r\n");
            _sbrEnt4Testi.Append(la);
            if (FlagsConversione.gbR14 > 0) {
                _sbrEnt4Testi.Append("\r\n100\r\nAcDbText");
            }
            _sbrEnt4Testi.Append("\r\n10\r\n");
            _sbrEnt4Testi.Append(intlFormat(xx, "########0.##"));
            _sbrEnt4Testi.Append("\r\n20\r\n");
            _sbrEnt4Testi.Append(intlFormat(yy, "########0.##"));
            if (FlagsConversione.gOpt_quote) {
                _sbrEnt4Testi.Append("\r\n30\r\n");
                _sbrEnt4Testi.Append(intlFormat(z, "########0.##"));
            }
            _sbrEnt4Testi.Append("\r\n40\r\n");
            _sbrEnt4Testi.Append(intlFormat(aText_dh, "#####0.##"));
            _sbrEnt4Testi.Append("\r\n1\r\n");
            // An empty text gives an empty value line. A text starting with ^ is written as "^ "
            // alone, and the rest of it is dropped.
            if (t.Length > 0) {
                if (t.Substring(0, 1) != "^") {
                    _sbrEnt4Testi.Append(t);
                } else {
                    _sbrEnt4Testi.Append("^ ");
                }
            }
            ////
            if (dang > 0) {
                _sbrEnt4Testi.Append("\r\n51\r\n");
                _sbrEnt4Testi.Append(intlFormat(dang, "####0.####"));
            }
            //
            if (ang != 0) {
                _sbrEnt4Testi.Append("\r\n50\r\n");
                _sbrEnt4Testi.Append(intlFormat(ang, "####0.####"));
            }
            // The style name under group 7 ends the entity; the R14 form adds a second AcDbText
            // marker after it.
            _sbrEnt4Testi.Append("\r\n7\r\n");
            _sbrEnt4Testi.Append(aText_strStyle);
            _sbrEnt4Testi.Append("\r\n");
            if (FlagsConversione.gbR14 > 0) {
                _sbrEnt4Testi.Append("100\r\nAcDbText\r\n");
            }

        }
        /// <summary>
        /// Looks up the writer for aTipo and writes the CIRCLE there.
        /// </summary>
        internal void dxf_cerchio(string la,double x,double y,double z,double R,char aTipo) {
            IWriter lBuilder = this.getEntityStringBuilder(aTipo);
            this.dxf_cerchio(la, x, y, z, R, lBuilder);
        }
        /// <summary>
        /// Writes a CIRCLE with its centre, its radius under group 40 and, with gOpt_quote, z under
        /// group 30.
        /// </summary>
        internal void dxf_cerchio(string la, double x, double y, double z, double R , IWriter lsbr) {
            lsbr.Append("0\r\nCIRCLE\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) {
                // entity kind section 
                lsbr.Append("100\r\nAcDbEntity\r\n"); 
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la);
            if (FlagsConversione.gbR14 > 0) { 
                lsbr.Append("\r\n100\r\nAcDbCircle"); 
            }
            lsbr.Append("\r\n10\r\n");
            lsbr.Append(intlFormat(x,"########0.##"));
            lsbr.Append("\r\n20\r\n");
            lsbr.Append(intlFormat(y,"########0.##"));
            if (FlagsConversione.gOpt_quote) {
                lsbr.Append("\r\n30\r\n");
                lsbr.Append(intlFormat(z,"########0.##"));
            }
            lsbr.Append("\r\n40\r\n");
            lsbr.Append(intlFormat(R,"########0.##"));
            lsbr.Append("\r\n");
        }
        /// <summary>
        /// Writes a SOLID triangle to the writer for aTipo. Its corners share one z, written when
        /// gOpt_quote is set, and the thickness goes under group 39 only when non-zero.
        /// </summary>
        internal void dxf_solido(string la, double x1, double y1, double x2, double y2, double x3, double y3, double z, double spessore, char aTipo) {
            IWriter lsbr = this.getEntityStringBuilder(aTipo);
            lsbr.Append("0\r\nSOLID\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) {
                // entity kind section
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la);
            if (FlagsConversione.gbR14 > 0) {
                lsbr.Append("\r\n100\r\nAcDbTrace");
            }
            // triangolo: il quarto vertice ripete il terzo
            double[] x = { x1, x2, x3, x3 };
            double[] y = { y1, y2, y3, y3 };
            // Corners are x1/y1, x2/y2 and x3/y3, with the fourth repeating the third. Group codes
            // come from the index: corner i uses 1i, 2i and 3i, so i = 2 gives 12, 22 and 32.
            for (int i = 0; i < 4; i++) {
                lsbr.Append("\r\n1" + i + "\r\n");
                lsbr.Append(intlFormat(x[i], "########0.##"));
                lsbr.Append("\r\n2" + i + "\r\n");
                lsbr.Append(intlFormat(y[i], "########0.##"));
                if (FlagsConversione.gOpt_quote) {
                    lsbr.Append("\r\n3" + i + "\r\n");
                    lsbr.Append(intlFormat(z, "########0.##"));
                }
            }
            if (spessore != 0) {
                lsbr.Append("\r\n39\r\n");
                lsbr.Append(intlFormat(spessore, "#0.##"));
            }
            lsbr.Append("\r\n");
        }
        /// <summary>
        /// Looks up the writer for atipo and writes the LINE there.
        /// </summary>
        internal void dxf_linea(string la,
            double x1, double y1, double z1,
            double x2, double y2, double z2, char atipo) {
            IWriter lBuilder = this.getEntityStringBuilder(atipo);
            this.dxf_linea(la, x1, y1, z1, x2, y2, z2, lBuilder);
        }
        /// <summary>
        /// Writes a LINE from (x1, y1) under groups 10 and 20 to (x2, y2) under 11 and 21. z values
        /// are written only with gOpt_quote.
        /// </summary>
        internal void dxf_linea(string la,
            double x1, double y1, double z1,
            double x2, double y2, double z2, IWriter lsbr) {
            lsbr.Append("0\r\nLINE\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) {
                // entity kind section
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la);
            lsbr.Append("\r\n");
            if (FlagsConversione.gbR14 > 0) {
                // entity kind section
                lsbr.Append("100\r\nAcDbLine\r\n");
            }
            lsbr.Append("10\r\n");
            lsbr.Append(intlFormat(x1, "########0.##"));
            lsbr.Append("\r\n20\r\n");
            lsbr.Append(intlFormat(y1, "########0.##"));
            if (FlagsConversione.gOpt_quote) {
                lsbr.Append("\r\n30\r\n");
                lsbr.Append(intlFormat(z1, "########0.##"));
            }
            lsbr.Append("\r\n11\r\n");
            lsbr.Append(intlFormat(x2, "########0.##"));
            lsbr.Append("\r\n21\r\n");
            lsbr.Append(intlFormat(y2, "########0.##"));
            if (FlagsConversione.gOpt_quote) {
                lsbr.Append("\r\n31\r\n");
                lsbr.Append(intlFormat(z2, "########0.##"));
            }
            lsbr.Append("\r\n");
        }
        /// <summary>
        /// Looks up the writer for atipo and writes the linetyped LINE there.
        /// </summary>
        internal void dxf_linea_roccia(string la,
            double x1, double y1, double z1,
            double x2, double y2, double z2, ref int ff_reset, ref bool ff_tipo_linea, char atipo) {
            IWriter lBuilder = this.getEntityStringBuilder(atipo);
            this.dxf_linea_roccia(la, x1, y1, z1, x2, y2, z2, ref ff_reset, ref ff_tipo_linea, lBuilder) ;
        }
        /// <summary>
        /// Writes a LINE like dxf_linea, with a linetype under group 6 chosen from two ref flags
        /// that the caller keeps between calls.
        /// </summary>
        internal void dxf_linea_roccia(string la1,
            double x1, double y1, double z1,
            double x2, double y2, double z2, ref int ff_reset, ref bool ff_tipo_linea, IWriter lsbr) {
            lsbr.Append("0\r\nLINE\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) {
                // entity kind section
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la1);
            if (FlagsConversione.gbR14 > 0) {
                lsbr.Append("\r\n100\r\nAcDbLine");
            }
            lsbr.Append("\r\n6\r\n");
            // ff_reset 2 writes gstrLTypeNom_AreaRoccia and leaves both flags as they are. Any
            // other non-zero ff_reset first clears the toggle and itself. The names then
            // alternate: with the toggle false, gstrLTypeNom_TL_R1 is written and the toggle set;
            // with it true, gstrLTypeNom_TL_R2 is written and the toggle cleared. Example starting
            // from ff_reset 1: R1, R2, R1, R2.
            if (ff_reset == 2) {
                lsbr.Append(FlagsConversione.gstrLTypeNom_AreaRoccia);
            } else {
                if (ff_reset != 0) {
                    ff_tipo_linea = false;
                    ff_reset = 0;
                }
                if (ff_tipo_linea) {
                    lsbr.Append(FlagsConversione.gstrLTypeNom_TL_R2);
                    ff_tipo_linea = false;
                } else {
                    lsbr.Append(FlagsConversione.gstrLTypeNom_TL_R1);
                    ff_tipo_linea = true;
                }
            }
            lsbr.Append("\r\n10\r\n");
            lsbr.Append(intlFormat(x1, "########0.##"));
            lsbr.Append("\r\n20\r\n");
            lsbr.Append(intlFormat(y1, "########0.##"));
            if (FlagsConversione.gOpt_quote) {
                lsbr.Append("\r\n30\r\n");
                lsbr.Append(intlFormat(z1, "########0.##"));
            }
            lsbr.Append("\r\n11\r\n");
            lsbr.Append(intlFormat(x2, "########0.##"));
            lsbr.Append("\r\n21\r\n");
            lsbr.Append(intlFormat(y2, "########0.##"));
            if (FlagsConversione.gOpt_quote) {
                lsbr.Append("\r\n31\r\n");
                lsbr.Append(intlFormat(z2, "########0.##"));
            }
            lsbr.Append("\r\n");
        }
        /// <summary>
        /// Writes a POINT. z goes under group 30 only with gOpt_quote, and the thickness goes under
        /// group 39 only when above 1e-9, so zero and negative thickness are omitted.
        /// </summary>
        internal void dxf_punto(string la, double x, double y, double z ,double thickness, char atipo) {
            IWriter lsbr = this.getEntityStringBuilder(atipo);            
            lsbr.Append("0\r\nPOINT\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) {
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }

            lsbr.Append("8\r\n");
            lsbr.Append(la);
            lsbr.Append("\r\n");
            if (FlagsConversione.gbR14 > 0) {
                lsbr.Append("100\r\nAcDbPoint\r\n");
            }
            lsbr.Append("10\r\n");
            lsbr.Append(intlFormat(x,"########0.##"));
            lsbr.Append("\r\n20\r\n");
            lsbr.Append(intlFormat(y,"########0.##"));
            if (FlagsConversione.gOpt_quote) {
                lsbr.Append("\r\n30\r\n");
                lsbr.Append(intlFormat(z,"########0.##"));
            }
            if (thickness > 0.000000001) {
                lsbr.Append("\r\n39\r\n");
                lsbr.Append(intlFormat(thickness, "#0.##"));
            }
            lsbr.Append("\r\n");
            return;
        }
        /// <summary>
        /// Writes a two-vertex POLYLINE from (x1, y1) to (x2, y2) with CONTINUOUS linetype and
        /// default start width aStrana_PiedeBaffo. A non-zero flag_baffo first moves both ends back
        /// along the segment by that distance.
        /// </summary>
        internal void dxf_baffo(
            string la,
            double x1, double y1,
            double x2, double y2,
            double flag_baffo,
            double z_baffo,
            double aStrana_PiedeBaffo,
            IWriter lsbr) {

            // Example: (0,0) to (10,0) with flag_baffo 2 gives length 10, factor 0.2 and a shift
            // of 2, so the result runs from (-2,0) to (8,0). A negative value moves the ends
            // forward instead.
            if (flag_baffo != 0) {
                double deltax = x2 - x1;
                double deltay = y2 - y1;
                double ld = Math.Sqrt(deltax * deltax + deltay * deltay);
                ld = flag_baffo / ld;
                deltax = (deltax * ld);
                x1 = x1 - deltax;
                x2 = x2 - deltax;
                deltay = (deltay * ld);
                y1 = y1 - deltay;
                y2 = y2 - deltay;
            }
            //
            lsbr.Append("0\r\nPOLYLINE\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) {
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la);
            lsbr.Append("\r\n6\r\nCONTINUOUS\r\n");
            if (FlagsConversione.gbR14 > 0) {
                lsbr.Append("100\r\n");
                if (FlagsConversione.gOpt_quote) {
                    lsbr.Append("AcDb3dPolyline\r\n");
                } else {
                    lsbr.Append("AcDb2dPolyline\r\n");
                }
            }
            // Group 66 announces the vertices, and the elevation under group 30 is written only
            // with gOpt_quote. The second vertex below gets width 0 under group 40.
            lsbr.Append("66\r\n1\r\n10\r\n0\r\n20\r\n0\r\n");
            if (FlagsConversione.gOpt_quote) {
                lsbr.Append("30\r\n");
                lsbr.Append(intlFormat(z_baffo,"########0.##"));
                lsbr.Append("\r\n");
            }
            lsbr.Append("40\r\n");
            lsbr.Append(intlFormat(aStrana_PiedeBaffo,"########0.###"));
            lsbr.Append("\r\n");
            lsbr.Append("0\r\nVERTEX\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) { 
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la);
            lsbr.Append("\r\n6\r\nCONTINUOUS\r\n");
            if (FlagsConversione.gbR14 > 0) { 
                lsbr.Append("100\r\nAcDbVertex\r\n");
                lsbr.Append("100\r\n");
                if (FlagsConversione.gOpt_quote) {
                    lsbr.Append("AcDb3dPolylineVertex");
                } else {
                    lsbr.Append("AcDb2dVertex");
                }
                lsbr.Append("\r\n");
            }
            lsbr.Append("10\r\n");
            lsbr.Append(intlFormat(x1,"########0.##"));
            lsbr.Append("\r\n20\r\n");
            lsbr.Append(intlFormat(y1,"########0.##"));
            lsbr.Append("\r\n");
            //
            lsbr.Append("0\r\nVERTEX\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) { 
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la);
            lsbr.Append("\r\n6\r\nCONTINUOUS\r\n");
            if (FlagsConversione.gbR14 > 0) { 
                lsbr.Append("100\r\nAcDbVertex\r\n");
                lsbr.Append("100\r\n");
                if (FlagsConversione.gOpt_quote) {
                    lsbr.Append("AcDb3dPolylineVertex\r\n");
                } else {
                    lsbr.Append("AcDb2dVertex\r\n");
                }
            }
            lsbr.Append("10\r\n");
            lsbr.Append(intlFormat(x2,"########0.##"));
            lsbr.Append("\r\n20\r\n");
            lsbr.Append(intlFormat(y2,"########0.##"));
            lsbr.Append("\r\n40\r\n0\r\n0\r\nSEQEND\r\n");
            this.dxf_writeProgEntNum(lsbr);
            if (FlagsConversione.gbR14 > 0) { 
                lsbr.Append("100\r\nAcDbEntity\r\n");
            }
            lsbr.Append("8\r\n");
            lsbr.Append(la);
            lsbr.Append("\r\n6\r\nCONTINUOUS\r\n");
        }
        /// <summary>
        /// Draws one short LINE centred on the point reached by moving u from (x0, y0) along Ang
        /// (radians), reaching semiAmpiezza each way along the same angle. Example: origin, u 5,
        /// Ang 0 and semiAmpiezza 1 give (4,0) to (6,0).
        /// </summary>
        internal void lineetta(
            double x0 , double y0 , double z , double u , 
            double Ang,
            double semiAmpiezza, string la,
            IWriter lsbr)
        {
            double xn;
            double yn;
            double seno;
            double coseno;

            coseno = Math.Cos(Ang);
            seno = Math.Sin(Ang);
            x0 = x0 + u * coseno;
            y0 = y0 + u * seno;
            xn = semiAmpiezza * coseno;
            yn = semiAmpiezza * seno;


            double x1 = x0 - xn;
            double y1 = y0 - yn;
            double x2 = x0 + xn;
            double y2 = y0 + yn;

            this.dxf_linea(la, x1, y1, z, x2, y2, z, lsbr);
            return;
        }
        /// <summary>
        /// Looks up the writer for atipo and draws the square there.
        /// </summary>
        internal void quadrato(
            double x0 , double y0 , double z , double u , 
            double Ang,
            double semiAmpiezza, string la,
            char atipo)
        {
            IWriter lsbr = this.getEntityStringBuilder(atipo);
            this.quadrato(x0, y0, z, u, Ang, semiAmpiezza, la,lsbr);
        }
        /// <summary>
        /// Draws a square with side 2 * semiAmpiezza as four LINEs at height z. It is centred on
        /// the point reached by moving u along Ang (radians), with its sides across and along Ang.
        /// </summary>
        internal void quadrato(
            double x0, double y0, double z, double u, 
            double Ang,
            double semiAmpiezza, string la,
            IWriter lsbr)
        {
            double xn;
            double yn;
            double seno;
            double coseno;

            coseno = Math.Cos(Ang);
            seno = Math.Sin(Ang);
            x0 = x0 + u * coseno;
            y0 = y0 + u * seno;
            // xn, yn is the half-side across the direction and xa, ya the half-side along it, and
            // x1, y1 starts at one corner. Example: origin, u 0, Ang 0 and semiAmpiezza 1 visit
            // the corners (-1,-1), (-1,1), (1,1) and (1,-1) in that order.
            xn = -semiAmpiezza * seno ;
            yn = semiAmpiezza * coseno;

            //
            double xa = yn ;
            double ya = -xn ; 

            double x1 = x0 - xn - xa;
            double y1 = y0 - yn - ya;
            xn = 2 * xn;
            yn = 2 * yn;
            xa = 2 * xa;
            ya = 2 * ya;

            double x2 = x1 + xn;
            double y2 = y1 + yn;

            this.dxf_linea(la, x1, y1, z, x2, y2,z, lsbr);
            x1 = x2 + xa;
            y1 = y2 + ya;
            this.dxf_linea(la, x1, y1, z, x2, y2, z, lsbr);

            x2 = x1 - xn;
            y2 = y1 - yn;

            this.dxf_linea(la, x1, y1, z, x2, y2, z, lsbr);

            x1 = x2 - xa;
            y1 = y2 - ya;

            this.dxf_linea(la, x1, y1, z, x2, y2, z, lsbr);

            return;
        }
        /// <summary>
        /// Looks up the writer for atipo and draws the cross there.
        /// </summary>
        internal void croce(
            double x0 , double y0 , double z0 , double zu , double u , 
            double Ang,
            double semiAmpiezza, string la,
            bool abTrattoSuLayerBase ,
            double rot,
            char atipo)
        {
            IWriter lsbr = this.getEntityStringBuilder(atipo);
            this.croce(x0, y0, z0, zu, u, Ang, semiAmpiezza, la, abTrattoSuLayerBase, rot,lsbr);
        }
        /// <summary>
        /// Draws a cross of two LINEs, each 2 * semiAmpiezza long, centred on the point reached by
        /// moving u from (x0, y0) along Ang (radians). One arm runs across the direction and one
        /// along it, and both are turned by rot when its size exceeds 0.0001. The elevations come
        /// from zu, z0 and gQmax depending on the options.
        /// </summary>
        internal void croce(
            double x0, double y0, double z0, double zu, double u, 
            double Ang,
            double semiAmpiezza, string la,
            bool abTrattoSuLayerBase, 
            double rot,
            IWriter lsbr)
        {
            double xn;
            double yn;
            double seno;
            double coseno;

            coseno = Math.Cos(Ang);
            seno = Math.Sin(Ang);
            x0 = x0 + u * coseno;
            y0 = y0 + u * seno;
            if(Math.Abs(rot)  > 0.0001) {
                coseno = Math.Cos(Ang+rot);
                seno   = Math.Sin(Ang+rot);
            }
            // The first arm runs across the direction. It lies at zu with gbOpt_VestizioniInQuota
            // and at gQmax otherwise.
            xn = -seno;
            yn = coseno;

            double x1;
            double y1;
            double x2;
            double y2;
            
            double TMPX = semiAmpiezza * xn;
            double TMPY = semiAmpiezza * yn;

            x1 = x0 - TMPX;
            y1 = y0 - TMPY;
            x2 = x0 + TMPX;
            y2 = y0 + TMPY;
            if (FlagsConversione.gbOpt_VestizioniInQuota) {
                this.dxf_linea(la, x1, y1, zu, x2, y2, zu, lsbr);
            } else {
                this.dxf_linea(la, x1, y1, FlagsConversione.gQmax, x2, y2, FlagsConversione.gQmax , lsbr);
            }

            TMPX = semiAmpiezza * coseno;
            TMPY = semiAmpiezza * seno;

            x1 = x0 - TMPX;
            y1 = y0 - TMPY;
            x2 = x0 + TMPX;
            y2 = y0 + TMPY;
            double z1;
            double z2;
            // The second arm lies at gQmax unless gbOpt_VestizioniInQuota is set, or both
            // abTrattoSuLayerBase and gOpt_quote are. In that case it follows the slope from z0 at
            // the base point to zu at distance u. Example: z0 100, zu 102, u 4 and semiAmpiezza 1
            // give delta 0.5, so the ends lie at 101.5 and 102.5. For u up to 0.01, both ends take
            // zu.
            if ((!abTrattoSuLayerBase || !FlagsConversione.gOpt_quote) && !FlagsConversione.gbOpt_VestizioniInQuota) {
                z1 = FlagsConversione.gQmax;
                z2 = FlagsConversione.gQmax;
            } else {
                if(u <= 0.01) {
                    z1 = zu;
                    z2 = zu;
                } else {
                    double delta = (zu - z0) * (semiAmpiezza / u);
                    z1 = zu - delta;
                    z2 = zu + delta;
                }
            }   
            // in caso abTrattoSuLayerBase true toglie la 'X' dal layer
            if (abTrattoSuLayerBase && la.Substring(0, 1) == "X") {
                // With abTrattoSuLayerBase, the second arm goes on the layer name without its
                // leading X; la must not be empty for this check.
                this.dxf_linea(la.Substring(1), x1, y1, z1, x2, y2, z2, lsbr);
            } else {
                this.dxf_linea(la, x1, y1, z1, x2, y2, z2, lsbr);
            }

            return;
        }
    }
}
