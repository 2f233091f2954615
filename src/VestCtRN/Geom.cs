/*
 * Turns parsed survey points into polylines and writes them, with their area fills and line
 * decorations, through the parent's DXF writer. Each punto becomes a poligonale vertex that
 * carries the running planar length, side angle and side length computed from its predecessor. The
 * shared Poligonale is started from a first point (constructor or Reset), fed with
 * AddPoligonaleVertice and finished with AddPoligonaleLastVertice, which settles closure, spline
 * type and hidden status. polilinee then optionally densifies spline vertices (tau), fills areas
 * (cippi), cuts out hidden runs and passes the pieces to polilinee_to_DXF, which draws plain
 * lines, dash patterns (trt_inizio) or symbols along the line (strane). Positions along the line
 * are found by searching the cumulative progressive lengths, and every vertex array is 1-based.
 */
using System;

namespace VestCtRN
{
	
	/// <summary>
	/// Holds the writer, the parser link, the shared Poligonale and the Pat and Triang helpers. The
	/// nested Poligonale reaches angolo, the writer, Pat, Triang and the rock-line flag through its
	/// parent reference, so all of these are set up in the constructor before any polyline work.
	/// </summary>
	internal class Geom
	{
		
		
		#region "Classi"
		/// <summary>
		/// One parsed point: coordinates, layer code, attribute character, angle and two index
		/// characters. Poligonale reads X, Y, z, attrib, codice and the layerLayers member
		/// inherited from tLayerInfo. An attrib of 'V' counts as visible and any other character as
		/// hidden.
		/// </summary>
		internal class punto : tLayerInfo
		{
			
			internal double X;
			internal double Y;
			internal double z;

			
			//--	il codice di layer comprende il 7° carattere:
			//--		es. @06_05_08a
			private int _codice;

			/// <summary>
			/// Setting codice also rewrites codString as its decimal text (23 gives "23"), so the
			/// two stay in step. AddPoligonaleLastVertice divides this value by 10 with integer
			/// division to get the spline type, so 23 becomes 2.
			/// </summary>
			internal int codice
			{
				get
				{
					return _codice;
				}
				set
				{
					_codice = value;
					_codString = System.Convert.ToString(value);
				}
			}

			private string _codString;

			/// <summary>
			/// Setting codString assigns the text first and then parses it with int.Parse, which
			/// throws on null or non-integer text. After such a throw codString holds the new text
			/// while codice keeps its previous value.
			/// </summary>
			internal string codString
			{
				get
				{
					return _codString;
				}
				set
				{
					_codString = value;
					_codice = int.Parse(value);
				}
			}
			internal char attrib;
			internal double ang;
			internal char indK;
			internal char indw;
		}

		/// <summary>
		/// Text record that adds a vertex number, a character count, two corner points and the text
		/// itself to the point data. It has no behaviour of its own.
		/// </summary>
		internal class testo : punto
		{
			
			internal int vertice;
			internal int nCar;
			internal double x1;
			internal double y1;
			internal double x2;
			internal double y2;
			internal string testoValue;
		}
		
		/// <summary>
		/// Plain segment record: two 3D endpoints, a per-end interpolated flag, an angle and a
		/// length. It has no methods.
		/// </summary>
		internal class linea
		{
			internal double x1, y1, z1;
			internal bool interpolato1;
			internal double x2, y2, z2;
			internal bool interpolato2;
			internal double ang;
			internal double len;
		}

		/// <summary>
		/// Plain x, y, z triple with no behaviour.
		/// </summary>
		internal class xyzTD
		{
			internal double fx;
			internal double fy;
			internal double fz;
		}
		

		/// <summary>
		/// One stored polyline vertex; X and Y come from tPoint2d. The three fields below that
		/// describe the arriving side and the running length are what every distance lookup,
		/// offset, dash and fill routine in Poligonale works from.
		/// </summary>
		internal class poligonale : tPoint2d
		{
			internal double z;
			internal char v;
			//--	se Interpolato - non segna vestizioni
			internal bool interpolato;
			/// <summary>
			/// Planar length from the first vertex to this one, built by adding each side's length.
			/// str_trova and trt_trova_indice search these values in order, so they must not
			/// decrease along the array.
			/// </summary>
			internal double progressiva_piana;
			/// <summary>
			/// Direction in radians, as returned by angolo, of the side that arrives here from the
			/// previous vertex; it is 0 on the first vertex.
			/// </summary>
			internal double ang_lato_precedente;
			internal double len_lato_precedente;
			/// <summary>
			/// MemberwiseClone copies the fields one by one. tau and pInterpolato use it to change
			/// lengths and progressives on a copy while the vertex held in gPoligonale stays
			/// untouched.
			/// </summary>
			internal poligonale Clone()
			{
				return (poligonale)(MemberwiseClone());
			}
			/// <summary>
			/// Starts at -1 and is carried onto midpoints by ptMedio.
			/// </summary>
			internal int iniIsola = -1;
				
			

			internal poligonale()
			{
				
			}
			/// <summary>
			/// With a predecessor, side length and angle come from angolo and the progressive is
			/// added on. Example: prev at (0,0) with progressive 10 and this point at (3,4) give
			/// length 5, angle atan(4/3) ≈ 0.927 and progressive 15. A first vertex (prev null)
			/// gets zeros for all three.
			/// </summary>
			internal poligonale(punto p, poligonale prev, Geom aParentGeom)
			{
				X = p.X;
				Y = p.Y;
				z = p.z;
				v = p.attrib;
				if (!(prev == null))
				{
					aParentGeom.angolo(prev.X, prev.Y, X, Y, out len_lato_precedente, out ang_lato_precedente);
					progressiva_piana = len_lato_precedente + prev.progressiva_piana;
				}
				else
				{
					progressiva_piana = 0.0;
					ang_lato_precedente = 0.0;
					len_lato_precedente = 0.0;
				}
				
			}
		}
		
		/// <summary>
		/// Growable 1-based vertex buffer plus summary data: z range, horizontal, closed, visible
		/// and hidden flags, spline type, and the layer descriptors taken from the first point. The
		/// required order is a first point, then AddPoligonaleVertice for each middle point, then
		/// AddPoligonaleLastVertice, then polilinee.
		/// </summary>
		internal class Poligonale : IPolyInfo
		{
			
			/// <summary>
			/// Initial array size and also the growth step, in slots.
			/// </summary>
			private const int ciPolyMaxNumVerticiInitial = 8192;
			/// <summary>
			/// Entries 1.._iPoligonaleVNum are the vertices. dentro writes a copy of the last
			/// vertex into slot 0 of the array it is given, so nothing relies on slot 0 keeping a
			/// value.
			/// </summary>
			internal poligonale[] gPoligonale = new poligonale[ciPolyMaxNumVerticiInitial];
			/// <summary>
			/// Vertex count, which is also the index of the last vertex because storage starts at
			/// 1.
			/// </summary>
			internal int _iPoligonaleVNum;
			//--    Geom di appartenenza
			private Geom _ParentGeom;
			private bool _bIsClosed;
			/// <summary>
			/// Lowest vertex z; the 99999 start value is replaced by the first point's z in
			/// innerInit. _fQmax below works the same way from -99999.
			/// </summary>
			private double _fQmin = 99999;

			public bool bIsClosed
			{
				get
				{
					return _bIsClosed;
				}
			}

			public double fQmin
			{
				get
				{
					return _fQmin;
				}
			}

			private double _fQmax = -99999;

			public double fQmax
			{
				get
				{
					return _fQmax;
				}
			}

			private int _gPolyIsoleLast = -1;

			public int iPolyIsoleLast
			{
				get
				{
					return _gPolyIsoleLast;
				}
			}

			/// <summary>
			/// Starts true and is cleared when a vertex's z differs from the current minimum by
			/// more than tolleranzaCm.
			/// </summary>
			private bool _bIsHoriz = true;

			public bool bIsHoriz
			{
				get
				{
					return _bIsHoriz;
				}
			}

			/// <summary>
			/// Stays ciSplineNone until AddPoligonaleLastVertice sets it from the last point's
			/// code.
			/// </summary>
			private enumSplineType _iIsSpline = enumSplineType.ciSplineNone;

			public enumSplineType iIsSpline
			{
				get
				{
					return _iIsSpline;
				}
			}

			/// <summary>
			/// Layer data of the first point. The hatch, area-fill and strane settings used for the
			/// whole polyline come from here.
			/// </summary>
			private tLayerLayers _layerLayers;
			
			public tLayerLayers layerLayers
			{
				get
				{
					return _layerLayers;
				}
			}
			/// <summary>
			/// Dash and decoration descriptor read by strane; both fields are captured from the
			/// first point in innerInit.
			/// </summary>
			private descrTratteggio _DescrTratteggio;
			private tRepertorioLayerEntry _DescrAreaFill;
			/// <summary>
			/// Set to false at the start of each hatch or symbol-grid pass; those loops stop early
			/// when it is true.
			/// </summary>
			private bool gbAbortTratt = false;

			/// <summary>
			/// Last vertex added. It is passed as the predecessor of the next vertex so that
			/// progressives chain.
			/// </summary>
			private poligonale _objPrevP;


			/// <summary>
			/// Becomes true once any point has attrib 'V'.
			/// </summary>
			private bool _bHasVisible;

			public bool bHasVisible
			{
				get
				{
					return _bHasVisible;
				}
			}


			/// <summary>
			/// 0 means no hidden point, 1 means at least one hidden point, and 2 is set by
			/// AddPoligonaleLastVertice when no point is visible. polilinee writes nothing for a
			/// polyline at 2.
			/// </summary>
			private int _iHasHidden;

			public int iHasHidden
			{
				get
				{
					return _iHasHidden;
				}
			}


			/// <summary>
			/// Leaves the polyline empty. Reset must be called with a first point before adding
			/// vertices, because AddPoligonaleVertice needs _objPrevP and the layer fields set
			/// there.
			/// </summary>
			internal Poligonale(Geom aParentGeom)
			{
				_ParentGeom = aParentGeom;
			}

			/// <summary>
			/// Builds a polyline and starts it from its first point.
			/// </summary>
			internal Poligonale(punto ap, Geom aParentGeom)
			{
				_ParentGeom = aParentGeom;
				innerInit(ap);
			}

			/// <summary>
			/// Takes the layer, hatch and fill descriptors from this point only, sets the z range
			/// to its z and stores it as the single vertex at index 1.
			/// </summary>
			private void innerInit(punto ap)
			{
				_layerLayers = ap.layerLayers;
				_DescrTratteggio = _layerLayers.repertorioLayerEntry.gDescrTratteggio;
				_DescrAreaFill = _layerLayers.repertorioLayerEntry;
				_fQmin = ap.z;
				_fQmax = _fQmin;
				if (ap.attrib == 'V')
				{
					_bHasVisible = true;
				}
				else
				{
					_iHasHidden = 1;
				}
				_objPrevP = new poligonale(ap, null, _ParentGeom);

				gPoligonale[1] = _objPrevP;
				_iPoligonaleVNum = 1;
				_iIsSpline = enumSplineType.ciSplineNone;
			}

			/// <summary>
			/// Highest index usable before the array grows. It starts at 8191 because an 8192-slot
			/// array has indices 0..8191.
			/// </summary>
			private int giPolyMaxNumVertici = ciPolyMaxNumVerticiInitial - 1;

			/// <summary>
			/// Clears the per-polyline flags, then restarts from a new first point, so the one
			/// Poligonale owned by Geom can be reused. The array is not reallocated; old entries
			/// past index 1 stay but fall outside the new count.
			/// </summary>
			internal void Reset(punto ap)
			{
				_bHasVisible = false;
				_iHasHidden = 0;
				_gPolyIsoleLast = -1;
				_bIsHoriz = true;
				_bIsClosed = false;
				innerInit(ap);
			}
			internal void AddPoligonaleVertice(punto ap)
			{
				// When the count reaches the usable maximum, the limit grows by 8192 and the array
				// is reallocated one larger than the limit so the limit itself is a valid index.
				// Example: at count 8191 the limit becomes 16383 and the array length 16384.
				if (_iPoligonaleVNum >= giPolyMaxNumVertici)
				{
					//--	incrementa di altri 8192 lvl2DVerticiNum
					giPolyMaxNumVertici += ciPolyMaxNumVerticiInitial;
					var a = new poligonale[giPolyMaxNumVertici + 1];
					gPoligonale.CopyTo(a, 0);
					gPoligonale = a;
				}
				// The count is raised before storing, so the new vertex lands at the next 1-based
				// index.
				_iPoligonaleVNum++;
				poligonale b = new poligonale(ap, _objPrevP, _ParentGeom);

				gPoligonale[_iPoligonaleVNum] = b;
				_objPrevP = b;
				// The horizontal test compares with the minimum as it stands before this point's z
				// is folded in.
				if (_bIsHoriz && System.Math.Abs(_fQmin - ap.z) > Geom.tolleranzaCm)
				{
					_bIsHoriz = false;
				}
				if (ap.z < _fQmin)
				{
					_fQmin = ap.z;
				}
				else if (ap.z > _fQmax)
				{
					_fQmax = ap.z;
				}
				// Each point sets one of the two flags, so after any point at least one of visible
				// or hidden is recorded.
				if (ap.attrib == 'V')
				{
					_bHasVisible = true;
				}
				else
				{
					_iHasHidden = 1;
				}
			}
			/// <summary>
			/// Adds the final point, then decides spline type, closure and whether the polyline has
			/// any visible side.
			/// </summary>
			internal void AddPoligonaleLastVertice(punto ap)
			{

				AddPoligonaleVertice(ap);
				// Integer division of the last point's code, e.g. codice 31 gives
				// (enumSplineType)3.
				_iIsSpline = (enumSplineType)(ap.codice / 10);
				// Two or fewer vertices are never closed. Otherwise the polyline is closed when
				// the last vertex is within tolleranzaCm of the first in X, Y and z.
				if (_iPoligonaleVNum <= 2)
				{
					_bIsClosed = false;
				}
				else
				{
					var ppFirst = gPoligonale[1];
					_bIsClosed = System.Math.Abs(_objPrevP.X - ppFirst.X) < Geom.tolleranzaCm && System.Math.Abs(_objPrevP.Y - ppFirst.Y) < Geom.tolleranzaCm && System.Math.Abs(_objPrevP.z - ppFirst.z) < Geom.tolleranzaCm;
				}
				// With no visible point, a count of 1 becomes 2, which makes polilinee skip the
				// polyline. Any other value throws VestCNWarning, so calling this a second time on
				// an all-hidden polyline throws.
				if (!_bHasVisible)
				{
					if (_iHasHidden == 1)
					{
						//--	il warning sulla poli nascosta va fatta solo DOPO che sono state rilevate tutte le spline
						_iHasHidden = 2;
					}
					else
					{
						throw new VestCNWarning("\r\n" +
						        "        Warn: poligonale o poligono senza lati visibili");
					}
				}
			}
			/// <summary>
			/// Array.Clone copies the slots only, so the copy and the original share the same
			/// vertex objects. Replacing an entry in one leaves the other unchanged, but editing a
			/// vertex's fields affects both.
			/// </summary>
			internal Poligonale Clone()
			{
				var a = (Poligonale)MemberwiseClone();
				//--	non basta la copia dei valori: si copia anche l'array dei vertici
				a.gPoligonale = (poligonale[])gPoligonale.Clone();
				return a;
			}
			
			/// <summary>
			/// Tolerance of 0.001, a tenth of tolleranzaCm; used to decide whether a hidden run
			/// ends where the visible run left off.
			/// </summary>
			private bool doubleEqual(double a, double b)
			{
				return System.Math.Abs(a - b) < 0.001;
			}
			
			/// <summary>
			/// Writes this polyline. Spline densification comes first, then the area fill on the
			/// full vertex list, then either the split into visible pieces or one call for the
			/// whole line. All output goes through polilinee_to_DXF.
			/// </summary>
			internal void polilinee(char flagArea, int gFCN_classe, string gFCN_subCl, char aTipo)
			{
				// The handles stay -1 unless cippi fills them for an area; they are then passed to
				// every polilinee_to_DXF call.
				long ACADHandleHatch, ACADHandlePline;
				ACADHandlePline = -1;
				ACADHandleHatch = -1;
				// Two tau passes, each turning N vertices into 2N-1: 10 vertices become 19, then
				// 37. The first pass marks inserted points with interpolato false and the second
				// with true.
				if (FlagsConversione.gbOpt_AggiungiVerticiSplines && iIsSpline != enumSplineType.ciSplineNone)
				{
					tau(false);
					tau(true);
				}

				// The fill is laid at fQmin when VestizioniInQuota is set and at fQmax otherwise.
				// It runs before splitting, so hidden vertices still bound the area.
				if (flagArea == 'A' && !FlagsConversione.gbOpt_NoCampitureAree)
				{
					var lay = _layerLayers.layerX;
                    double h = (FlagsConversione.gbOpt_VestizioniInQuota) ? fQmin : fQmax;
					cippi(_iPoligonaleVNum, ref gPoligonale, h, lay, out ACADHandlePline, out ACADHandleHatch, _DescrAreaFill);
				}
				
                //--If we're doing a DXF or LSB output, we're going to split poligonale/polylines;
                //--so that those sections with only hidden lines won't make it in.
				if (FlagsConversione.gOpt_vest || (!FlagsConversione.gbOpt_NoSuddividiPoly && flagArea != 'A'))
				{
					// Splitting happens in vest mode, or for non-area polylines unless
					// NoSuddividiPoly is set. A polyline with no hidden point skips this block and
					// is written whole below.
					if (iHasHidden != 0)
					{

						if (iHasHidden == 2)
						{
							//--	skip this polyline
							return;
						}
						else
						{
							// Sized for every vertex at 1-based indices. It is reused for each
							// piece, and ii counts the vertices of the current piece.
							var temp = new poligonale[_iPoligonaleVNum + 1];
							// Each piece is written with this token, marked open because a piece
							// cut out of the line is not closed.
							var PolyInfo = new PolyInfoToken(this);
							PolyInfo.bIsClosed = false;
							
							var ii = 0;
							
							// Amount subtracted from the progressives of the current piece, so
							// each piece's distances start near 0 for the dash and symbol
							// routines.
							double delta = 0;
							
							// Starting in the visible state means a hidden first vertex simply
							// becomes pNero, and the first visible vertex then starts a piece from
							// it.
							bool statoV = true;
							// pVell is the last visible vertex kept and pNero the last hidden
							// vertex seen.
							poligonale pVell = null, pNero=null;
							
							for (var i = 1; i <= _iPoligonaleVNum; i++)
							{
								var pp = gPoligonale[i];
								
								// A vertex's own v decides whether the side ending at it is drawn.
								// That is why a piece restarts from the last hidden vertex before
								// a visible one.
								if (pp.v == 'V')
								{//--	v stato visibile
									if (! statoV)
									{
										//--	transizione nascosto -> visibile
										statoV = true;
										//--	gestione gap! ... collasso il gap "eliminando il gap delle coordinate"
										//--	e tenendone traccia con "un gap di progressive"
										if (pNero != null && pVell != null && doubleEqual(pNero.X,pVell.X) && doubleEqual(pNero.Y,pVell.Y) && doubleEqual(pNero.z,pVell.z))
										{
											// The hidden run returned to the point where the
											// visible run stopped, so the piece continues unbroken
											// and later progressives shift back by the hidden
											// length. Example: pVell at progressive 40 and pNero
											// at 55 give delta 15, so a next vertex at 60 is
											// stored as 45.
											delta = pNero.progressiva_piana - pVell.progressiva_piana;
										}
										else
										{
											// Otherwise the current piece is written, and a new
											// piece starts at the last hidden vertex with its
											// progressive set to 0. Later vertices drop by that
											// vertex's old progressive. A first piece with fewer
											// than 2 vertices is ignored by polilinee_to_DXF.
											polilinee_to_DXF(ii, temp, PolyInfo, false, ACADHandlePline, ACADHandleHatch, aTipo);
											delta = pNero.progressiva_piana;
											pNero.progressiva_piana = 0;
											ii = 1;
											temp[1] = pNero;
										}
										pNero = null;
									}
									// progressiva_piana is changed in place on the vertices shared
									// with gPoligonale, so after splitting gPoligonale holds the
									// shifted values.
									pp.progressiva_piana -= delta;
									ii++;
									temp[ii] = pp;
									pVell = pp;
								}
								else
								{
									//--	stato   nascosto
									if (statoV)
									{
										//--	transizione visibile -> nascosto
										statoV = false;
									}
									
									// Consecutive hidden vertices overwrite pNero, so only the
									// last one before a visible vertex is used.
									pNero = pp;
								}
							}
							
							// The last piece is written unless the loop ended hidden with at most
							// one vertex collected. Trailing hidden vertices are never added to
							// it.
							if (!(statoV || ii > 1))
							{
								//--	nessun tratto visibile da scrivere
							}
							else
							{
								polilinee_to_DXF(ii, temp, PolyInfo, false, ACADHandlePline, ACADHandleHatch, aTipo);
							}

							// Returning here keeps the whole-line write below from also drawing
							// the hidden sides.
							return;
						}
					}
				}
				// Reached when no splitting applies: the whole vertex list is written with this
				// Poligonale as the polyline info.
				polilinee_to_DXF(_iPoligonaleVNum, gPoligonale, this, false, ACADHandlePline, ACADHandleHatch, aTipo);
			}
			
			/// <summary>
			/// Writes one run of n vertices. Lines with fewer than 2 vertices, or whose first X is
			/// below 100.0, produce nothing. Decorations from strane come first, then the
			/// descriptor's dash count picks between a plain polyline and a dash pattern. isX set
			/// to true bypasses the decorations.
			/// </summary>
			internal void polilinee_to_DXF(int n, poligonale[] p, IPolyInfo aIPolyInfo, bool isX, long ACADHandle, long ACADHatchHandle, char aTipo)
			{

				IWriter lsbr = _ParentGeom._DXF_writer.getEntityStringBuilder(aTipo);
				bool skipPolypath, straneFirst;
				straneFirst = false;

				if (n < 2)
				{
					return;
				}
				if (p[1].X < 100.0)
				{
					return;
				}
				var lda = aIPolyInfo.layerLayers.repertorioLayerEntry;
				var descrTratteggio = lda.gDescrTratteggio;
				//--	-----------
				skipPolypath = false;
				// Decorations are drawn whenever the descriptor marks the line as strana and
				// NoStrane is off.
				if (!isX && descrTratteggio.gStrana && !FlagsConversione.gbOpt_NoStrane)
				{
					//--	istruzioni in comune tra strane e nonstrane
					strane(n, p, aIPolyInfo, lsbr);
					// With StranaExit the base polyline is not drawn as such. straneFirst decides
					// whether it is still written as the wall line: in vest mode only when
					// StranaSempreConPortante is set, otherwise always.
					if (descrTratteggio.gTratt_StranaExit)
					{
						//--	*	la parte strana non è una 2a polilinea: disegna la linea del muro e gestisci il baffo
						if (FlagsConversione.gOpt_vest)
						{
							//--    *	se è in modo vestizioni: scrivi la linea se il layer è di consegna
							straneFirst = descrTratteggio.gTratt_StranaSempreConPortante;
						}
						else
						{
							straneFirst = true;
						}
						skipPolypath = true;
					}
				}
				// Outcome of case 0: skipPolypath with straneFirst draws the polyline with a final
				// argument true; skipPolypath without straneFirst draws nothing; no skip draws it
				// with false. A count of -1 forces the skip, and positive counts draw dashes only
				// in vest mode with strane allowed.
				switch (descrTratteggio.gTrt_n)
				{
					case -1:
						skipPolypath = true;
						goto case 0;
					case 0:
						//--if skipPolypath:
						//--    *	layer= layerStrane e PolyMuro
						//--else:
						//--    *	se DXF/LSB:
						//--   layer= layerxM/layerxXyz...
						if (straneFirst)
						{//--  *disegna la linea del muro
							if (!skipPolypath)
							{
								straneFirst = false;
							}
						}
						else if (skipPolypath)
						{
							return;
						}
						// Written on the layer's shared hatch descriptor, so the value stays there
						// after this call.
						descrTratteggio.bUsatoLayerPortante = straneFirst;
						_ParentGeom._DXF_writer.dxf_polilinea(lsbr, n, p, aIPolyInfo, isX, ACADHandle, ACADHatchHandle, straneFirst);
						break;
					default:
						// Positive counts outside vest mode, or with NoStrane set, fall back to
						// the plain polyline of case 0.
						if (FlagsConversione.gOpt_vest && ! FlagsConversione.gbOpt_NoStrane )
						{
							trt_inizio( aIPolyInfo.layerLayers, n, p, aTipo);
							break;
						}
						goto case 0;
				}
			}
			
			/// <summary>
			/// Draws a dash pattern as separate lines. Entry k of gTrt supplies a (drawn length)
			/// and b (gap), and the entries 1..gTrt_n repeat along the line. Example: entries (5,2)
			/// and (1,2) give dashes 0–5, 7–8, 10–15, 17–18 and so on. Each dash may cross vertices
			/// and is then drawn side by side.
			/// </summary>
			private void trt_inizio( tLayerLayers atLayer, int n, poligonale[] p, char lsbr)
			{
				string lay = atLayer.layerOutput;
				descrTratteggio descrTratteggio = atLayer.repertorioLayerEntry.gDescrTratteggio;
				double x, y, xFin, yFin, ang, cosAng, sinAng;
				int i,  ii;
				double dist = 0;
				var passoIndx = 0;
				double prg = 0;
				double prgOld;
				// Side-search cursor kept between dashes, so each lookup resumes where the
				// previous one ended instead of restarting at vertex 2. This depends on
				// progressives that do not decrease.
				int contatoreDiSegmentoTrattopasso = 2;
				double lenTrattIniziale, lenTrattFinale;
				double zI, zF;
				double prgFin = p[n].progressiva_piana;
				do
				{
					prgOld = prg;
					passoIndx++;
					// The index is raised before use and reset to 0 after the last entry, so the
					// entries used are 1..gTrt_n and slot 0 is never read.
					passo passoPtr = descrTratteggio.gTrt[passoIndx];
					dist = prgOld + passoPtr.a;
					prg = dist + passoPtr.b;
					if (passoIndx >= descrTratteggio.gTrt_n)
					{
						passoIndx = 0;
					}

					// The last dash is cut at the line's end, and the loop stops once a dash
					// reaches it.
					if (dist > prgFin)
					{
						dist = prgFin;
					}
					// The first lookup moves the shared cursor to the side holding the dash start.
					// The second works on the copy ii, starting from the same side, to find the
					// dash end.
					lenTrattIniziale = trt_trova_indice(ref contatoreDiSegmentoTrattopasso, prgOld, n, p);
					ii = contatoreDiSegmentoTrattopasso;
					//--	segna se il contatore è stato incrementato
					lenTrattFinale = trt_trova_indice(ref ii, dist, n, p);
					var iCnt = contatoreDiSegmentoTrattopasso + 1;
					//--	punta al distacco successivo: indice della poli
					var iStep1 = ii + 1;
					//--	punta al distacco successivo: indice della poli
					if (contatoreDiSegmentoTrattopasso == ii)
					{//--	raro caso : ii non modificato :segmento tra due distacchi contenuto tutto nella poligonale
						// Start and end lie on the same side (the one ending at vertex iCnt), so
						// one line is drawn between the two offsets along that side's direction.
						ang = p[iCnt].ang_lato_precedente;
						cosAng = System.Math.Cos(ang);
						sinAng = System.Math.Sin(ang);
						x = p[contatoreDiSegmentoTrattopasso].X + lenTrattIniziale * cosAng;
						y = p[contatoreDiSegmentoTrattopasso].Y + lenTrattIniziale * sinAng;
						zI = trt_zeta(lenTrattIniziale, contatoreDiSegmentoTrattopasso, p);
						xFin = p[contatoreDiSegmentoTrattopasso].X + lenTrattFinale * cosAng;
						yFin = p[contatoreDiSegmentoTrattopasso].Y + lenTrattFinale * sinAng;
						zF = trt_zeta(lenTrattFinale, contatoreDiSegmentoTrattopasso, p);
						_ParentGeom._DXF_writer.dxf_linea(lay, x, y, zI, xFin, yFin, zF, lsbr);
					}
					else
					{//--	caso tipico: percorri tutti gli archi che compongono il segmento tra due distacchi
						// The dash spans several sides: a partial line to vertex iCnt, whole sides
						// up to vertex ii, then a partial line from ii along the side ending at
						// ii+1.
						ang = p[iCnt].ang_lato_precedente;
						cosAng = System.Math.Cos(ang);
						sinAng = System.Math.Sin(ang);
						x = p[contatoreDiSegmentoTrattopasso].X + lenTrattIniziale * cosAng;
						y = p[contatoreDiSegmentoTrattopasso].Y + lenTrattIniziale * sinAng;
						zI = trt_zeta(lenTrattIniziale, contatoreDiSegmentoTrattopasso, p);
						xFin = p[iCnt].X;
						yFin = p[iCnt].Y;
						zF = p[iCnt].z;
						_ParentGeom._DXF_writer.dxf_linea(lay, x, y, zI, xFin, yFin, zF, lsbr);
						var iStep2 = iCnt;
						for (i = iCnt; i <= ii - 1; i++)
						{
							iStep2++;
							_ParentGeom._DXF_writer.dxf_linea(lay, p[i].X, p[i].Y, p[i].z, p[iStep2].X, p[iStep2].Y, p[iStep2].z, lsbr);
						}
						
						ang = p[iStep1].ang_lato_precedente;
						cosAng = System.Math.Cos(ang);
						sinAng = System.Math.Sin(ang);
						xFin = p[ii].X + lenTrattFinale * cosAng;
						yFin = p[ii].Y + lenTrattFinale * sinAng;
						zF = trt_zeta(lenTrattFinale, ii, p);
						x = p[ii].X;
						y = p[ii].Y;
						zI = p[ii].z;
						_ParentGeom._DXF_writer.dxf_linea(lay, x, y, zI, xFin, yFin, zF, lsbr);
					}
				}
				while (dist < prgFin);
			}

			/// <summary>
			/// Elevation at a distance along the side from vertex i to i+1 by linear interpolation.
			/// Example: z 100 to 110 over a 20-long side at offset 5 gives 102.5. Sides of 0.1 or
			/// less take the z of whichever end is nearer, to avoid dividing by a tiny length.
			/// </summary>
			private double trt_zeta(double aDistDalVerticeI, int i, poligonale[] p)
			{
				var pp = p[i + 1];
				if (pp.len_lato_precedente > 0.1)
				{
					return p[i].z + aDistDalVerticeI * ((pp.z - p[i].z) / pp.len_lato_precedente);
				}
				else
				{
					if (aDistDalVerticeI > pp.len_lato_precedente / 2)
					{
						return pp.z;
					}
					else
					{
						return p[i].z;
					}
				}
			}

			//--	trova l'indice corrispondnte al distacco trattopasso dato in input .Interpola lungo ogni tratto per dargli la z, la x, la y
			private double trt_trova_indice(ref int indice, double a, int n, poligonale[] p)
			{
				//--	indice è il contatore di passo
				if (indice < 2)
				{
					// The cursor never starts below 2, because the result is always read from the
					// vertex before it.
					indice = 2;
				}
				// Finds the first vertex whose progressive reaches a - 0.1, steps back one, and
				// returns a's offset from that vertex. With progressives 0, 10, 20: a = 15 gives
				// vertex 2 and offset 5, and a = 10.05 gives vertex 1 and offset 10.05 because of
				// the tolerance. If no vertex qualifies, vertex n-1 is used.
				while (!(indice > n))
				{
					if (p[indice].progressiva_piana >= a -0.1)
					{
						indice = indice - 1;
						return a - p[indice].progressiva_piana;
					}
					indice = indice + 1;
				}
				//--	indice = n + 1
				indice = n - 1;
				return a - p[indice].progressiva_piana;
			}

			/// <summary>
			/// Locates distance x: finds the first vertex with a progressive greater than x,
			/// returns the angle and length of the side ending there, moves i back to that side's
			/// start vertex and gives x's offset from it. Each call in strane passes a distance
			/// below the last progressive, so a side is always found there.
			/// </summary>
			private void str_trova(double x, int n, poligonale[] p, ref int i, out double ang, out double len1, out double len2)
			{
				//--	i è il contatore di passo
				if (i < 2)
				{
					i = 2;
				}
				while (!(i > n))
				{
					if (x < p[i].progressiva_piana)
					{
						len1 = p[i].len_lato_precedente;
						ang = p[i].ang_lato_precedente;
						i = i - 1;
						len2 = x - p[i].progressiva_piana;
						return;
					}
					i = i + 1;
				}
				//--	i coincide qui con n+1
				i = n;
				len1 = p[n].len_lato_precedente;
				ang = p[n].ang_lato_precedente;
				len2 = x - p[n - 1].progressiva_piana;

			}

			/// <summary>
			/// Builds two polylines offset by w on either side and writes both. End vertices move
			/// perpendicular to their side, and inner vertices move along the bisector by w /
			/// cos(half the turn). z is copied only with VestizioniInQuota; otherwise it stays 0.
			/// </summary>
			public void dxf_poly2Offset(IWriter lsbr, int n, poligonale[] p, double w, bool isX)
			{
				//--  scrive le due polilinee parallele alla poligonale, a distanza w

				var axA = new poligonale[n + 1];
				var axB = new poligonale[n + 1];

				var pPrev = p[1];
				var pThis = p[2];
				// The perpendicular is (dy, -dx) scaled to length w. For a first side heading +X,
				// axA moves to y - w and axB to y + w.
				var rapporto_ato = w / pThis.len_lato_precedente;
				var deltaX = (pThis.Y - pPrev.Y) * rapporto_ato;
				var deltaY = (pPrev.X - pThis.X) * rapporto_ato;
				
				axB[1] = new poligonale{
					X = pPrev.X - deltaX, 
					Y = pPrev.Y - deltaY,
					v = pPrev.v
				};
				axA[1] = new poligonale{
					X = pPrev.X + deltaX, 
					Y = pPrev.Y + deltaY,
					v = pPrev.v
				};
				
				if (FlagsConversione.gbOpt_VestizioniInQuota)
				{
					axB[1].z = pPrev.z;
					axA[1].z = pPrev.z;
				}

				for (var i = 2; i <= n - 1; i++)
				{
					pPrev = pThis;
					pThis = p[i + 1];
					// Half the change in direction at vertex i. Example: a right-angle turn gives
					// a = π/4 and a miter distance of w·√2 ≈ 1.414·w, so the offsets stay w from
					// both sides.
					var a = (pThis.ang_lato_precedente - pPrev.ang_lato_precedente) / 2.0;
					
					var aw = w / System.Math.Cos(a);
					
					var bisector_ang = pPrev.ang_lato_precedente + piMezzi + a;
					deltaX = aw * System.Math.Cos(bisector_ang);
					deltaY = aw * System.Math.Sin(bisector_ang);
					axA[i] = new poligonale {
						X = pPrev.X - deltaX,
						Y = pPrev.Y - deltaY,
						v = pPrev.v
					};
					axB[i] = new poligonale {
						X = pPrev.X + deltaX,
						Y = pPrev.Y + deltaY,
						v = pPrev.v
					};
					if (FlagsConversione.gbOpt_VestizioniInQuota)
					{
						axB[i].z = pPrev.z;
						axA[i].z = pPrev.z;
					}
				}
				
				// The last vertex uses the perpendicular of the final side, as the first vertex
				// does for the first side.
				rapporto_ato = w / pThis.len_lato_precedente;
				deltaX = (pThis.Y - pPrev.Y) * rapporto_ato;
				deltaY = (pPrev.X - pThis.X) * rapporto_ato;
				axB[n] = new poligonale{
					X = pThis.X - deltaX, 
					Y = pThis.Y - deltaY, 
					v = pThis.v
				};
				axA[n] = new poligonale{
					X = pThis.X + deltaX, 
					Y = pThis.Y + deltaY, 
					v = pThis.v
				};

				if (FlagsConversione.gbOpt_VestizioniInQuota)
				{
					axB[n].z = pThis.z;
					axA[n].z = pThis.z;
				}
				
				// A shallow copy of this Poligonale, not the caller's polyline info, is given to
				// the writer for both offset lines.
				var ilo = (IPolyInfo)(MemberwiseClone());
				long ACADHandle = -1;
				long ACADHatchHandle = -1;
				_ParentGeom._DXF_writer.dxf_polilinea(lsbr, n, axA, ilo, isX, ACADHandle, ACADHatchHandle, false);
				_ParentGeom._DXF_writer.dxf_polilinea(lsbr, n, axB, ilo, isX, ACADHandle, ACADHatchHandle, false);
			}
			

			/// <summary>
			/// Draws the symbols of the layer's strana type along the line at distances from its
			/// start: ticks, crosses, circles, blocks, squares or base-line pieces. Symbols go to
			/// layerStrane and base-line pieces to layerOutput. The settings come from the
			/// descriptors captured at initialization, and each case moves one shared side cursor
			/// forward.
			/// </summary>
			private void strane(int n, poligonale[] p, IPolyInfo aIPolyInfo, IWriter lsbr)
			{
				//--	gestisce due aree: layerStr (elementi strutturali) e gAreaStr (baffi)
				string lay, layStr;
				
				lay = _layerLayers.layerOutput;
				layStr = _layerLayers.layerStrane;

				// Total planar length; every case stops before a position reaches it.
				var prg = p[n].progressiva_piana;
				double ofzPortante = FlagsConversione.gQmax;
				double ofzClass = FlagsConversione.gQmax;
				double ofzStrane = FlagsConversione.gQmax;
				// Fixed elevation at gQmax is forced when VestizioniInQuota is off and gOpt_quote
				// is off, gOpt_vest is off, or StranaExit is set. Otherwise ticks take the line's
				// elevation from trt_zeta.
				var flForceOfz = false;
				if (!FlagsConversione.gbOpt_VestizioniInQuota)
				{
					if (!FlagsConversione.gOpt_quote)
					{
						flForceOfz = true;
					}
					else if (!FlagsConversione.gOpt_vest)
					{
						flForceOfz = true;
					}
					else if (_DescrTratteggio.gTratt_StranaExit)
					{
						flForceOfz = true;
					}
				}
				double dist, ang, len1, len2, cosAng, sinAng, xBase, yBase, xTip, yTip, xPrec, yPrec, xAsse, yAsse;
				int contatoreDiPassoTrattopasso;
				switch (_DescrTratteggio.gStrana_iTipo)
				{

					case eStranaTipo.eStrana1:
						//--	---sagoma muro:
						//--	gStrana_dd è il rientro del muro
						var lReverseOfsSgn = true;
						// Wall outline: two lines parallel to the polyline at distance
						// gStrana_dDd.
						dxf_poly2Offset(lsbr, n, p, _DescrTratteggio.gStrana_dDd, lReverseOfsSgn);
						break;
					case eStranaTipo.eStranaBaffiUguali:

						//--	---baffi uguali:

						dist = _DescrTratteggio.gStrana_dDl / 2;
						ofzStrane = FlagsConversione.gQmax;
						// Ticks every gStrana_dDl, the first at half a step. Example: step 10 on a
						// 35-long line gives ticks at 5, 15 and 25. Each tick runs from the line
						// to gStrana_dDd on its left, i.e. +90° from the direction of travel.
						var iStep = 1;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							cosAng = System.Math.Cos(ang);
							sinAng = System.Math.Sin(ang);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
							// Left perpendicular: for a side heading +X with dDd 2, the tip is at
							// (x, y+2).
							xTip = xBase - _DescrTratteggio.gStrana_dDd * sinAng;
							yTip = yBase + _DescrTratteggio.gStrana_dDd * cosAng;
							switch (_DescrTratteggio.gStrana_TipoBaffo)
							{
								case eStranaTipoBaffo.gcBaffoSemplice:
									if (flForceOfz)
									{
										_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
									}
									else
									{
										ofzStrane = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
										_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
									}
									break;
								case eStranaTipoBaffo.gcBaffoRoccia:
									if (flForceOfz)
									{
										// iStep and the Geom-wide rock flag are passed by
										// reference, so the rock-line state carries on from tick
										// to tick and between polylines.
										_ParentGeom._DXF_writer.dxf_linea_roccia(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, ref iStep, ref _ParentGeom.lineaRoccia_ff_tipo_linea, lsbr);
									}
									else
									{
										ofzStrane = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
										_ParentGeom._DXF_writer.dxf_linea_roccia(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, ref iStep, ref _ParentGeom.lineaRoccia_ff_tipo_linea, lsbr);
									}
									break;
								case eStranaTipoBaffo.gcBaffoTriangol:
									if (!flForceOfz)
									{
										ofzStrane = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
									}
									// The triangle tick is drawn from base to tip, or swapped from
									// tip to base when it is aligned to the outside.
									if (!_DescrTratteggio.gStrana_BaffiAlternatiAllineaEsterno)
									{
										//--	si allinea alla parte interna....(restano sfalsati rispetto al muro)
										_ParentGeom._DXF_writer.dxf_baffo(layStr, xBase, yBase, xTip, yTip, _DescrTratteggio.gStrana_FlagBaffoIniz, ofzStrane, _DescrTratteggio.gStrana_PiedeBaffo, lsbr);
									}
									else
									{
										_ParentGeom._DXF_writer.dxf_baffo(layStr, xTip, yTip, xBase, yBase, _DescrTratteggio.gStrana_FlagBaffoIniz, ofzStrane, _DescrTratteggio.gStrana_PiedeBaffo, lsbr);
									}
									break;

							}
							dist += _DescrTratteggio.gStrana_dDl;
						}
						break;
					case eStranaTipo.eStranaBaffiAlternati:
						//--	---baffi alternati:
						dist = _DescrTratteggio.gStrana_dDl / 2;
						// Alternates two ticks per step. The first runs from the line to dDd. The
						// second covers dDd1 to dDd when aligned to the outside, otherwise the
						// line to dDd1. The return exits strane as soon as the second position
						// passes the end.
						ofzStrane = FlagsConversione.gQmax;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							cosAng = System.Math.Cos(ang);
							sinAng = System.Math.Sin(ang);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
							xTip = xBase - _DescrTratteggio.gStrana_dDd * sinAng;
							yTip = yBase + _DescrTratteggio.gStrana_dDd * cosAng;
							if (flForceOfz)
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
							}
							else
							{
								ofzStrane = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
							}
							dist += _DescrTratteggio.gStrana_dDl;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							cosAng = System.Math.Cos(ang);
							sinAng = System.Math.Sin(ang);
							if (_DescrTratteggio.gStrana_BaffiAlternatiAllineaEsterno)
							{
								xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
								yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
								xTip = xBase - _DescrTratteggio.gStrana_dDd * sinAng;
								yTip = yBase + _DescrTratteggio.gStrana_dDd * cosAng;
								xBase -= _DescrTratteggio.gStrana_dDd1 * sinAng;
								yBase += _DescrTratteggio.gStrana_dDd1 * cosAng;
							}
							else
							{
								xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
								yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
								xTip = xBase - _DescrTratteggio.gStrana_dDd1 * sinAng;
								yTip = yBase + _DescrTratteggio.gStrana_dDd1 * cosAng;
							}
							if (flForceOfz)
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
							}
							else
							{
								ofzStrane = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
							}
							dist += _DescrTratteggio.gStrana_dDl;
						}
						break;
					case eStranaTipo.eStranaBaffiDueLati:
						//--	---baffi 2 lati :
						double dxBaffo, dyBaffo, dxPiede, dyPiede;
						// Ticks on both sides at each position. dxPiede/dyPiede point right by
						// dDd1 and are mirrored for the left. With a non-zero dDd or a non-simple
						// type, each side gets its own tick from dDd to dDd1, leaving a gap around
						// the line. Otherwise one simple tick crosses the line from one side to
						// the other.
						ofzStrane = FlagsConversione.gQmax;
						dist = _DescrTratteggio.gStrana_dDl / 2;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							cosAng = System.Math.Cos(ang);
							sinAng = System.Math.Sin(ang);
							xAsse = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
							yAsse = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
							if (!flForceOfz)
							{
								ofzStrane = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
							}
							dxPiede = sinAng * _DescrTratteggio.gStrana_dDd1;
							dyPiede = -(_DescrTratteggio.gStrana_dDd1 * cosAng);
							if (System.Math.Abs(_DescrTratteggio.gStrana_dDd) > Geom.tolleranzaCm || _DescrTratteggio.gStrana_TipoBaffo != eStranaTipoBaffo.gcBaffoSemplice)
							{
								//--	un baffo per lato, staccato dalla linea di dDd
								dxBaffo = sinAng * _DescrTratteggio.gStrana_dDd;
								dyBaffo = -(_DescrTratteggio.gStrana_dDd * cosAng);
								xBase = xAsse + dxBaffo;
								yBase = yAsse + dyBaffo;
								xTip = xAsse + dxPiede;
								yTip = yAsse + dyPiede;
								if (_DescrTratteggio.gStrana_TipoBaffo == eStranaTipoBaffo.gcBaffoSemplice)
								{
									_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
								}
								else
								{
									_ParentGeom._DXF_writer.dxf_baffo(layStr, xBase, yBase, xTip, yTip, 0.0, ofzStrane, 0.0, lsbr);
								}
								xBase = xAsse - dxBaffo;
								yBase = yAsse - dyBaffo;
								xTip = xAsse - dxPiede;
								yTip = yAsse - dyPiede;
								if (_DescrTratteggio.gStrana_TipoBaffo == eStranaTipoBaffo.gcBaffoSemplice)
								{
									_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
								}
								else
								{
									_ParentGeom._DXF_writer.dxf_baffo(layStr, xBase, yBase, xTip, yTip, 0.0, ofzStrane, 0.0, lsbr);
								}
							}
							else
							{
								//--	baffo semplice unico, attraverso la linea
								xBase = xAsse + dxPiede;
								yBase = yAsse + dyPiede;
								xTip = xAsse - dxPiede;
								yTip = yAsse - dyPiede;
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzStrane, xTip, yTip, ofzStrane, lsbr);
							}
							dist += _DescrTratteggio.gStrana_dDl;
						}
						break;
					case eStranaTipo.eStranaMuro:
						//--	casistiche non ancora incluse: muro a 1 lato, muro 2 lati (facce in pendenza)
						break;
					case eStranaTipo.eStranaAsterisk:
						//--	---asterisk:
						dist = 0;
						// Crosses from distance 0 every gStrana_dDl, size gStrana_dDd, turned by
						// piQuarti. They sit at the line's elevation only with VestizioniInQuota.
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								ofzPortante = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
								_ParentGeom._DXF_writer.croce(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, ofzPortante, ofzPortante, len2, ang, _DescrTratteggio.gStrana_dDd, layStr, false, piQuarti, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.croce(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, FlagsConversione.gQmax, FlagsConversione.gQmax, len2, ang, _DescrTratteggio.gStrana_dDd, layStr, false, piQuarti, lsbr);
							}
							dist = dist + _DescrTratteggio.gStrana_dDl;
						}
						break;
					case eStranaTipo.eStranaSeggiovia:
						//--	---seggiovia=simbolo:
						dist = _DescrTratteggio.gStrana_dDl / 2;
						// Places the layer's block every gStrana_dDl, starting at half a step, at
						// the point on the line.
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								// The side angle is turned from radians to degrees (×180/π) for
								// the block rotation.
								_ParentGeom._DXF_writer.dxf_simbolo(layStr, p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang), p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang), trt_zeta(len2, contatoreDiPassoTrattopasso, p), ang * 57.29577951308238, _layerLayers.nomeBlocco, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_simbolo(layStr, p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang), p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang), FlagsConversione.gQmax, ang * 57.29577951308238, _layerLayers.nomeBlocco, lsbr);
							}
							dist = dist + _DescrTratteggio.gStrana_dDl;
						}
						break;
					case eStranaTipo.eStranaRotabileMuro:
						//--	---rotabile-su-muro:
						double dDmuro = (_DescrTratteggio.gStrana_dDl - _DescrTratteggio.gStrana_dDd) / 2;
						double dTacco, dTaccoS2;
						dist = _DescrTratteggio.gStrana_dDl / 2;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							cosAng = System.Math.Cos(ang);
							sinAng = System.Math.Sin(ang);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
							xTip = xBase - _DescrTratteggio.gStrana_dDd1 * sinAng;
							yTip = yBase + _DescrTratteggio.gStrana_dDd1 * cosAng;
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								ofzPortante = trt_zeta(len2 + _DescrTratteggio.gStrana_dDd1, contatoreDiPassoTrattopasso, p);
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzPortante, xTip, yTip, ofzPortante, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, FlagsConversione.gQmax, xTip, yTip, FlagsConversione.gQmax, lsbr);
							}
							// The base-line piece is laid along the side direction, centred on the
							// tick's base point, with ends at its own elevations when quotes are
							// on.
							dTacco = dDmuro * cosAng;
							dTaccoS2 = dDmuro * sinAng;
							if (!FlagsConversione.gOpt_quote)
							{
								_ParentGeom._DXF_writer.dxf_linea(lay, xBase - dTacco, yBase - dTaccoS2, FlagsConversione.gQmax, xBase + dTacco, yBase + dTaccoS2, FlagsConversione.gQmax, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_linea(lay, xBase - dTacco, yBase - dTaccoS2, trt_zeta(len2 - dDmuro, contatoreDiPassoTrattopasso, p), xBase + dTacco, yBase + dTaccoS2, trt_zeta(len2 + dDmuro, contatoreDiPassoTrattopasso, p), lsbr);
							}
							dist +=  _DescrTratteggio.gStrana_dDl;
						}
						break;
					case eStranaTipo.eStranaCross:
						//--	---cross:
						dist = 0;
						// Crosses every gStrana_dDl starting one step in, none at distance 0;
						// strane returns once the next position reaches the end.
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							dist = dist + _DescrTratteggio.gStrana_dDl;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							_ParentGeom._DXF_writer.croce(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, p[contatoreDiPassoTrattopasso].z, trt_zeta(len2, contatoreDiPassoTrattopasso, p), len2, ang, _DescrTratteggio.gStrana_dDd, layStr, true, 0, lsbr);
						}
						break;
					case eStranaTipo.eStranaSiepe:
						//--	---siepe:
						double delta, deltaMuro ;
						// Repeating hedge pattern: a circle of size dDd, then after dDd a
						// base-line point. Next come two fixed steps of 12.5, each ending in a
						// base-line segment and a 5-long tick at +3π/4 and -3π/4 to the side, then
						// a step of 10.625 and a final segment, then dDd before the next circle.
						dist = 0;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang);
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang);
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								_ParentGeom._DXF_writer.dxf_cerchio(layStr, xBase, yBase, trt_zeta(len2, contatoreDiPassoTrattopasso, p), _DescrTratteggio.gStrana_dDd, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_cerchio(layStr, xBase, yBase, FlagsConversione.gQmax, _DescrTratteggio.gStrana_dDd, lsbr);
							}
							
							dist += _DescrTratteggio.gStrana_dDd;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							xPrec = p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang);
							yPrec = p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang);
							// The fixed step lengths are used as they stand and do not depend on
							// the descriptor.
							delta = 12.5;
							if (FlagsConversione.gOpt_quote)
							{
								ofzStrane = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
							}
							
							dist += delta;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang);
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang);
							if (FlagsConversione.gOpt_quote)
							{
								ofzPortante = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
							}
							
							// Tick direction for this point; the next point uses ang -
							// piTreQuarti, so the two ticks lean to opposite sides.
							deltaMuro =  ang + piTreQuarti;
							xTip = xBase + 5 * System.Math.Cos(deltaMuro);
							yTip = yBase + 5 * System.Math.Sin(deltaMuro);
							_ParentGeom._DXF_writer.dxf_linea(lay, xBase, yBase, ofzPortante, xPrec, yPrec, ofzStrane, lsbr);
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzPortante, xTip, yTip, ofzPortante, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, FlagsConversione.gQmax, xTip, yTip, FlagsConversione.gQmax, lsbr);
							}
							xPrec = xBase;
							yPrec = yBase;
							ofzStrane = ofzPortante;
							
							dist += delta;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang);
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang);
							if (FlagsConversione.gOpt_quote)
							{
								ofzPortante = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
							}
							
							deltaMuro =  ang - piTreQuarti;
							xTip = xBase + 5 * System.Math.Cos(deltaMuro);
							yTip = yBase + 5 * System.Math.Sin(deltaMuro);
							_ParentGeom._DXF_writer.dxf_linea(lay, xBase, yBase, ofzPortante, xPrec, yPrec, ofzStrane, lsbr);
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzPortante, xTip, yTip, ofzPortante, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, FlagsConversione.gQmax, xTip, yTip, FlagsConversione.gQmax, lsbr);
							}

							delta = (10.625);
							dist += delta;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							xPrec = p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang);
							yPrec = p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang);
							if (FlagsConversione.gOpt_quote)
							{
								ofzStrane = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
							}
							_ParentGeom._DXF_writer.dxf_linea(lay, xBase, yBase, ofzPortante, xPrec, yPrec, ofzStrane, lsbr);
							dist += _DescrTratteggio.gStrana_dDd;
						}
						break;
					case eStranaTipo.eStranaCrossLine:
						//--	---cross-line:
						var trueFalse = false;
						// Positions every gStrana_dDl starting one step in. They alternate a cross
						// of half size dDd/2, beginning with a cross, and a base-line piece of
						// length dDd centred on the position.
						double delta2 = _DescrTratteggio.gStrana_dDd / 2;
						dist = 0;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							trueFalse = !trueFalse;
							dist += _DescrTratteggio.gStrana_dDl;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							if (trueFalse)
							{
								//--	True: linea-croce
								_ParentGeom._DXF_writer.croce(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, p[contatoreDiPassoTrattopasso].z, trt_zeta(len2, contatoreDiPassoTrattopasso, p), len2, ang, delta2, layStr, true, 0, lsbr);
							}
							else
							{
								//--	False: linea
								cosAng = System.Math.Cos(ang);
								sinAng = System.Math.Sin(ang);
								// Starts half a piece before the position so the piece is centred
								// on it.
								xBase = p[contatoreDiPassoTrattopasso].X + (len2 - delta2) * cosAng;
								yBase = p[contatoreDiPassoTrattopasso].Y + (len2 - delta2) * sinAng;
								xTip = xBase + _DescrTratteggio.gStrana_dDd * cosAng;
								yTip = yBase + _DescrTratteggio.gStrana_dDd * sinAng;
								_ParentGeom._DXF_writer.dxf_linea(lay, xBase, yBase, trt_zeta(len2, contatoreDiPassoTrattopasso, p), xTip, yTip, trt_zeta(len2 + _DescrTratteggio.gStrana_dDl, contatoreDiPassoTrattopasso, p), lsbr);
							}
						}
						break;
					case eStranaTipo.eStranaCircles:
						//--	---5 circles:
						ofzClass = FlagsConversione.gQmax;
						dist = 0;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							dist += _DescrTratteggio.gStrana_dDl;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang);
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang);
							if (flForceOfz)
							{
								_ParentGeom._DXF_writer.dxf_cerchio(layStr, xBase, yBase, ofzClass, _DescrTratteggio.gStrana_dDd, lsbr);
							}
							else
							{
								ofzClass = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
								_ParentGeom._DXF_writer.dxf_cerchio(layStr, xBase, yBase, ofzClass, _DescrTratteggio.gStrana_dDd, lsbr);
							}
						}
						break;
					case eStranaTipo.eStranaCrossDotDot:
						//--	5 cross-dot-dot:
						double delta3 = _DescrTratteggio.gStrana_dDd1 + _DescrTratteggio.gStrana_dDd;
						// Each cycle draws two short pieces of length dDd1 along the line, delta3
						// apart, then a cross deltaB later, then advances dDl/2 + dDd. Example:
						// dDd1 1, dDd 2, dDl 6 give pieces at 0 and 3 and a cross at 9, then
						// pieces at 14 and 17 and a cross at 23.
						var deltaB = delta3 + _DescrTratteggio.gStrana_dDl / 2;
						dist = 0;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							// The first cycle starts at distance 0 without advancing.
							if (dist > 0)
							{
								dist += _DescrTratteggio.gStrana_dDl / 2 + _DescrTratteggio.gStrana_dDd;
							}
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							cosAng = System.Math.Cos(ang);
							sinAng = System.Math.Sin(ang);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
							xTip = xBase + _DescrTratteggio.gStrana_dDd1 * cosAng;
							yTip = yBase + _DescrTratteggio.gStrana_dDd1 * sinAng;
							if (FlagsConversione.gOpt_quote)
							{
								ofzPortante = trt_zeta(len2 + _DescrTratteggio.gStrana_dDd1, contatoreDiPassoTrattopasso, p);
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzPortante, xTip, yTip, ofzPortante, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, FlagsConversione.gQmax, xTip, yTip, FlagsConversione.gQmax, lsbr);
							}
							dist = dist + delta3;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							cosAng = System.Math.Cos(ang);
							sinAng = System.Math.Sin(ang);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
							xTip = xBase + _DescrTratteggio.gStrana_dDd1 * cosAng;
							yTip = yBase + _DescrTratteggio.gStrana_dDd1 * sinAng;
							if (FlagsConversione.gOpt_quote)
							{
								ofzPortante = trt_zeta(len2 + _DescrTratteggio.gStrana_dDd1, contatoreDiPassoTrattopasso, p);
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, ofzPortante, xTip, yTip, ofzPortante, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_linea(layStr, xBase, yBase, FlagsConversione.gQmax, xTip, yTip, FlagsConversione.gQmax, lsbr);
							}
							dist = dist + deltaB;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							_ParentGeom._DXF_writer.croce(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, p[contatoreDiPassoTrattopasso].z, trt_zeta(len2, contatoreDiPassoTrattopasso, p), len2, ang, _DescrTratteggio.gStrana_dDl, layStr, true, 0, lsbr);
						}
						break;
					case eStranaTipo.eStranaCrossRgione:
						//--	 cross-lineadis:
						break;
					case eStranaTipo.eStranaCircleDot:
						//--	---circle-dot:
						double ggiStrana_dDd2 = _DescrTratteggio.gStrana_dDd / 2;
						ofzClass = FlagsConversione.gQmax;
						ofzStrane = FlagsConversione.gQmax;
						dist = 0;
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							dist += _DescrTratteggio.gStrana_dDl;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							if (FlagsConversione.gOpt_quote || FlagsConversione.gbOpt_VestizioniInQuota)
							{
								ofzClass = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
							}
							// The piece is drawn from the position forward along the side, between
							// the elevations at its two ends.
							if (!_DescrTratteggio.gcOleodotto)
							{
								cosAng = System.Math.Cos(ang);
								sinAng = System.Math.Sin(ang);
								xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
								yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
								xTip = xBase + ggiStrana_dDd2 * cosAng;
								yTip = yBase + ggiStrana_dDd2 * sinAng;
								if (FlagsConversione.gOpt_quote || FlagsConversione.gbOpt_VestizioniInQuota)
								{
									ofzStrane = trt_zeta(len2 + ggiStrana_dDd2, contatoreDiPassoTrattopasso, p);
								}
								_ParentGeom._DXF_writer.dxf_linea(lay, xBase, yBase, ofzClass, xTip, yTip, ofzStrane, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.croce(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, p[contatoreDiPassoTrattopasso].z, ofzClass, len2, ang, ggiStrana_dDd2, layStr, true, 0, lsbr);
							}
							dist = dist + _DescrTratteggio.gStrana_dDl;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * System.Math.Cos(ang);
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * System.Math.Sin(ang);
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								ofzClass = trt_zeta(len2, contatoreDiPassoTrattopasso, p);
								_ParentGeom._DXF_writer.dxf_cerchio(layStr, xBase, yBase, ofzClass, _DescrTratteggio.gStrana_dDd1, lsbr);
								_ParentGeom._DXF_writer.lineetta(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, ofzClass, len2 - _DescrTratteggio.gStrana_dDd1 * 1.5, ang, _DescrTratteggio.gStrana_dDd1, layStr, lsbr);
								_ParentGeom._DXF_writer.lineetta(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, ofzClass, len2 + _DescrTratteggio.gStrana_dDd1 * 1.5, ang, _DescrTratteggio.gStrana_dDd1, layStr, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_cerchio(layStr, xBase, yBase, FlagsConversione.gQmax, _DescrTratteggio.gStrana_dDd1, lsbr);
								_ParentGeom._DXF_writer.lineetta(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, FlagsConversione.gQmax, len2 - _DescrTratteggio.gStrana_dDd1 * 1.5, ang, _DescrTratteggio.gStrana_dDd1, layStr, lsbr);
								_ParentGeom._DXF_writer.lineetta(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, FlagsConversione.gQmax, len2 + _DescrTratteggio.gStrana_dDd1 * 1.5, ang, _DescrTratteggio.gStrana_dDd1, layStr, lsbr);
							}
						}
						break;
					case eStranaTipo.eStranaCirclesOff:
						//--	---Circles-off:
						dist = _DescrTratteggio.gStrana_dDl / 2;
						// Circles every gStrana_dDl starting at half a step, moved gStrana_dDd to
						// the left of the line.
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							cosAng = System.Math.Cos(ang);
							sinAng = System.Math.Sin(ang);
							xBase = p[contatoreDiPassoTrattopasso].X + len2 * cosAng;
							yBase = p[contatoreDiPassoTrattopasso].Y + len2 * sinAng;
							xBase -= sinAng * _DescrTratteggio.gStrana_dDd;
							yBase += cosAng * _DescrTratteggio.gStrana_dDd;
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								_ParentGeom._DXF_writer.dxf_cerchio(layStr, xBase, yBase, trt_zeta(len2, contatoreDiPassoTrattopasso, p), _DescrTratteggio.gStrana_dDd, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.dxf_cerchio(layStr, xBase, yBase, FlagsConversione.gQmax, _DescrTratteggio.gStrana_dDd, lsbr);
							}
							dist = dist + _DescrTratteggio.gStrana_dDl;
						}
						break;
					case eStranaTipo.eStranaSquares:
						//--	---squares:
						dist = 0;
						// Squares of half size dDd/2 every gStrana_dDl, starting one step in.
						contatoreDiPassoTrattopasso = 2;
						while (dist < prg)
						{
							dist = dist + _DescrTratteggio.gStrana_dDl;
							if (!(dist < prg))
							{
								return;
							}
							str_trova(dist, n, p, ref contatoreDiPassoTrattopasso, out ang, out len1, out len2);
							if (FlagsConversione.gbOpt_VestizioniInQuota)
							{
								_ParentGeom._DXF_writer.quadrato(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, trt_zeta(len2, contatoreDiPassoTrattopasso, p), len2, ang, _DescrTratteggio.gStrana_dDd / 2, layStr, lsbr);
							}
							else
							{
								_ParentGeom._DXF_writer.quadrato(p[contatoreDiPassoTrattopasso].X, p[contatoreDiPassoTrattopasso].Y, FlagsConversione.gQmax, len2, ang, _DescrTratteggio.gStrana_dDd / 2, layStr, lsbr);
							}
						}
						break;
					default:
						break;
				}
			}

			/// <summary>
			/// Line hatching of the area. The polygon is rotated about the origin so that the hatch
			/// direction becomes vertical. Vertical lines are swept across it gArea_dDistLinee
			/// apart, the edge crossings of each line are paired inside/outside, and each pair is
			/// rotated back and written. The orthogonal option runs a second sweep turned 90°
			/// further.
			/// </summary>
			private void tratteggio(long n, ref poligonale[] p, double adQuota)
			{
				double x;
				double xMin;
				double xMax;
				double yMin;
				double yMax;
				double ang;
				int i;
				int ii;
				tPoint2d f;
				tPoint2d lineStart = new tPoint2d(), lineEnd = new tPoint2d();
				ang = _DescrAreaFill.gArea_angolo;
				// gArea_angolo is in degrees (×π/180 gives radians). It is used alone, or added to
				// the direction of the longest or of the first side.
				switch (_DescrAreaFill.gArea_flagAngolo)
				{
					case gc_tratt_ang_flag.gc_tratt_ang_l_massimo:
						ang = ang_l_massimo(n, ref p, ang * 0.017453292519943278);
						break;
					case gc_tratt_ang_flag.gc_tratt_ang_primo:
						ang = ang_primo(n, ref p, ang * 0.017453292519943278);
						break;
					case gc_tratt_ang_flag.gc_tratt_ang_none:
						ang = ang * 0.017453292519943278;
						break;
				}

				gbAbortTratt = false;
				// Rotating by π/2 - ang turns a line of direction ang into a vertical one.
				double angOrig = piMezzi - ang;
				var flagLinOrto = 1;
				
				if (_DescrAreaFill.gArea_flagLinOrto == gc_tratt_flag.gc_tratt_ortop)
				{
					flagLinOrto += 1;
				}
				
				for (int flagru = 1; flagru <= flagLinOrto; flagru++)
				{
					// A fresh rotated copy per pass. Slot 0 is later set to the last vertex so the
					// closing edge n→1 is tested as edge 0→1.
					tPoint2d[] pruot = new tPoint2d[n + 1];

					for (ii = 1; ii <= n; ii++)
					{
						pruot[ii] = ruota(p[ii], angOrig);
					}

					MiniMax(out xMin, out xMax, out yMin, out yMax, n, pruot);
					
					var MaxY = 300;
					//--	(max y usate..)
					var QQAscissa = new double[MaxY];
					// Starts one step before the left edge, so the first line falls at xMin +
					// 0.000001 and does not sit exactly on the leftmost vertex.
					x = xMin + 0.000001 - _DescrAreaFill.gArea_dDistLinee;
					while (x < xMax)
					{
						x = x + _DescrAreaFill.gArea_dDistLinee;
						i = 0;
						pruot[0] = pruot[n];
						for (ii = 1; ii <= n; ii++)
						{
							if (pruot[ii - 1].X != pruot[ii].X)
							{
								// Counts only edges that x crosses strictly between their ends.
								// Edges that x touches only at a vertex are not counted, and
								// vertical edges are skipped.
								if ((pruot[ii - 1].X - x) * (x - pruot[ii].X) > 0)
								{
									i++;
									// The crossing list grows in blocks of 300 when a line meets
									// many edges.
									if (i >= MaxY)
									{
										//--	aumentiamo y max usate
										MaxY += 300;
										var tmp = new double[MaxY];
										QQAscissa.CopyTo(tmp, 0);
										QQAscissa = tmp;
									}
									QQAscissa[i] = pruot[ii].Y + (x - pruot[ii].X) * ((pruot[ii - 1].Y - pruot[ii].Y) / (pruot[ii - 1].X - pruot[ii].X));
								}
							}
						}
						
						// Simple exchange sort of the crossings from low to high Y, so consecutive
						// pairs bound the inside stretches.
						for (ii = 1; ii <= i - 1; ii++)
						{
							for (int j = ii + 1; j <= i; j++)
							{
								if (QQAscissa[ii] > QQAscissa[j])
								{
									var temp = QQAscissa[ii];
									QQAscissa[ii] = QQAscissa[j];
									QQAscissa[j] = temp;
								}
							}
						}

						var flagRoccia = false;
						// Pairs 1–2, 3–4 and so on. Each pair is one hatch segment rotated back by
						// -angOrig.
						for (ii = 1; ii <= i; ii+=2)
						{
							lineStart.X = x;
							lineStart.Y = QQAscissa[ii];
							lineEnd.X = x;
							lineEnd.Y = QQAscissa[ii + 1];
							tPoint2d u = ruota(lineStart, -angOrig);
							f = ruota(lineEnd, -angOrig);
							if (_DescrAreaFill.gArea_roccia == 0)
							{
								//--non roccia
								_ParentGeom._DXF_writer.dxf_linea(layerLayers.layerX, u.X, u.Y, adQuota, f.X, f.Y, adQuota, 'A');
							}
							else
							{
								// Each rock segment restarts its step count at 2, and the rock
								// flag restarts for each sweep line.
								var temp = 2;
								_ParentGeom._DXF_writer.dxf_linea_roccia(layerLayers.layerX, u.X, u.Y, adQuota, f.X, f.Y, adQuota, ref temp, ref flagRoccia, 'A');
							}
						}
						
						if (gbAbortTratt)
						{
							//--	stops cycle and subr
							break;
						}
					}
					if (gbAbortTratt)
					{
						return;
					}
					// The second pass, done only for the orthogonal option, rotates a further 90°
					// to draw the cross lines.
					angOrig = piMezzi + angOrig;
				}
			}

			/// <summary>
			/// Rotates a point about the origin by ang, going through polar form with angolo.
			/// </summary>
			private tPoint2d ruota(tPoint2d p, double ang)
			{
				double rho;
				double teta;
				_ParentGeom.angolo(0, 0, p.X, p.Y, out rho, out teta);
				tPoint2d p2 = new tPoint2d();
				p2.X = rho * System.Math.Cos(teta + ang);
				p2.Y = rho * System.Math.Sin(teta + ang);
				return p2;
			}

			/// <summary>
			/// Area-fill dispatcher. The skip flag draws nothing, full fill goes to campituraPiena,
			/// and normal or orthogonal goes to tratteggio. The none flag, and after logging an
			/// error any unknown flag, go to the symbol grid below. Only campituraPiena can set the
			/// two handles; otherwise they stay -1.
			/// </summary>
			private void cippi(int n, ref poligonale[] p, double adQuota, string lay, out long outACADHandlePline, out long outACADHAndleHatch, tRepertorioLayerEntry aDescrAreaFill)
			{

				outACADHandlePline = -1;
				outACADHAndleHatch = -1;
				if (_DescrAreaFill.gArea_flagLinOrto == gc_tratt_flag.gc_tratt_skip)
				{
					return;
				}
				double minx, maxx, miny, maxy, rx;
				double x, y;
				switch (_DescrAreaFill.gArea_flagLinOrto)
				{
					case gc_tratt_flag.gc_tratt_none:
						break;
					case gc_tratt_flag.gc_tratt_camp_piena:
						campituraPiena(n, ref p, adQuota, lay, out outACADHandlePline, out outACADHAndleHatch);
						return;
					case gc_tratt_flag.gc_tratt_norm:
					case gc_tratt_flag.gc_tratt_ortop:
						tratteggio(n, ref p, adQuota);
						return;
					default:
						_ParentGeom._parentParser._iNumFCNErrors ++;
						Global.strErrLogFileSingolo += $"\r\nerrore programma: gArea_flagLinOrto={_DescrAreaFill.gArea_flagLinOrto.ToString()} (layer={lay}; riga FCN = {_ParentGeom._parentParser._gFCNRigheLette})";
						break;
				}
				
				rx = _DescrAreaFill.gArea_dBoxWid / 2d;
				if (_DescrAreaFill.gArea_dDistLinee == 0.0 || _DescrAreaFill.gArea_dBoxPasso == 0.0)
				{
					//--	evita divisione per 0
					return;
				}

				MiniMax(out minx, out maxx, out miny, out maxy, n, p);

				// Row counter used for the even-row shift and the abort check.
				var j = 0;
				if (_DescrAreaFill.gArea_iBoxTipo <= 0)
				{
					return;
				}

				// Box type 1 gives circles of size dBoxWid/2, 2 squares, 3 the layer block and 5
				// points. Any other positive type falls back to a full fill.
				switch (_DescrAreaFill.gArea_iBoxTipo)
				{
					case 1:
					case 2:
						rx = _DescrAreaFill.gArea_dBoxWid / 2;
						break;
					case 3:
					case 5:
						break;
					default:
						campituraPiena(n, ref p, adQuota, lay, out outACADHandlePline, out outACADHAndleHatch);
						return;
				}
				
				gbAbortTratt = false;
				y = miny;
				
				// Rows from miny up to maxy every gArea_dDistLinee, columns every gArea_dBoxPasso.
				// Even rows start gArea_ofsPari further left. Example: miny 0 and step 5 put rows
				// at y 0, 5, 10, with y 5 shifted.
				while (y <= maxy)
				{
					j+=1;
					if (j % 10 == 0 && gbAbortTratt)
					{
						return;
					}
					x = minx;
					if (j % 2 == 0)
					{
						x -= _DescrAreaFill.gArea_ofsPari;
					}
					while (x <= maxx)
					{
						// A symbol is placed only when its box passes the containment test for its
						// anchor.
						if (Cippi_pt4Dentro(x, y, aDescrAreaFill, n, ref  p))
						{
							switch (_DescrAreaFill.gArea_iBoxTipo)
							{
								case 1:
									_ParentGeom._DXF_writer.dxf_cerchio(lay, x, y, adQuota, rx, 'A');
									break;
								case 2:
									_ParentGeom._DXF_writer.quadrato(x, y, adQuota, 0, 0, rx, lay, 'A');
									break;
								case 3:
									_ParentGeom._DXF_writer.dxf_simbolo(lay, x, y, adQuota, _DescrAreaFill.gArea_angolo, _layerLayers.nomeBlocco, 'A');
									break;
								case 5:
									_ParentGeom._DXF_writer.dxf_punto(lay, x, y, adQuota, _DescrAreaFill.gAreaPointThickness, 'A');
									break;
							}
						}
						x += _DescrAreaFill.gArea_dBoxPasso;
					}
					y += _DescrAreaFill.gArea_dDistLinee;
				}
			}

			//--	campitura piena dell'area: hatch se R14, altrimenti triangolazione
			private void campituraPiena(int n, ref poligonale[] p, double adQuota, string lay, out long outACADHandlePline, out long outACADHAndleHatch)
			{
				outACADHandlePline = -1;
				outACADHAndleHatch = -1;
				var lsz = "";
				// A positive gbR14 uses a pattern hatch anchored at the first vertex. The pattern
				// angle is written to the shared layer entry: 0 for no angle flag, otherwise the
				// radian direction of the longest or first side. Any other gbR14 value uses
				// triangulation.
				if (FlagsConversione.gbR14 > 0)
				{
					switch (_DescrAreaFill.gArea_flagAngolo)
					{
						case gc_tratt_ang_flag.gc_tratt_ang_none:
							_DescrAreaFill.gArea_PatAngolo = 0;
							break;
						case gc_tratt_ang_flag.gc_tratt_ang_l_massimo:
							_DescrAreaFill.gArea_PatAngolo = ang_l_massimo(n, ref p, 0);
							break;
						case gc_tratt_ang_flag.gc_tratt_ang_primo:
							_DescrAreaFill.gArea_PatAngolo = ang_primo(n, ref p, 0);
							break;
					}
					_ParentGeom.Pat.dxf_hatch(n, ref p, lay, out outACADHandlePline, out outACADHAndleHatch, _ParentGeom.Pat.gNORLEBEXPatInd[_DescrAreaFill.gArea_PatIndInd], p[1].X, p[1].Y, _DescrAreaFill.gArea_PatScala, _DescrAreaFill.gArea_PatAngolo, p[1].X, p[1].Y);
				}
				else
				{
					// Triangulation reports problems as a returned string; a non-empty result is
					// counted and logged with the layer and parser line.
					lsz = _ParentGeom.Triang.dxf_campituraPiena(n, ref p, lay, adQuota, 0);
				}
				if (lsz != "")
				{
					_ParentGeom._parentParser._iNumFCNErrors++;
					Global.strErrLogFileSingolo += $"\r\nerrore programma in campitura piena : {lsz} (layer={lay}; riga FCN = {_ParentGeom._parentParser._gFCNRigheLette})";
				}
			}

			/// <summary>
			/// Midpoint of a and b that takes half of b's side and continues a's progressive.
			/// Example: a at progressive 10 and b's side 8 give a point at 14 with side 4. Callers
			/// then halve b's own side so the two halves add up.
			/// </summary>
			private poligonale ptMedio(poligonale a, poligonale b, bool abFlagIterpolatoPerInterpolato)
			{
				var newLen = b.len_lato_precedente / 2;
				return new poligonale
				{
					X = (a.X + b.X) / 2,
					Y = (a.Y + b.Y) / 2,
					z = (a.z + b.z) / 2,
					interpolato = abFlagIterpolatoPerInterpolato,
					ang_lato_precedente = b.ang_lato_precedente,
					len_lato_precedente = newLen,
					progressiva_piana = a.progressiva_piana + newLen,
					v=b.v,
					iniIsola=b.iniIsola,
				};
			}

			/// <summary>
			/// Densifies the polyline by inserting one point on every side: midpoints on the first
			/// and last sides, smoothed points from pInterpolato elsewhere. N vertices become 2N-1
			/// in a new array of length 2N. Polylines under 4 vertices are left as they are.
			/// </summary>
			private void tau(bool abFlagIterpolatoPerInterpolato)
			{
				if (_iPoligonaleVNum < 4)
				{
					//--	servono almeno 4 vertici
					return;
				}
                
				var pgTmp = new poligonale[_iPoligonaleVNum * 2];
				pgTmp[0] = gPoligonale[0];
				var a = gPoligonale[1];
				pgTmp[1] = a;
				var b = gPoligonale[2].Clone();
				pgTmp[2] = ptMedio(a, b, abFlagIterpolatoPerInterpolato);
				b.len_lato_precedente /= 2;
				pgTmp[3] = b;
				var c = gPoligonale[3];
				var d = gPoligonale[4];
				var pIndice = pgTmp[3];
				// Vertex i+1 goes to slot 2i+1 and the point before it to slot 2i, so originals
				// take odd slots. pIndice carries the adjusted copy of the previous original,
				// whose progressive anchors the next point.
				for (var i = 2; i <= _iPoligonaleVNum - 2; i++)
				{
					d = gPoligonale[i + 2];
					int ii = i * 2;
					pgTmp[ii] = pInterpolato(a, b, c, d, pIndice, out pIndice, abFlagIterpolatoPerInterpolato);
					pgTmp[ii + 1] = pIndice;
					a = b;
					b = c;
					c = d;
				}
				// Slot 2N-2 gets the midpoint of the last side and slot 2N-1 the last vertex, with
				// its progressive rebuilt from the point before it.
				var pEnd = (_iPoligonaleVNum - 1) * 2;
				a = pIndice;
				b = d.Clone();
				b.progressiva_piana = a.progressiva_piana + b.len_lato_precedente;
				pgTmp[pEnd] = a;
				pgTmp[pEnd] = ptMedio(a, b, abFlagIterpolatoPerInterpolato);
				b.len_lato_precedente /= 2;
				_iPoligonaleVNum=pEnd + 1;
				pgTmp[_iPoligonaleVNum] = b;
				// The limit is set equal to the count, so any later AddPoligonaleVertice
				// reallocates before writing.
				giPolyMaxNumVertici = _iPoligonaleVNum;
				gPoligonale = pgTmp;
				
			}

			//--	comodo supporto per debug e per raffittimenti lineari
			private void RAFFITTIMENTO_LINEARE(bool abFlagIterpolatoPerInterpolato)
			{
				var pgTmp = new poligonale[_iPoligonaleVNum * 2];
				pgTmp[0] = gPoligonale[0];
				var a = gPoligonale[1];
				pgTmp[1] = a;
				var b = gPoligonale[2].Clone();
				pgTmp[2] = ptMedio(a, b, abFlagIterpolatoPerInterpolato);
				b.len_lato_precedente = b.len_lato_precedente / 2;
				int ii;
				for (var i = 2; i < _iPoligonaleVNum - 1; i++)
				{
					ii = i * 2;
					a = b;
					b = gPoligonale[i + 1].Clone();
					pgTmp[ii - 1] = a;
					pgTmp[ii] = ptMedio(a, b, abFlagIterpolatoPerInterpolato);
					b.len_lato_precedente /= 2;
				}
				ii = (_iPoligonaleVNum - 1) * 2;
				a = b;
				b = gPoligonale[_iPoligonaleVNum].Clone();
				pgTmp[ii - 1] = a;
				pgTmp[ii] = ptMedio(a, b, abFlagIterpolatoPerInterpolato);
				b.len_lato_precedente /= 2;
				_iPoligonaleVNum=ii + 1;
				pgTmp[_iPoligonaleVNum] = b;
				giPolyMaxNumVertici = _iPoligonaleVNum;
				gPoligonale = pgTmp;
			}


			/// <summary>
			/// Builds the point inserted between pt2 and pt3 from the four neighbours with a
			/// length-weighted scheme. It also returns pt3New, a copy of pt3 whose side and
			/// progressive now start from the new point. z is smoothed only with VestizioniInQuota;
			/// otherwise the new point keeps pt3's z.
			/// </summary>
			private poligonale pInterpolato(poligonale pt1, poligonale pt2, poligonale pt3, poligonale pt4, poligonale pt2new, out poligonale pt3New, bool abFlagIterpolatoPerInterpolato)
			{
				var lx1x2 = pt2.X - pt1.X;
				var ly1y2 = pt2.Y - pt1.Y;
				var lx3x4 = pt4.X - pt3.X;
				var ly3y4 = pt4.Y - pt3.Y;
				var lbasei = pt2.len_lato_precedente;
				var lbasef = pt3.len_lato_precedente;
				var l3basef = lbasef;
				var lbaseS = pt4.len_lato_precedente;
				poligonale pRet;
				// When the side before pt2 or after pt3 is almost zero, weighting would divide by
				// it, so the new point is taken from an endpoint instead.
				if (lbasei < 0.00000001 || lbaseS < 0.00000001)
				{
					//--	vertici coincidenti: evita errori NaN (div/0)
					if (lbasei < lbaseS)
					{
						pRet = pt3.Clone();
						pRet.X = pt2.X;
						pRet.Y = pt2.Y;
						pRet.z = pt2.z;
						pRet.len_lato_precedente = 0;
						pRet.progressiva_piana = pt2new.progressiva_piana;
						pRet.ang_lato_precedente = pt2new.ang_lato_precedente;
						pt3New = pt3.Clone();
						return pRet;
					}
					var pRetLoc1 = pt3.Clone();
					pt3New = pt3.Clone();
					pt3New.len_lato_precedente = 0;
					pt3New.progressiva_piana = pt2new.progressiva_piana + pt3.len_lato_precedente;
					return pRetLoc1;
				}
				
				//--	pesa un pò
				var pesoBasef = lbasei / (lbasei + lbaseS);
				// Both weights simplify to l23 / (l12 + l34), where l12, l23 and l34 are the
				// lengths of the three sides.
				var peso3Basef = 1 - pesoBasef;
				var ptesov = l3basef / lbasei;
				var ptesov3 = l3basef / lbaseS;
				//--	pondera
				var pondV = ptesov * pesoBasef;
				var pondV3 = ptesov3 * peso3Basef;
				//--	pesa un pò
				var plocx23 = pt2.X + pt3.X;
				//--	pesato uno
				var plocx21pou = pt2.X + lx1x2 * pondV;
				//--	pesato 3
				var plocx43pou3 = pt3.X - lx3x4 * pondV3;
				//--	pesa un pò
				var plocy23 = pt2.Y + pt3.Y;
				//--	pesato uno
				var plocy21pou = pt2.Y + ly1y2 * pondV;
				//--	pesato 3
				var plocy43pou3 = pt3.Y - ly3y4 * pondV3;
				// Example on a straight line x = 0, 10, 20, 30 with sides of 10: the weight is
				// 0.5, both tangent terms give 15, and (2·30 + 15 + 15) / 6 = 15, the midpoint.
				var xNew = (2 * plocx23 + plocx21pou + plocx43pou3) / 6;
				var yNew = (2 * plocy23 + plocy21pou + plocy43pou3) / 6;
				double lenNew, angNew, lenSucc, angSucc;
				_ParentGeom.angolo(pt2.X, pt2.Y, xNew, yNew, out lenNew, out angNew);
				_ParentGeom.angolo(xNew, yNew, pt3.X, pt3.Y, out lenSucc, out angSucc);
				poligonale pRetLoc = pt3.Clone();
				pRetLoc.interpolato = abFlagIterpolatoPerInterpolato;
				pRetLoc.X = xNew;
				pRetLoc.Y = yNew;
				pRetLoc.len_lato_precedente = lenNew;
				pRetLoc.ang_lato_precedente = angNew;
				pRetLoc.progressiva_piana = pt2new.progressiva_piana + lenNew;
				if (FlagsConversione.gbOpt_VestizioniInQuota)
				{
					var z12 = pt2.z - pt1.z;
					var z34 = pt4.z - pt3.z;
					var z23 = pt2.z + pt3.z;
					var z12pou = pt2.z + z12 * pondV;
					var z43pou3 = pt3.z - z34 * pondV3;
					var zNew = (2 * z23 + z12pou + z43pou3) / 6;
					pRetLoc.z = zNew;
				}


                // The copy of pt3 gets the side from the new point and the progressive continued
                // from it.
                pt3New = pt3.Clone();
				pt3New.len_lato_precedente = lenSucc;
				pt3New.ang_lato_precedente = angSucc;
				pt3New.progressiva_piana = pRetLoc.progressiva_piana + lenSucc;
				return pRetLoc;
			}

			//--	verifica che il box del simbolo, nella posizione richiesta, stia dentro l'area
			private bool Cippi_pt4Dentro(double aX, double aY, tRepertorioLayerEntry aDescrAreaFill, int n, ref poligonale[] p)
			{
				double wid = aDescrAreaFill.gArea_dBoxWid;
				double hei = aDescrAreaFill.gArea_dBoxHei;
				double widMezzi = wid / 2;
				double heiMezzi = hei / 2;
				// Checks the four corners of the symbol box with dentro. Anchor 1 puts (x,y) at
				// the lower-left corner, 2 at the bottom centre, 4 at the left middle and 5 at the
				// centre. Anchor 3 skips the test, and any other value rejects every position.
				switch (aDescrAreaFill.gArea_iBoxPos)
				{
					case 1:
						return dentro(aX, aY, n, ref p) && dentro(aX + wid, aY, n, ref p) && dentro(aX + wid, aY + hei, n, ref p) && dentro(aX, aY + hei, n, ref p);
					case 2:
						return dentro(aX - widMezzi, aY, n, ref p) && dentro(aX + widMezzi, aY, n, ref p) && dentro(aX + widMezzi, aY + hei, n, ref p) && dentro(aX - widMezzi, aY + hei, n, ref p);
					case 3:
						return true;
					case 4:
						return dentro(aX, aY - heiMezzi, n, ref p) && dentro(aX + wid, aY - heiMezzi, n, ref p) && dentro(aX + wid, aY + heiMezzi, n, ref p) && dentro(aX, aY + heiMezzi, n, ref p);
					case 5:
						return dentro(aX - widMezzi, aY - heiMezzi, n, ref p) && dentro(aX + widMezzi, aY - heiMezzi, n, ref p) && dentro(aX - widMezzi, aY + heiMezzi, n, ref p) && dentro(aX + widMezzi, aY + heiMezzi, n, ref p);
					default:
						return false;
				}
			}

			/// <summary>
			/// Bounding box of vertices 1..n. With n below 1 the ±3e11 start values remain with min
			/// above max, so the sweep and grid loops that use them do not run.
			/// </summary>
			private void MiniMax(out double minx, out double maxx, out double miny, out double maxy, long n, tPoint2d[] p)
			{
				minx = 3e+11;
				miny = 3e+11;
				maxx = -minx;
				maxy = -miny;
				for (int i = 1; i <= n; i++)
				{
					if (minx > p[i].X)
					{
						minx = p[i].X;
					}
					if (maxx < p[i].X)
					{
						maxx = p[i].X;
					}
					if (miny > p[i].Y)
					{
						miny = p[i].Y;
					}
					if (maxy < p[i].Y)
					{
						maxy = p[i].Y;
					}
				}
			}

			//--	angolo del lato più lungo
			private double ang_l_massimo(long n, ref poligonale[] p, double ang)
			{
				// Adds ang to the direction of the longest side. When no side is longer than 0,
				// the result is 0 and ang is not added.
				double lenMax = 0;
				double angMax = 0;
				for (int i = 2; i <= n; i++)
				{
					var len = p[i].len_lato_precedente;
					if (len > lenMax)
					{
						lenMax = len;
						angMax = p[i].ang_lato_precedente + ang;
					}
				}
				return angMax;
			}

			//--	angolo del primo lato
			private double ang_primo(long n, ref poligonale[] p, double ang)
			{
				// Adds ang to the direction of the first side; with a single vertex only ang is
				// returned.
				if (n > 1)
				{
					return ang + p[2].ang_lato_precedente;
				}
				return ang;
			}

			//--	punto dentro il poligono: conta gli attraversamenti dei lati sopra il punto
			private bool dentro(double X, double Y, long n, ref poligonale[] p)
			{
				// Ray test counting the edges lying above the point; an odd count means inside.
				// The half-open range pSx.X < X <= pDx.X counts a shared vertex once. A point on a
				// vertical edge is reported outside. Slot 0 of the caller's array is overwritten
				// with the last vertex to close the ring.
				p[0] = p[n];
				int attraversamenti = 0;
				for (int i = 1; i <= n; i++)
				{
					poligonale pSx, pDx;
					if (p[i - 1].X < p[i].X)
					{
						pSx = p[i - 1];
						pDx = p[i];
					}
					else
					{
						pSx = p[i];
						pDx = p[i - 1];
					}
					if (pSx.X == pDx.X)
					{
						if (X == pSx.X && Y >= System.Math.Min(pSx.Y, pDx.Y) && Y <= System.Math.Max(pSx.Y, pDx.Y))
						{
							return false;
						}
					}
					else if (pSx.X < X && X <= pDx.X)
					{
						double yLato = pSx.Y + (X - pSx.X) * ((pDx.Y - pSx.Y) / (pDx.X - pSx.X));
						if (Y < yLato)
						{
							attraversamenti++;
						}
					}
				}
				return attraversamenti % 2 != 0;
			}
		}

		
		#region "IDiffApp_Vestizioni"

		/// <summary>
		/// Plain record of index arrays with a fixed 20 slots each, plus cut, closure and parent
		/// data; no behaviour.
		/// </summary>
		internal class tIndiciIsola
		{
			internal int[] iDerivatePrin = new int[20];
			//--	cattura primo indice
			internal int[] iDerivateLast = new int[20];
			//--	cattura dern indice
			internal int[] iDerivateIndiciIsole = new int[20];
			internal int[] xDerivate = new int[20];
			internal int[] yDerivate = new int[20];
			internal int iIniTaglio;
			//--	indice punto inizio spezzatura
			internal int iFinTaglio;
			//--	indice punto fine spezzatura
			internal double xIniTaglio;
			internal double yIniTaglio;
			//--	punto d'incontro spezzatura
			internal int iPrin;
			//--	ind poli prima
			internal int iLast;
			internal double xChiusura;
			internal double yChiusura;
			//--	join a ritroso se non si ritrova da sola
			internal string flagConclusa;
			//--	"C"closed, "A"arbitraria
			internal int iDerivataLast;
			internal int iIndiceIsolaParent;
			internal double versoPercorrenza;
		}

		#endregion
		
		#endregion
		
		
		#region "Constants"

		internal const int ciSplineNone = 2;
		internal const int ciSplineCubic = 3;
		internal const int ciSplineBezier = 4;

		/// <summary>
		/// Tolerance for the closure and horizontality tests in Poligonale and for the non-zero
		/// check on gStrana_dDd.
		/// </summary>
		internal const double tolleranzaCm = 0.010;
		internal const double piGreco = 3.14159265358979;
		internal const double piMezzi = 1.570796326794895;
		internal const double piTerzi = 1.0471975511965967;
		internal const double piQuarti = 0.7853981633974475;
		internal const double piTreQuarti = 2.3561944901923426;
		internal const double piTreMezzi =3* piMezzi;
		internal const double piDoppio = 2 * piGreco;
		internal const double piTriplo = 3 * piGreco;

		#endregion



		/// <summary>
		/// Distance and direction from (x1,y1) to (x2,y2). Equal x gives π/2 when y2 is greater,
		/// otherwise 3π/2, including coincident points with distance 0. Other cases use
		/// atan(dy/dx), plus π when dx is negative, so results lie in (-π/2, 3π/2). Example: (0,0)
		/// to (-1,1) gives 3π/4, and (0,0) to (1,-1) gives -π/4.
		/// </summary>
		private void angolo(double x1, double y1, double x2, double y2, out double aOutdDist, out double aOutdAngolo)
		{
			var a = x2 - x1;
			var b = y2 - y1;
            aOutdDist = System.Math.Sqrt(a * a + b * b);
			if (x2 == x1)
			{
				aOutdAngolo = (y2 > y1) ? piMezzi : piTreMezzi;
				return;
			}
			
			aOutdAngolo = System.Math.Atan(b/a);
			
			if (x2 < x1)
			{
				aOutdAngolo += piGreco;
			}
		}
		
		/// <summary>
		/// Used by the fill routines to count errors and to report the current input line in the
		/// log.
		/// </summary>
		internal FCN_parser _parentParser;
		internal DXF_writer _DXF_writer;
		internal Geom.Poligonale gPoligonale;


		internal Pat Pat;
		
		internal Triang Triang; 
		
		/// <summary>
		/// Passed by reference to each rock-line call, so the rock pattern state continues from one
		/// call to the next.
		/// </summary>
		internal bool lineaRoccia_ff_tipo_linea;

		internal long glNumControlPoints;
		internal long glCurveResolution;
		internal double gfTension;
		internal double gfBias;
		
		
		/// <summary>
		/// Takes the writer from the parser and builds the one shared Poligonale and the Pat and
		/// Triang helpers on that same writer.
		/// </summary>
		internal Geom(FCN_parser aparentParser)
		{
			_parentParser = aparentParser;
			_DXF_writer = aparentParser._DXF_writer;
			gPoligonale = new Poligonale(this);
			Pat = new Pat(_DXF_writer);
			Triang = new Triang(_DXF_writer);
		}


		internal int TauSpline(long lRes, double gfTension, double gfBias, int lNumControl, ref xyzTD cont, ref xyzTD curve)
		{
			System.Diagnostics.Debugger.Break();
			return 0;
		}
	}
}
