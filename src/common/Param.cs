/*
 * Maps feature class and subclass codes to drawing parameters: line-type descriptors for dashed
 * and symbol lines, fill settings for closed areas, block and layer names for points, and text
 * height and style. param_codLin builds one descriptor per line code from a fixed table, scaled by
 * FlagsConversione.gdScala and gdPltScala. It keeps the descriptor in the shared
 * LTyp.gDescrTratteggi cache and reports whether the code belongs to the scale chosen by
 * FlagsConversione.gb5000. param_aree and param_linee fill a layer entry, then pass the entry's
 * own descriptor field by reference to param_codLin for its border or line type; param_punti and
 * param_testi only set names, colors, block flags and text settings. Every method reads the global
 * conversion flags at call time, so they must be set before any layer is configured, and a cached
 * descriptor keeps the scale that was current when it was first built.
 */
namespace VestCtRN
{
	internal static class Param
	{
        /// <summary>
        /// Carica la struttura descrTratteggio in base al codice di linea
        /// </summary>
        /// <param name="cod_lin">numero da 1 a 168 dei tipi di linea</param>
        /// <returns> true --> tipo di linea valido per la scala corrente  false --> cod_lin non trovato o non valido per la scala</returns>
        /// <remarks></remarks>
        internal static bool param_codLin(ref descrTratteggio aDescrTratteggio, int cod_lin)
		{
            // A descriptor already in the caller's field is kept as is and reported valid, without
            // looking at the code or the scale. So param_aree and param_linee never replace a line
            // type a layer entry already holds, and a caller that wants a real lookup must pass a
            // variable set to null, as the rock cases do.
            if (aDescrTratteggio != null) {
              return true;
            }
            // The cache is keyed by line code. Any exception from the lookup, such as one for an
            // absent key, is swallowed by the empty catch, and control falls through to building a
            // new descriptor below.
            try {
                aDescrTratteggio = LTyp.gDescrTratteggi[cod_lin];
                if (aDescrTratteggio != null) {
                  //gia' caricato: la validita' per la scala si ricalcola su una scheda di appoggio, poi la cache torna com'era
                  descrTratteggio lVerifica = null;
                  // The key must be removed before the recursive call; otherwise that call would
                  // find the same cached entry, take this branch again and recurse without end.
                  // With the key gone it runs the full switch on the scratch variable and adds the
                  // scratch descriptor under this key.
                  LTyp.gDescrTratteggi.Remove(cod_lin);
                  bool lValido = param_codLin(ref lVerifica, cod_lin);
                  // Indexer assignment rather than Add, because the recursive call has just added
                  // its scratch descriptor under this key; this puts the original object back in
                  // its place. The caller therefore keeps the shared instance with the geometry
                  // from its first build, and only the validity is recomputed.
                  LTyp.gDescrTratteggi[cod_lin] = aDescrTratteggio;
                  return lValido;
              }
            } catch {
            }
            // Reached on the first request for a code, or when the cached value was null. The
            // entry is added to the cache before the switch runs, so even a code the switch does
            // not list stays cached with the defaults below, and later requests for it go through
            // the revalidation path and return false again.
            aDescrTratteggio = new descrTratteggio();
            LTyp.gDescrTratteggi.Add(cod_lin, aDescrTratteggio);

            // gTrt_n counts the a/b pairs written into gTrt starting at index 1. Zero is left by
            // every case that sets no pattern; only case 168 sets a negative count.
            aDescrTratteggio.gTrt_n = 0;

			aDescrTratteggio.gStrana = false;

			aDescrTratteggio.gTratt_StranaExit = true;
			// gTratt_StranaSempreConPortante starts false only when gbOpt_NoStrane is set and
			// gbR14 is positive; otherwise it starts true. Many symbol cases below clear it
			// themselves, while others, such as 11, 117, 118, 119 and 122, keep this computed
			// default.
			if (FlagsConversione.gbOpt_NoStrane && FlagsConversione.gbR14 > 0) {
				aDescrTratteggio.gTratt_StranaSempreConPortante = false;
			}
			else {
				aDescrTratteggio.gTratt_StranaSempreConPortante = true;
			}

			// Symbol defaults. A case that sets gStrana overwrites only the fields it needs and
			// inherits the rest, so code 9, for example, keeps gStrana_dDd1 at 0 and the default
			// gStrana_PiedeBaffo.
			aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircles0;
			aDescrTratteggio.gStrana_dDl = 0;

			aDescrTratteggio.gStrana_dDd = 0;
			aDescrTratteggio.gStrana_dDd1 = 0;
			aDescrTratteggio.gStrana_BaffiAlternatiAllineaEsterno = false;
			aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
			// Scale-dependent default; with gdScala = 5 it is 0.8. Only codes 15, 117, 118, 119,
			// 125 and 130 set their own value.
			aDescrTratteggio.gStrana_PiedeBaffo = 0.16 * FlagsConversione.gdScala;

			aDescrTratteggio.gStrana_FlagBaffoIniz = 0;

			// Widths scale with gdPltScala, while pattern and symbol lengths below scale with
			// gdScala. Cases that set no width keep 0.13 × gdPltScala; the others use 0.18, 0.25
			// or 0.35, and 0.1 for codes 52 and 116.
			aDescrTratteggio.gLin_dWid = 0.13 * FlagsConversione.gdPltScala;
			// Stored before the switch, so the descriptor records the requested code even when a
			// case jumps elsewhere by goto; code 25 keeps 25 here while running case 61 or case 3.
			aDescrTratteggio.giCodLin = cod_lin;

			// Each case fills the geometry and returns whether the code belongs to the current
			// scale. Codes up to 51 mostly return gb5000, codes from 96 to 131 mostly return
			// !gb5000, and 64 and 165 to 168 return true. Pairs sharing one geometry (3/25, 25/61,
			// 23/126, 47/150, 49/106, 52/116, 31/70, 32/71, 36/78) instead compare cod_lin, so
			// that only one member of each pair is accepted at each scale.
			switch (cod_lin) {
				// Solid line with width 0.18, accepted only at 5000. At the other scale codes 96
				// to 99 give solid lines that are accepted there.
				case 1:
					//continua
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					return FlagsConversione.gb5000;
				case 2:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					// Each gTrt entry holds two lengths, a and b, both multiples of gdScala; with
					// gdScala = 5 this pair is 10 and 5, together 15 drawing units.
					aDescrTratteggio.gTrt[1].a = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 3:
					//tratteggio stretto
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					// Case 3 is reached directly for code 3 and by goto from code 25 when gb5000
					// is false. Code 3 is accepted only at 5000, and code 25 arriving here only at
					// the other scale, so the same 1.5/0.5 geometry serves both and code 3
					// requested outside 5000 returns false.
					if (FlagsConversione.gb5000) {
						return cod_lin == 3;
					}
					else {
						return cod_lin == 25;
					}
				case 4:
					//tratteggiato
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 0.7 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 5:
					//tratteggiato medio
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 6:
					//tratteggio largo
					aDescrTratteggio.gTrt_n = 1;
					// Cases 6, 7 and 8 share a = 5 × gdScala and differ in b and width: b = 1 with
					// the default width for 6, b = 3 and b = 12 with width 0.35 for 7 and 8.
					aDescrTratteggio.gTrt[1].a = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 7:
					//tratteggio largo pesante
					aDescrTratteggio.gLin_dWid = 0.35 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 3 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 8:
					//tratteggio lungo pesante
					aDescrTratteggio.gLin_dWid = 0.35 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 12 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 9:
					// gStrana true marks the descriptor as a symbol line of type
					// eStranaBaffiUguali, with dDl and dDd scaled like pattern lengths. Both
					// gTratt_StranaExit and the carrier flag are cleared here, overriding whatever
					// defaults were chosen above.
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;
					aDescrTratteggio.gStrana_dDl = 0.7 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					return FlagsConversione.gb5000;
				case 10:
					// Sets its own width, then jumps to case 6 for the 5/1 pattern. Case 6 does
					// not touch the width, so 0.25 survives, and the result is case 6's gb5000.
					aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					goto case 6;
				case 11:
					//tratteggio alternato
					aDescrTratteggio.gStrana = true;
					// Alternating symbol type with both offsets negative, -0.8 and -0.5 × gdScala.
					// Case 13 takes this exact geometry by goto, and case 12 repeats it with
					// gStrana_BaffiAlternatiAllineaEsterno set and an initial value added.
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiAlternati;

					aDescrTratteggio.gStrana_dDl = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = -0.8 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = -0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				case 12:
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiAlternati;

					aDescrTratteggio.gStrana_dDl = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = -0.8 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = -0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_BaffiAlternatiAllineaEsterno = true;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;

					// Copies dDd, so it must stay after the dDd assignment above; with gdScala = 5
					// it becomes -4. Case 12 is the only one that gives gStrana_FlagBaffoIniz a
					// value other than 0.
					aDescrTratteggio.gStrana_FlagBaffoIniz = aDescrTratteggio.gStrana_dDd;
					return FlagsConversione.gb5000;
				case 13:
					// Clears both flags, then reuses case 11's geometry. Case 11 sets neither
					// flag, so these values survive, and the result is case 11's gb5000.
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					goto case 11;
				case 14:
					//tratteggio confine foglio
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					// Four a/b pairs: 5/1 followed by three 0.2/1, all in gdScala units. They add
					// up to 9.6, so 48 drawing units with gdScala = 5.
					aDescrTratteggio.gTrt_n = 4;
					aDescrTratteggio.gTrt[1].a = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].a = 0.2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].b = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[3].a = 0.2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[3].b = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[4].a = 0.2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[4].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 15:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;
					aDescrTratteggio.gStrana_dDl = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.78 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = -0.55 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_PiedeBaffo = 0.55 * FlagsConversione.gdScala;
					// The triangular type gets its own gStrana_PiedeBaffo, 0.55 × gdScala instead
					// of the default 0.16, and pairs a positive dDd with a negative dDd1.
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoTriangol;
					return FlagsConversione.gb5000;
				case 16:
					//muro in muratura
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;
					aDescrTratteggio.gStrana_dDl = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				case 17:
					//muro a secco
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					// Unlike case 16, this leaves gTratt_StranaExit at its default true, and it
					// also uses dDd1.
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaRotabileMuro;
					aDescrTratteggio.gStrana_dDl = 2.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				case 18:
					//siepe
					aDescrTratteggio.gTratt_StranaExit = true;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaSiepe;
					// Lengths are expressed as fractions of gdScala / 5: with gdScala = 5, dDl is
					// 14.375 and dDd 1.875. gTratt_StranaExit is set true explicitly, the same
					// value as its default.
					aDescrTratteggio.gStrana_dDl = 14.375 * FlagsConversione.gdScala / 5;
					aDescrTratteggio.gStrana_dDd = 1.875 * FlagsConversione.gdScala / 5;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				case 19:
					//elemento divisorio
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircles;
					aDescrTratteggio.gStrana_dDl = 4.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.25 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 20:
					// Filare_alberi
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircles;
					aDescrTratteggio.gStrana_dDl = 4.6000000000000005 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.4 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 21:
					//muro sopraelevato
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaSquares;
					aDescrTratteggio.gStrana_dDl = 14.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.5 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 22:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					// Three pairs, 2/1 and twice 0.4/1, adding up to 5.8 × gdScala.
					aDescrTratteggio.gTrt_n = 3;
					aDescrTratteggio.gTrt[1].a = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].a = 0.4 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].b = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[3].a = 0.4 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[3].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 23:
				case 126:
					//metanodotto
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircleDot;
					aDescrTratteggio.gStrana_dDl = 3.25 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.5 * FlagsConversione.gdScala;
					// gcOleodotto is the only field that sets this descriptor apart from the one
					// built for 47/150, which has the same symbol type and lengths but sets it
					// true.
					aDescrTratteggio.gcOleodotto = false;
					// 23 is accepted at 5000 and 126 elsewhere; the other member of the pair gets
					// the same geometry but reports false.
					if (FlagsConversione.gb5000) {
						return cod_lin == 23;
					}
					else {
						return cod_lin == 126;
					}
				case 24:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaRotabileMuro;
					aDescrTratteggio.gStrana_dDl = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				// Code 25 has no geometry of its own: at 5000 it takes case 61's cross-dot-dot
				// symbol, elsewhere case 3's 1.5/0.5 pattern. Both targets accept 25 at exactly
				// that scale, so 25 is always valid. The geometry cached on first use follows the
				// scale of that first call.
				case 25:
					if (FlagsConversione.gb5000) {
						goto case 61;
					}
					else {
						goto case 3;
					}
				case 26:
					//tratteggio bosco
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					// Combines a symbol type with a 1.5/0.5 pattern: both gStrana and gTrt_n are
					// set, as in cases 27, 121 and 123.
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCirclesOff;
					aDescrTratteggio.gStrana_dDl = 3.2 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.4 * FlagsConversione.gdScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 27:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaSquares;
					aDescrTratteggio.gStrana_dDl = 6 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 0.2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.8 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 28:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;
					aDescrTratteggio.gStrana_dDl = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.8 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				case 29:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiDueLati;
					aDescrTratteggio.gStrana_dDl = 10 * FlagsConversione.gdScala;
					// dDd is explicitly zero and dDd1 carries the 0.5 offset. Case 30 has the same
					// settings except dDl, 2 instead of 10.
					aDescrTratteggio.gStrana_dDd = 0 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				case 30:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiDueLati;
					aDescrTratteggio.gStrana_dDl = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				case 33:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 0.4 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.6 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 34:
					aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					// Two pairs, 10/1 and 0.25/1, with width 0.25.
					aDescrTratteggio.gTrt_n = 2;
					aDescrTratteggio.gTrt[1].a = 10 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].a = 0.25 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 35:
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					// Asterisk symbol every 15 × gdScala; case 127 has the same settings with dDl
					// 10, accepted only outside 5000.
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaAsterisk;
					aDescrTratteggio.gStrana_dDl = 15 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.424 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return FlagsConversione.gb5000;
				case 36:
					// Sets the width, then runs case 78's symbol settings. Case 78 accepts 36 only
					// at 5000, and code 78 reached directly keeps the default 0.13 width.
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					goto case 78;
				case 37:
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 0.2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.93 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 38:
					// The geometry depends on the scale at build time: an 8/2 pattern with width
					// 0.35 outside 5000, a circle symbol with width 0.25 at 5000. Both branches
					// return true, so 38 is valid at either scale, but the cached descriptor keeps
					// whichever form was built first.
					if (!FlagsConversione.gb5000) {
						aDescrTratteggio.gLin_dWid = 0.35 * FlagsConversione.gdPltScala;
						aDescrTratteggio.gTrt_n = 1;
						aDescrTratteggio.gTrt[1].a = 8 * FlagsConversione.gdScala;
						aDescrTratteggio.gTrt[1].b = 2 * FlagsConversione.gdScala;
						return !FlagsConversione.gb5000;
					}
					else {
						aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
						aDescrTratteggio.gStrana = true;
						aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircles;
						aDescrTratteggio.gStrana_dDl = 1 * FlagsConversione.gdScala;
						aDescrTratteggio.gStrana_dDd = 0.13 * FlagsConversione.gdScala;
						return FlagsConversione.gb5000;
					}
				case 39:
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircles;
					aDescrTratteggio.gStrana_dDl = 0.7 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.15 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 40:
					// Solid line with the default width, accepted at 5000; 41 and 42 are the same
					// with widths 0.25 and 0.35.
					return FlagsConversione.gb5000;
				case 41:
					aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					return FlagsConversione.gb5000;
				case 42:
					aDescrTratteggio.gLin_dWid = 0.35 * FlagsConversione.gdPltScala;
					return FlagsConversione.gb5000;
				case 43:
					aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 44:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 45:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 46:
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 3 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1.5 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 150:
				case 47:
					//oleodotto
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircleDot;
					aDescrTratteggio.gStrana_dDl = 3.25 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gcOleodotto = true;
					// 47 is accepted at 5000 and 150 elsewhere; this pair sets gcOleodotto true.
					if (FlagsConversione.gb5000) {
						return cod_lin == 47;
					}
					else {
						return cod_lin == 150;
					}
				case 48:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 2.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 106:
				case 49:
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStrana1;
					// Only dDd is set for this symbol type; dDl keeps its default 0.
					aDescrTratteggio.gStrana_dDd = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTratt_StranaExit = false;
					if (FlagsConversione.gb5000) {
						return cod_lin == 49;
					}
					else {
						return cod_lin == 106;
					}
				case 50:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					// Width 0.18, then case 5's 1/0.5 pattern and case 5's gb5000 result.
					goto case 5;
				case 51:
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					return FlagsConversione.gb5000;
				case 61:
					// The width depends on the scale at build time: 0.25 at 5000, 0.18 otherwise.
					if (FlagsConversione.gb5000) {
						aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					}
					else {
						aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					}

					aDescrTratteggio.gTratt_StranaExit = true;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCrossDotDot;
					aDescrTratteggio.gStrana_dDd1 = 0.1 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDl = 0.5 * FlagsConversione.gdScala;
					// Reached directly for 61 or by goto from 25 at 5000. At 5000 only 25 is
					// accepted, so code 61 is valid only outside 5000.
					if (FlagsConversione.gb5000) {
						return cod_lin == 25;
					}
					else {
						return cod_lin == 61;
					}
				case 64:
					// Solid with the default width, valid at both scales.
					return true;
				case 31:
				case 70:
					// The width follows the scale at build time, as in case 61. 31 is accepted at
					// 5000 and 70 elsewhere, both getting the same cross symbol every 2 × gdScala.
					if (FlagsConversione.gb5000) {
						aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					}
					else {
						aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					}
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCross;
					aDescrTratteggio.gStrana_dDl = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					if (!FlagsConversione.gb5000) {
						return cod_lin == 70;
					}
					else {
						return cod_lin == 31;
					}
				case 32:
				case 71:
					// Same width rule as 31/70; 32 is accepted at 5000 and 71 elsewhere, with the
					// cross-line symbol.
					if (FlagsConversione.gb5000) {
						aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					}
					else {
						aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					}
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCrossLine;

					aDescrTratteggio.gStrana_dDd = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDl = 2 * FlagsConversione.gdScala;
					if (FlagsConversione.gb5000) {
						return cod_lin == 32;
					}
					else {
						return cod_lin == 71;
					}
				case 78:
					//seggiovie
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaSeggiovia;
					aDescrTratteggio.gStrana_dDl = 10 * FlagsConversione.gdScala;
					// 36 is accepted at 5000 and 78 elsewhere. Only dDl is set, so the offsets
					// keep their default 0.
					if (FlagsConversione.gb5000) {
						return cod_lin == 36;
					}
					else {
						return cod_lin == 78;
					}
				case 96:
					// 96 to 99 are solid lines for the non-5000 scale with widths 0.13, 0.18, 0.25
					// and 0.35, the same widths as codes 40, 1, 41 and 42 use at 5000.
					return !FlagsConversione.gb5000;
				case 97:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					return !FlagsConversione.gb5000;
				case 98:
					aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					return !FlagsConversione.gb5000;
				case 99:
					aDescrTratteggio.gLin_dWid = 0.35 * FlagsConversione.gdPltScala;
					return !FlagsConversione.gb5000;
				case 101:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 105:
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 108:
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 0.8 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 109:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					// Three pairs, 5/2 and twice 0.1/2, adding up to 11.2 × gdScala.
					aDescrTratteggio.gTrt_n = 3;
					aDescrTratteggio.gTrt[1].a = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].a = 0.1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].b = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[3].a = 0.1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[3].b = 2 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 110:
					aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 111:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 6 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1.5 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 112:
					aDescrTratteggio.gLin_dWid = 0.35 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 6 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 1.5 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 113:
					aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 116:
				case 52:
					// The thinnest width in the table, 0.1 × gdPltScala, with the gcBaffoRoccia
					// type. 116 is accepted at 5000 and 52 elsewhere.
					aDescrTratteggio.gLin_dWid = 0.1 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;
					aDescrTratteggio.gStrana_dDl = 0.45 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.6 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoRoccia;
					if (FlagsConversione.gb5000) {
						return cod_lin == 116;
					}
					else {
						return cod_lin == 52;
					}
				case 117:
					// Triangular symbols with negative offsets and a gStrana_PiedeBaffo equal to
					// the default. Cases 117 to 119 keep gTratt_StranaExit and the carrier flag at
					// their defaults, and 118 differs from 117 only by setting
					// gStrana_BaffiAlternatiAllineaEsterno.
					aDescrTratteggio.gStrana = true;

					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;

					aDescrTratteggio.gStrana_dDl = 0.32 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = -0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = -0.5 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_PiedeBaffo = 0.16 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoTriangol;
					return !FlagsConversione.gb5000;
				case 118:
					aDescrTratteggio.gStrana = true;

					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;

					aDescrTratteggio.gStrana_dDl = 0.32 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_BaffiAlternatiAllineaEsterno = true;
					aDescrTratteggio.gStrana_dDd = -0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = -0.5 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_PiedeBaffo = 0.16 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoTriangol;
					return !FlagsConversione.gb5000;
				case 119:
					aDescrTratteggio.gStrana = true;

					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiDueLati;

					aDescrTratteggio.gStrana_dDl = 0.32 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.2 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.7 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_PiedeBaffo = 0.16 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoTriangol;
					return !FlagsConversione.gb5000;
				case 120:
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;
					aDescrTratteggio.gStrana_dDl = 0.8 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.5 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;

					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					return !FlagsConversione.gb5000;
				case 121:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaSquares;
					aDescrTratteggio.gStrana_dDl = 3.4 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.35 * FlagsConversione.gdScala;

					aDescrTratteggio.gTrt_n = 1;
					// Square symbols every 3.4 × gdScala combined with a 0.1/0.4 pattern.
					aDescrTratteggio.gTrt[1].a = 0.1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.4 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 122:
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircles;

					aDescrTratteggio.gStrana_dDl = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.1 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 123:
					aDescrTratteggio.gStrana = true;

					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCirclesOff;
					aDescrTratteggio.gStrana_dDl = 2.4 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.3 * FlagsConversione.gdScala;
					aDescrTratteggio.gTratt_StranaExit = false;

					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 0.5 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 124:
					aDescrTratteggio.gLin_dWid = 0.25 * FlagsConversione.gdPltScala;

					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;
					aDescrTratteggio.gStrana_dDl = 8 * FlagsConversione.gdScala;
					// dDd and dDd1 are equal, 0.8 × gdScala, with width 0.25.
					aDescrTratteggio.gStrana_dDd = 0.8 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.8 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;

					aDescrTratteggio.gTratt_StranaExit = false;
					return !FlagsConversione.gb5000;
				case 125:
					aDescrTratteggio.gLin_dWid = 0.18 * FlagsConversione.gdPltScala;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;

					aDescrTratteggio.gStrana_dDl = 2.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.55 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.55 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_PiedeBaffo = 0.55 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoTriangol;

					aDescrTratteggio.gTratt_StranaExit = false;
					return !FlagsConversione.gb5000;
				case 127:
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaAsterisk;
					aDescrTratteggio.gStrana_dDl = 10 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.424 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return !FlagsConversione.gb5000;
				case 128:
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;
					aDescrTratteggio.gStrana_dDl = 1.6 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.4 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return !FlagsConversione.gb5000;
				case 129:
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaRotabileMuro;
					aDescrTratteggio.gStrana_dDl = 1.85 * FlagsConversione.gdScala;
					//right
					aDescrTratteggio.gStrana_dDd = 0.35 * FlagsConversione.gdScala;
					//left
					aDescrTratteggio.gStrana_dDd1 = 0.4 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoSemplice;
					return !FlagsConversione.gb5000;
				case 130:
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaBaffiUguali;

					aDescrTratteggio.gStrana_dDl = 1.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.55 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd1 = 0.55 * FlagsConversione.gdScala;

					aDescrTratteggio.gStrana_PiedeBaffo = 0.5 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_TipoBaffo = eStranaTipoBaffo.gcBaffoTriangol;

					aDescrTratteggio.gTratt_StranaExit = false;
					return !FlagsConversione.gb5000;
				case 131:
					aDescrTratteggio.gStrana = true;
					aDescrTratteggio.gTratt_StranaSempreConPortante = false;
					aDescrTratteggio.gTratt_StranaExit = false;
					aDescrTratteggio.gStrana_iTipo = eStranaTipo.eStranaCircles;
					aDescrTratteggio.gStrana_dDl = 1.6 * FlagsConversione.gdScala;
					aDescrTratteggio.gStrana_dDd = 0.15 * FlagsConversione.gdScala;
					return !FlagsConversione.gb5000;
				case 165:
					aDescrTratteggio.gTrt_n = 1;
					// One unit is added to a and taken from b, so the pair still adds up to 10 ×
					// gdScala; with gdScala = 2, a = 17 and b = 3. Valid at both scales;
					// param_linee loads it into the cache for rock lines.
					aDescrTratteggio.gTrt[1].a = 8 * FlagsConversione.gdScala + 1;
					aDescrTratteggio.gTrt[1].b = 2 * FlagsConversione.gdScala - 1;
					return true;
				case 166:
					// Two pairs, 5/2 and 1/2, valid at both scales; also loaded by the rock line
					// case in param_linee.
					aDescrTratteggio.gTrt_n = 2;
					aDescrTratteggio.gTrt[1].a = 5 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[1].b = 2 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].a = 1 * FlagsConversione.gdScala;
					aDescrTratteggio.gTrt[2].b = 2 * FlagsConversione.gdScala;
					return true;
				case 167:
					//tratteggio raccordo confine
					aDescrTratteggio.gTrt_n = 1;
					aDescrTratteggio.gTrt[1].a = 2 * FlagsConversione.gdScala;

					aDescrTratteggio.gTrt[1].b = 1 * FlagsConversione.gdScala;

					return true;
				case 168:
					//tratteggio continuo senza codifica di plot
					aDescrTratteggio.gTrt_n = -1;
					return true;
			}

			// Any code not listed, such as 53 or 100, ends here: its default descriptor is already
			// cached and the code is reported invalid.
			return false;
        }

        /// <summary>
        /// Carica i parametri relativi alle aree chiuse
        /// </summary>
        /// <param name="aLayInfo">scheda del layer</param>
        /// <param name="classe">codice classe</param>
        /// <param name="sottocl">codice sottoclasse</param>
        /// <param name="Pat">patterns</param>
        /// <returns>esito del caricamento del tipo di linea del bordo; true se la classe non ha una campitura</returns>
        /// <remarks></remarks>
        internal static bool param_aree(ref tRepertorioLayerEntry aLayInfo, int classe, string sottocl, Pat Pat)
		{
			// The hatch, box and pattern fields are reset before the switch, so each branch only
			// sets what differs from these defaults. bHasBlock, gAreaPointThickness and
			// gDescrTratteggio are not reset, and a descriptor already present is kept by
			// param_codLin.
			aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_none;

			//verifica se il tratteggio va fatto parallelo o ortogonale ai lati della regione
			aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_none;

			// Box type 0 places no boxes; branches that lay out a box grid set it to 1, 2, 3 or 5
			// along with size, position, step and offsets.
			aLayInfo.gArea_iBoxTipo = 0;

			aLayInfo.gArea_iBoxPos = 0;
			aLayInfo.gArea_dBoxPasso = 0;
			aLayInfo.gArea_dBoxWid = 0;
			aLayInfo.gArea_dBoxHei = 0;

			aLayInfo.gArea_dDistLinee = 0;
			aLayInfo.gArea_ofsPari = 0;
			aLayInfo.gArea_angolo = 0;
			aLayInfo.gArea_roccia = 0;
			// -1 is no pattern index; each pattern-fill test below requires a value of at least
			// zero.
			aLayInfo.gArea_PatIndInd = -1;

			// Pattern scale is gdScala / 5 at 5000 and a further fifth elsewhere: with gdScala = 5
			// it is 1 at 5000 and 0.2 at the other scale.
			aLayInfo.gArea_PatScala = FlagsConversione.gdScala / 5;
			if (!FlagsConversione.gb5000) {
				aLayInfo.gArea_PatScala = aLayInfo.gArea_PatScala / 5;
			}
			aLayInfo.gArea_PatAngolo = 0;

			// classe indexes the class color table directly, so it must lie within that table's
			// bounds. The solid color starts equal to it, and only the two building helpers change
			// it.
			aLayInfo.gcolore = Colors.gColoriAcadClassi[classe];
			aLayInfo.gcoloreSolid = aLayInfo.gcolore;
			aLayInfo.gArea_dLinWid = 0.13 * FlagsConversione.gdPltScala;
			// A null prefix gives an empty description here; the cases below concatenate the
			// prefix directly, and C# string concatenation treats a null prefix as empty.
			aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix ?? "";

			switch (classe) {
				case 1:
					//orografia
					switch (sottocl) {
						case "GH":
						case "IS":
							// GH and IS share every setting except the description and, outside
							// 5000, the pattern index, 38 or 39.
							if (sottocl == "GH") {
								//ghiaione pietraia
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ghiaione_pietraia";
							}
							else {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sabbie";
							}

							if (FlagsConversione.gb5000) {
								aLayInfo.gArea_PatIndInd = 1;
							}
							else {
								if (sottocl == "GH") {
									//ghiaione
									aLayInfo.gArea_PatIndInd = 38;
								}
								else {
									//sabbie
									aLayInfo.gArea_PatIndInd = 39;
								}
							}

							// This three-part test recurs in most branches. With gbR14 positive
							// and gOpt_DopreHatchAssociativi set, flagLinOrto becomes
							// gc_tratt_camp_piena and the pattern index is used; otherwise the
							// explicit box or line settings are filled. The index was just set to
							// a non-negative value, so only the first two conditions decide here.
							if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
							}
							else {
								aLayInfo.gArea_iBoxTipo = 1;
								aLayInfo.gArea_dBoxWid = 0.2 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxHei = 0.2 * FlagsConversione.gdScala;
								aLayInfo.gArea_iBoxPos = 5;
								aLayInfo.gArea_dDistLinee = 1 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxPasso = 1 * FlagsConversione.gdScala;
								aLayInfo.gArea_ofsPari = 0.5 * FlagsConversione.gdScala;
								aLayInfo.gArea_angolo = 0;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_none;
							}

							// Border code 5 at 5000 and 105 elsewhere, each accepted at the scale
							// that selects it, so this returns true.
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 5);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 105);
							}
						case "RO":
							//Roccia
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "roccia";

							if (FlagsConversione.gb5000) {
								aLayInfo.gArea_PatIndInd = 2;
							}
							else {
								aLayInfo.gArea_PatIndInd = 40;
							}

							if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
							}
							else {
								aLayInfo.gArea_dDistLinee = 0.75 * FlagsConversione.gdScala;
								aLayInfo.gArea_angolo = 45.1;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_norm;
								aLayInfo.gArea_roccia = 1;
							}

							// Set after the fill choice, so it applies to both branches.
							aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_primo;

							// Loads code 167 into the shared cache through a local variable set to
							// null, leaving the layer's own border untouched. A failure is
							// appended to the per-file error log and the setup continues.
							descrTratteggio tratteggioRoccia = null;
							bool caricato = param_codLin(ref tratteggioRoccia, 167);
							if (!caricato) {
								Global.strErrLogFileSingolo += "\r\nerrore tipolinea NORLEBEX  167 per campiture roccia";
							}

							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 5);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 105);
							}
						case "NE":
							//ghiacciaio_nevaio
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ghiacciaio_nevaio";
							// No fill is drawn for this subclass; only the border, 39 at 5000 or
							// 122 elsewhere, is set.
							aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;

							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 39);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 122);
							}
					}

					break;
				case 2:
					//idrografia
					switch (sottocl) {
						case "SE":
							//serbatoio_torre_piez
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "serbatoio_torre_piezometrica";

							// Outside 5000 the branch returns true at once, leaving only the
							// description set: no border descriptor is requested and the reset
							// fill values stand.
							if (FlagsConversione.gb5000) {
								aLayInfo.gArea_PatIndInd = 3;
							}
							else {
								return true;
							}

							if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
							}
							else {
								aLayInfo.gArea_dDistLinee = 0.5 * FlagsConversione.gdScala;
								aLayInfo.gArea_angolo = 45;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_norm;
							}

							// gc_tratt_ang_l_massimo is set whatever fill method was chosen above.
							aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

							// Code 1 is accepted only at 5000, the only scale that reaches this
							// line.
							return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
						case "SA":
							//secca
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "secca";

							if (FlagsConversione.gb5000) {
								// Pattern 8 at 5000, and elsewhere 38, the same index the gravel
								// area uses at that scale.
								aLayInfo.gArea_PatIndInd = 8;
							}
							else {
								aLayInfo.gArea_PatIndInd = 38;
							}

							if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
							}
							else {
								// The same box layout as the gravel case, with step, line spacing
								// and offset doubled to 2, 2 and 1 × gdScala.
								aLayInfo.gArea_iBoxTipo = 1;
								aLayInfo.gArea_dBoxWid = 0.2 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxHei = 0.2 * FlagsConversione.gdScala;
								aLayInfo.gArea_iBoxPos = 5;
								aLayInfo.gArea_dDistLinee = 2 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxPasso = 2 * FlagsConversione.gdScala;
								aLayInfo.gArea_ofsPari = 1 * FlagsConversione.gdScala;
								aLayInfo.gArea_angolo = 0;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_none;
							}

							// 37 at 5000 and 122 elsewhere, each accepted at its own scale.
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 37);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 122);
							}
						case "MC":
							//maricoltura
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "maricoltura";
							// Index 7 at both scales; without pattern fill, box type 2 with 1 × 1
							// boxes. The border is 168, valid at both scales.
							aLayInfo.gArea_PatIndInd = 7;

							if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
							}
							else {
								aLayInfo.gArea_iBoxTipo = 2;
								aLayInfo.gArea_dBoxWid = 1 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxHei = 1 * FlagsConversione.gdScala;
								aLayInfo.gArea_iBoxPos = 5;
								aLayInfo.gArea_dDistLinee = 2 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxPasso = 2 * FlagsConversione.gdScala;
								aLayInfo.gArea_ofsPari = 1 * FlagsConversione.gdScala;
								aLayInfo.gArea_angolo = 0;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_none;
							}

							aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

							return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
						case "TR":
							//torbiera
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "torbiera";
							aLayInfo.gArea_dDistLinee = 0;
							aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;

							// Code 28 is accepted only at 5000, so outside it this returns false.
							return param_codLin(ref aLayInfo.gDescrTratteggio, 28);
					}

					break;
				case 3:
					//vegetazione
					switch (sottocl) {
						case "BC":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "bosco";
							aLayInfo.gArea_dDistLinee = 0;
							// No fill; border code 26 carries both a circle symbol and a 1.5/0.5
							// pattern.
							aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;

							return param_codLin(ref aLayInfo.gDescrTratteggio, 26);
						case "BI":
						case "OV":
						case "FR":
						case "PI":
							//bosco di impianto
							switch (sottocl) {
								case "FR":
									//frutteto
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "frutteto";
									break;
								case "PI":
									//pioppeto
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "pioppeto";
									break;
								case "BI":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vivajo_bosco_all_impianto";
									break;
								case "OV":
									//oliveto
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "oliveto";
									break;
							}

							if (FlagsConversione.gb5000) {
								aLayInfo.gArea_PatIndInd = 4;
							}
							else {
								aLayInfo.gArea_PatIndInd = 36;
							}

							if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
							}
							else {
								aLayInfo.gArea_iBoxTipo = 1;
								aLayInfo.gArea_dBoxWid = 0.8 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxHei = 0.8 * FlagsConversione.gdScala;
								aLayInfo.gArea_iBoxPos = 5;
								aLayInfo.gArea_dDistLinee = 5 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxPasso = 5 * FlagsConversione.gdScala;
								aLayInfo.gArea_ofsPari = 2.5 * FlagsConversione.gdScala;
								aLayInfo.gArea_angolo = 60;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_none;
							}

							// Code 3 at 5000 and 25 elsewhere. Outside 5000, case 25 jumps to case
							// 3, so both get the 1.5/0.5 pattern and both are accepted.
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 3);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 25);
							}
						case "VI":
							//vigneto
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vigneto";
							// The index 5 set here is overwritten by the scale test below.
							// bHasBlock is set true, and param_aree never clears it.
							aLayInfo.gArea_PatIndInd = 5;
							aLayInfo.bHasBlock = true;

							if (FlagsConversione.gb5000) {
								aLayInfo.gArea_PatIndInd = 5;
							}
							else {
								aLayInfo.gArea_PatIndInd = 37;
							}

							if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
								// The pattern scale is cut to a fifth for this subclass only: with
								// gdScala = 5 it becomes 0.2 at 5000 and 0.04 elsewhere.
								aLayInfo.gArea_PatScala = 0.2 * aLayInfo.gArea_PatScala;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
							}
							else {
								// Box type 3, 1 wide and 1.5 high, at position 4 instead of the
								// usual 5.
								aLayInfo.gArea_iBoxTipo = 3;
								aLayInfo.bHasBlock = true;
								aLayInfo.gArea_dBoxWid = 1 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxHei = 1.5 * FlagsConversione.gdScala;
								aLayInfo.gArea_iBoxPos = 4;
								aLayInfo.gArea_dDistLinee = 5 * FlagsConversione.gdScala;
								aLayInfo.gArea_dBoxPasso = 5 * FlagsConversione.gdScala;
								aLayInfo.gArea_ofsPari = 2.5 * FlagsConversione.gdScala;
								aLayInfo.gArea_angolo = 0;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_none;
							}

							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 3);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 25);
							}
						case "BS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "bosco_sottobosco";
							aLayInfo.gArea_dDistLinee = 0;
							aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;

							return param_codLin(ref aLayInfo.gDescrTratteggio, 26);
						case "RI":
							//risaja
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "risaja";
							aLayInfo.gArea_dDistLinee = 0;
							aLayInfo.gArea_angolo = 0;
							aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;

							// 44 at 5000 and 25 elsewhere, each accepted at its own scale.
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 44);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 25);
							}
					}

					break;
				case 4:
					//edificato
					if (!FlagsConversione.gb5000) {
						// Outside 5000 border code 97 is loaded before the subclass switch, so
						// every class-4 area at that scale gets it. Subclasses not listed fall to
						// the end, where the request for 96 finds the descriptor already set and
						// changes nothing.
						bool trattoEdificato = param_codLin(ref aLayInfo.gDescrTratteggio, 97);
						switch (sottocl) {
							case "IE":
								aLayInfo.gArea_PatIndInd = 33;
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "insieme_edilizio";
								if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
								}
								else {
									// Spacings in this class are plain numbers rather than
									// multiples of gdScala: 12.5 for IE and IN, 1.25 for ED.
									aLayInfo.gArea_dDistLinee = 12.5;
									aLayInfo.gArea_angolo = 45.1;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_norm;
								}
								aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;
								return trattoEdificato;
							case "ED":
								aLayInfo.gArea_PatIndInd = 34;
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "edificato_sparso";
								if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
								}
								else {
									aLayInfo.gArea_dDistLinee = 1.25;
									aLayInfo.gArea_angolo = 45.1;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_norm;

								}
								aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

								return trattoEdificato;
							case "IN":
								//Industria
								aLayInfo.gArea_PatIndInd = 35;
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "industrie";
								if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
								}
								else {
									aLayInfo.gArea_dDistLinee = 12.5;
									aLayInfo.gArea_angolo = 45.1;
									// Same spacing as IE, but with flagLinOrto set to ortop
									// instead of norm.
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_ortop;

								}
								aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

								return trattoEdificato;
						}
					}
					else {
						// At 5000 the subclass is grouped by its first letter. Substring(0, 1)
						// throws on an empty string, and the call throws on a null sottocl, so a
						// subclass of at least one character is required.
						if (sottocl.Substring(0, 1) == "E") {
							//edificio
							switch (sottocl) {
								case "ED":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Edif_civile";
									// Spacing and angle are set before the helper, which may
									// replace the spacing and choose flagLinOrto; the helper runs
									// last, so its values win.
									aLayInfo.gArea_dDistLinee = 2.5;
									aLayInfo.gArea_angolo = 45;
									aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

									edificioPuntinatoChiaro(ref aLayInfo);
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								case "EC":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "edif_cantiere";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									// flagLinOrto ends as gc_tratt_none, the second assignment
									// replacing the first.
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_none;
									// Code 2 is a 2/1 pattern with width 0.18, accepted only at
									// 5000, the only scale that reaches this branch.
									return param_codLin(ref aLayInfo.gDescrTratteggio, 2);
								case "EL":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cabina_elettr";
									aLayInfo.gArea_dDistLinee = 2.5;
									aLayInfo.gArea_angolo = 45;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_norm;
									aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

									edificioPuntinatoChiaro(ref aLayInfo);
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							}
						}
						else if (sottocl.Substring(0, 1) == "T") {
							//Tettoie
							switch (sottocl) {
								case "TP":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "tendone_pressurizzato";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									// Code 50 gives width 0.18 with case 5's 1/0.5 pattern.
									return param_codLin(ref aLayInfo.gDescrTratteggio, 50);
								case "TE":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Tettoia_Pensilina";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
								case "TO":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "torre";
									aLayInfo.gArea_dDistLinee = 2.5;
									aLayInfo.gArea_angolo = 45;
									aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

									// Same spacing and angle as the civil building case, but
									// filled by the other helper.
									edificioPuntinatoScuro(ref aLayInfo);
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							}
						}
						else if (sottocl.Substring(0, 1) == "S") {
							//Strutture generiche
							switch (sottocl) {
								case "SM":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "municipio";
									aLayInfo.gArea_dDistLinee = 2.5;
									aLayInfo.gArea_angolo = 45;
									aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

									edificioPuntinatoScuro(ref aLayInfo);
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								case "SE":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "serra";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_angolo = 45;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 50);
								case "SC":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "scala";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								case "SI":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "serbatoio_raffinerie";
									aLayInfo.gArea_PatIndInd = 6;

									if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
										aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
									}
									else {
										aLayInfo.gArea_dDistLinee = 5;
										aLayInfo.gArea_angolo = 45;
										aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_ortop;
									}

									aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							}
						}
						else {
							switch (sottocl) {
								case "IN":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "industria";
									aLayInfo.gArea_PatIndInd = 6;
									if (FlagsConversione.gbR14 > 0 && FlagsConversione.gOpt_DopreHatchAssociativi && aLayInfo.gArea_PatIndInd >= 0) {
										aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
									}
									else {
										// campitura interna
										aLayInfo.gArea_dDistLinee = 5;
										aLayInfo.gArea_angolo = 45;
										aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_ortop;
									}

									aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								case "CU":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "edif_culto";
									aLayInfo.gArea_dDistLinee = 2.5;
									aLayInfo.gArea_angolo = 45;
									aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

									edificioPuntinatoScuro(ref aLayInfo);
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								case "AF":
									//fabbricato rurale
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "fabbr-rurale";
									aLayInfo.gArea_PatIndInd = 3;

									// The usual test in negated form, so the branches are swapped:
									// explicit lines when gbR14 is not positive, the option is off
									// or the index is negative, pattern fill otherwise. Its
									// spacing is scaled by gdScala, unlike every other class-4
									// branch.
									if (FlagsConversione.gbR14 <= 0 || !FlagsConversione.gOpt_DopreHatchAssociativi || aLayInfo.gArea_PatIndInd < 0) {
										aLayInfo.gArea_dDistLinee = 0.5 * FlagsConversione.gdScala;
										aLayInfo.gArea_angolo = 45;
										aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_norm;
									}
									else {
										aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
									}

									aLayInfo.gArea_flagAngolo = gc_tratt_ang_flag.gc_tratt_ang_l_massimo;

									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								case "BA":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "baracca";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
								case "CE":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cimitero";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									// Cemetery, sports ground and campsite share the same
									// settings: no fill and border 168, valid at both scales.
									return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
								case "IS":
									//impianto sportivo
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "impianto_sportivo";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
								case "CA":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "campeggio";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
								case "MO":
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "monumento";
									aLayInfo.gArea_dDistLinee = 0;
									aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							}
						}
					}

					break;
				case 6:
					//rete e impianti
					if (FlagsConversione.gb5000) {
						switch (sottocl) {
							case "RS":
								//impianto smaltimento rifiuti solidi
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "impianto_smalt_rif_solidi";
								aLayInfo.gArea_dDistLinee = 0;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
							case "DI":
								//discarica
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "discarica";
								aLayInfo.gArea_dDistLinee = 0;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
							case "DE":
								//depuratore
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "depuratore";
								aLayInfo.gArea_dDistLinee = 0;
								aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_skip;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
						}
					}

					break;
			}

			// Fallback for any class or subclass not handled above: border code 96. Its result is
			// ignored and the method returns true, so an unmatched area never reports failure,
			// even at 5000, where code 96 itself is reported invalid.
			param_codLin(ref aLayInfo.gDescrTratteggio, 96);
			return true;
		}
        /// <summary>
        /// Carica il corpo riempitivo dell'edificio
        /// </summary>
        /// <remarks></remarks>
        /// <param name="aLayInfo">record del layer</param>
        /// <return>nessuno</return>
		private static void edificioPuntinatoChiaro(ref tRepertorioLayerEntry aLayInfo)
		{
			// Four outcomes from two options. Only gOpt_DopreHatchAssociativi is tested, without
			// the gbR14 condition used in param_aree's own branches. Without full fill, the area
			// gets pattern 3 as a pattern fill, or flagLinOrto norm so that the caller's spacing
			// and angle drive the fill lines.
			if (!FlagsConversione.gOpt_EdificiCampituraPiena) {
				if (FlagsConversione.gOpt_DopreHatchAssociativi) {
					aLayInfo.gArea_PatIndInd = 3;
					aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
				}
				else {
					aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_norm;
				}
			}
			else {
				if (FlagsConversione.gOpt_DopreHatchAssociativi) {
					// Full fill with the hatch option: index 0 and gcoloreSolid 254 in place of
					// the class color.
					aLayInfo.gArea_PatIndInd = 0;
					aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
					aLayInfo.gcoloreSolid = 254;
				}
				else {
					aLayInfo.gAreaPointThickness = 0.1;
					//pallino
					aLayInfo.gArea_iBoxTipo = 5;
					aLayInfo.gArea_dBoxWid = 0.2;
					aLayInfo.gArea_dBoxHei = 0.2;
					aLayInfo.gArea_iBoxPos = 5;
					aLayInfo.gArea_dDistLinee = 1.6;
					aLayInfo.gArea_dBoxPasso = 1.6;
					aLayInfo.gArea_ofsPari = 0.8;
				}
			}
		}

        /// <summary>
        /// Carica il corpo riempitivo scuro dell'edificio
        /// </summary>
        /// <remarks></remarks>
        /// <param name="aLayInfo">record del layer</param>
        /// <return>nessuno</return>
		private static void edificioPuntinatoScuro(ref tRepertorioLayerEntry aLayInfo)
		{
			// Same decision tree as edificioPuntinatoChiaro. It differs in PatAngolo 90 for the
			// pattern, gcoloreSolid 8, and larger, closer points: 0.4 across with thickness 0.2,
			// every 1.2 with offset 0.6.
			if (!FlagsConversione.gOpt_EdificiCampituraPiena) {
				if (FlagsConversione.gOpt_DopreHatchAssociativi) {
					aLayInfo.gArea_PatIndInd = 3;
					aLayInfo.gArea_PatAngolo = 90;
					aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
				}
				else {
					aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_norm;
				}
			}
			else {
				if (FlagsConversione.gOpt_DopreHatchAssociativi) {
					aLayInfo.gArea_PatIndInd = 0;
					aLayInfo.gArea_flagLinOrto = gc_tratt_flag.gc_tratt_camp_piena;
					aLayInfo.gcoloreSolid = 8;
				}
				else {
					aLayInfo.gAreaPointThickness = 0.2;
					aLayInfo.gArea_iBoxTipo = 5;
					aLayInfo.gArea_dBoxWid = 0.4;
					aLayInfo.gArea_dBoxHei = 0.4;
					aLayInfo.gArea_iBoxPos = 5;
					aLayInfo.gArea_dDistLinee = 1.2;
					aLayInfo.gArea_dBoxPasso = 1.2;
					aLayInfo.gArea_ofsPari = 0.6;
				}
			}
		}

		internal static bool param_linee(ref tRepertorioLayerEntry aLayInfo, int classe, string sottocl)
		{
			// result is written only by cases that return it immediately, so the fallback at the
			// end always returns false.
			bool result = false;
			aLayInfo.gcolore = Colors.gColoriAcadClassi[classe];
			// Line layers carry no fill, so the spacing is zeroed on every call.
			aLayInfo.gArea_dDistLinee = 0;

			aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix ?? "";

            descrTratteggio descrTratteggioTmp;
            bool caricato;
            switch (classe) {
				case 1:
					//orografia
					if (sottocl.Substring(0, 1) == "S") {
						//scarpate
						switch (sottocl) {
							// Scarp edges use symbol codes: 11 or 117 and 12 or 118 are each
							// accepted at the scale that selects them, while SR uses 13 at both
							// scales and case 13 accepts it only at 5000.
							case "SC":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "scarpata_ciglio";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 11);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 117);
								}
							case "SR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "scarpata_rivestita_ciglio";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 13);
							case "SP":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "scarpata_piede";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 12);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 118);
								}
						}
					}
					else if (sottocl.Substring(0, 1) == "C") {
						//curve di livello
						switch (sottocl) {
							case "CA":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Curva_livello_Ausiliaria";
								if (FlagsConversione.gb5000) {
									// Code 5 at 5000 and 108 elsewhere, each accepted at its own
									// scale.
									result = param_codLin(ref aLayInfo.gDescrTratteggio, 5);
								}
								else {
									result = param_codLin(ref aLayInfo.gDescrTratteggio, 108);
								}
								// This writes into the descriptor the layer now holds. When that
								// object came from the cache it is the shared instance, so every
								// layer using the same code sees the width. For codes 5 and 108
								// the switch has already set the same default 0.13 width.
								aLayInfo.gDescrTratteggio.gLin_dWid = 0.13 * FlagsConversione.gdPltScala;
								return result;
							case "CD":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Curva_livello_Direttrice";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 98);
								}
							case "CI":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Curva_livello_Intermedia";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
								}
							case "CR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Linea_Roccia";
								// Codes 165 and 166 are loaded into the cache through a local that
								// is reset to null before each call; without the reset the second
								// request would return early on the first descriptor and never
								// load 166. Each failure adds a line to the per-file error log.
								descrTratteggioTmp = null;
								caricato = param_codLin(ref descrTratteggioTmp, 165);
								if (!caricato) {
									Global.strErrLogFileSingolo += "\r\nerrore tipolinea NORLEBEX  165 per linee roccia";
								}
								descrTratteggioTmp = null;
								caricato = param_codLin(ref descrTratteggioTmp, 166);
								if (!caricato) {
									Global.strErrLogFileSingolo += "\r\nerrore tipolinea NORLEBEX  166 per linee roccia";
								}
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 52);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 116);
								}
						}
					}
					else {
						// Remaining orography subclasses, for any first letter other than S or C.
						switch (sottocl) {
							case "DI":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Curva_livello_Direttrice_Incerta";
								// Code 10 is accepted only at 5000; II, PS and FR likewise use
								// codes accepted only at 5000, and AR's 119 only outside it.
								return param_codLin(ref aLayInfo.gDescrTratteggio, 10);
							case "II":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Curva_livello_Intermedia_Incerta";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 46);
							case "PS":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Limite_Scarpata";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 4);
							case "BR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Linea_Rottura_Terreno";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 9);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 120);
								}
							case "FR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Calanco_Frana";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 11);
							case "AR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Argine";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 119);
						}
					}

					break;
				case 2:
					//idrografia
					if (sottocl.Substring(0, 1) == "C") {
						switch (sottocl) {
							case "CR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Riva_Canale";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
								}
							case "CN":
								//canale
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Canale";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							case "CS":
								//canale irriguo sopraelevato
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Canale_irriguo_sopraelevato";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 21);
							case "CA":
								//cascata_rapida_pescaia
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Cascata_Rapida_Pescaia";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "CL":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Canale_Lagunare_o_subacqueo";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 39);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 122);
								}
						}
					}
					else if (sottocl.Substring(0, 1) == "G") {
						//grafo idrografico
						switch (sottocl) {
							case "GU":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Costa_Laguna";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
								}
							case "GF":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_idrogr_fiumi_torrenti";
								// GF, GC, GL and GS replace the class color read at the top with
								// fixed values, -4 or -5.
								aLayInfo.gcolore = -4;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
							case "GC":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_idrogr_canali";
								aLayInfo.gcolore = -4;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							case "GL":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_idrogr_canali_lagunari";
								aLayInfo.gcolore = -5;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
							case "GS":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_idrogr_stimata_sotterr";
								aLayInfo.gcolore = -4;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 6);
						}
					}
					else {
						switch (sottocl) {
							case "FR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Riva_Fiume_Perenne";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "FN":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Fiume_Perenne";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "SC":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Scolina";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 6);
							case "LA":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Riva_Lago_definita";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "PA":
								//palude
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Riva_Lago_indefinita_Palude";
								if (FlagsConversione.gb5000) {
									// 14 at 5000 and 109 elsewhere: both are patterns of one long
									// element followed by three or two short ones.
									return param_codLin(ref aLayInfo.gDescrTratteggio, 14);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 109);
								}
							case "DI":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Diga";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "VA":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Vasca_Abbeveratoio_Cisterna_Piscina";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							case "MA":
								//mare
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Costa_Mare";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
								}
							case "AR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Costa_Artificiale_Banchina_Molo_Pontile";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "DF":
								//barriera_frangiflutti
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Diga_Foranea_Barriera_frangiflutti";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							case "AC":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Acquedotto";
								if (FlagsConversione.gb5000) {
									// 27 at 5000 and 121 elsewhere: both combine square symbols
									// with a short pattern.
									return param_codLin(ref aLayInfo.gDescrTratteggio, 27);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 121);
								}
						}
					}

					break;
				case 3:
					switch (sottocl) {
						case "LB":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Lim_bosco_Tagliata";
							if (FlagsConversione.gb5000) {
								// Bosco limits use 26 or 123, both circle symbols combined with a
								// 1.5/0.5 pattern, each accepted at its own scale.
								return param_codLin(ref aLayInfo.gDescrTratteggio, 26);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 123);
							}
						case "LC":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Lim_Coltura";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 3);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 25);
							}
						case "BO":
							//limite_bosco_con_sottobosco
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Lim_Bosco_con_sottobosco";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 26);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 123);
							}
						case "FA":
							//filare_alberi
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Filare_alberi";
							// Codes 20, 4 and 3 are accepted only at 5000, so these three
							// subclasses return false at the other scale.
							return param_codLin(ref aLayInfo.gDescrTratteggio, 20);
						case "FV":
							//filare_viti
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Filare_viti";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 4);
						case "VA":
							//filare_viti_e_alberi
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Filare_viti_e_alberi";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 4);
						case "LP":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Lim_erbacee";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 3);
					}

					break;
				case 4:
					switch (sottocl) {
						case "RU":
							//rudere
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Rudere";
							if (FlagsConversione.gb5000) {
								// 33 at 5000 and 122 elsewhere, each accepted at its own scale.
								return param_codLin(ref aLayInfo.gDescrTratteggio, 33);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 122);
							}
						case "PO":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Portico";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 50);
						case "TR":
							// rudere_trincea_o_fortificazione
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Rudere_trincea_o_fortificazione";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 22);
						case "BM":
							//bastione_mura
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Bastione_mura";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
						case "CO":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "descr1";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
							}
						case "CT":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "descr2";
							if (FlagsConversione.gb5000) {
								result = param_codLin(ref aLayInfo.gDescrTratteggio, 5);
							}
							else {
								result = param_codLin(ref aLayInfo.gDescrTratteggio, 108);

							}
							// Same shared-descriptor width write as for the auxiliary contour
							// lines.
							aLayInfo.gDescrTratteggio.gLin_dWid = 0.13 * FlagsConversione.gdPltScala;
							return result;
						case "DV":
							// divisione_architettonica
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "divisione_architettonica";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
						case "SP":
							// campo_sportivo
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "campo_sportivo";
							// Code 5 at both scales, so outside 5000 this result is false; the
							// width is then written as for the contour lines.
							result = param_codLin(ref aLayInfo.gDescrTratteggio, 5);
							aLayInfo.gDescrTratteggio.gLin_dWid = 0.13 * FlagsConversione.gdPltScala;
							return result;
					}

					break;
				case 5:
					//viabilita
					if (sottocl.Substring(0, 1) == "G") {
						//gallerie e grafo stradale
						switch (sottocl) {
							case "GS":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "galleria";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 48);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 105);
								}
							case "GA":
								// At 5000 this subclass is a road graph line with color -2 and
								// solid code 1; elsewhere the same code is named a motorway tunnel
								// and uses code 25, which is accepted there.
								if (FlagsConversione.gb5000) {
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_autostrada";
									aLayInfo.gcolore = -2;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								}
								else {
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "galleria_autostrada";
									return param_codLin(ref aLayInfo.gDescrTratteggio, 25);
								}
							case "GF":
								// Scale-dependent meaning again: a railway graph line with color
								// -2 and code 3 at 5000, a railway tunnel with code 101 elsewhere.
								if (FlagsConversione.gb5000) {
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_ferrovie_ordinarie";
									aLayInfo.gcolore = -2;
									return param_codLin(ref aLayInfo.gDescrTratteggio, 3);
								}
								else {
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "galleria_ferroviaria";
									return param_codLin(ref aLayInfo.gDescrTratteggio, 101);
								}
							case "GR":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_ferrovie_scartamento_ridotto";
								aLayInfo.gcolore = -2;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 42);
							case "GP":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_strade_principali";
								aLayInfo.gcolore = -2;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							case "GE":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grafo_strade_secondarie";
								aLayInfo.gcolore = -2;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
						}
					}
					else if (sottocl.Substring(0, 1) == "A") {
						switch (sottocl) {
							case "AU":
								//autostrada
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "autostrada";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "AE":
								//aeroporto_pista
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "aeroporto_pista";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "AS":
								//aiuola_spartitraffico
								if (FlagsConversione.gb5000) {
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "aiuola_spartitraffico";
									return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
								}
								else {
									aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "asse_strada";
									// Code 168 is valid at both scales, so these axis subclasses
									// always return true.
									return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
								}
							case "AC":
								//asse_strada in costruzione
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "asse_strada_in_costruzione";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
							case "AT":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "asse_viadotto_autostrada";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
							case "AV":
								//asse_viadotto_strada
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "asse_viadotto_strada";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
							case "AF":
								//asse_viadotto_ferroviario
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "asse_viadotto_ferroviario";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
							case "AG":
								//asse_galleria_autostrada
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "asse_galleria_autostrada";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
							case "AD":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "asse_galleria_strada";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
							case "AA":
								//asse_autostrada
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "asse_autostrada";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 168);
						}
					}
					else {
						switch (sottocl) {
							case "MU":
								// mulattiera
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "mulattiera";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 34);
							case "SP":
								//strada_principale_bordo
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "strada_principale_bordo";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
							case "ST":
								//strada_secondaria_bordo
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "strada_secondaria_bordo";

								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 97);
								}
							case "ME":
								//spartitraffico_o_mezzeria
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "spartitraffico_o_mezzeria";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
								}
							case "CA":
								//rotabile_sterrata_bordo
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "rotabile_sterrata_bordo";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 44);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 110);
								}
							case "DS":
								//viadotto_autostrada
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "viadotto_autostrada";
								// DS, VS and VE all use code 125, accepted only outside 5000.
								return param_codLin(ref aLayInfo.gDescrTratteggio, 125);
							case "VS":
								//viadotto_strada
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "viadotto_strada";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 125);
							case "VE":
								//viadotto_ferrovia
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "viadotto_ferrovia";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 125);
							case "CM":
								//rotabile_sterrata_muro
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "rotabile_sterrata_muro";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 24);
							case "SE":
								//sentiero
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sentiero";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 43);
							case "MS":
								// mulattiera_sentiero
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "mulattiera_sentiero";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 113);
							case "SO":
								//cantiere_strada_bordo
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cantiere_strada_bordo";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 45);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 111);
								}
							case "MA":
								// marciapiede
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "marciapiede";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 3);
							case "PO":
								// ponte_viadotto
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Ponte_Viadotto";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							case "PA":
								// passerella
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "passerella";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							case "FO":
								// ferrovia
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Ferrovia";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 42);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 99);
								}
							case "FC":
								//ferrov_cantiere
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ferrov_cantiere";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 7);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 38);
								}
							case "FD":
								//ferrov_disarmo
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ferrov_disarmo";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 8);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 112);
								}
							case "SF":
								//ferrov_bordo_sede
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ferrov_bordo_sede";
								// Code 5 at both scales, followed by the same shared-descriptor
								// width write.
								result = param_codLin(ref aLayInfo.gDescrTratteggio, 5);
								aLayInfo.gDescrTratteggio.gLin_dWid = 0.13 * FlagsConversione.gdPltScala;
								return result;
							case "TR":
								// tram_ferrov_scart_rid
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Tram_Ferrov_scart_rid";
								if (FlagsConversione.gb5000) {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 29);
								}
								else {
									return param_codLin(ref aLayInfo.gDescrTratteggio, 124);
								}
							case "TC":
								// tram_cremagliera_funicolare
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Tram_cremagliera_Funicolare";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 30);
							case "BS":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "banchina_ferrov";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
							case "IG":
								//imbocco_galleria
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "imbocco_galleria";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
							case "SI":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sentiero_CAI";
								// gcolore is fixed at 1 instead of the class color read at the
								// top.
								aLayInfo.gcolore = 1;
								return param_codLin(ref aLayInfo.gDescrTratteggio, 41);
							case "TO":
								//tombino
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "tombino";
								return param_codLin(ref aLayInfo.gDescrTratteggio, 1);
						}
					}

					break;
				case 6:
					switch (sottocl) {
						case "OL":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "oleodotto";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 47);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 150);
							}
						case "MS":
							//metanodotto
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "metanodotto";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 23);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 126);
							}
						case "LE":
							//linea_elettrica
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "elettrodotto";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 40);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 96);
							}
						case "TC":
							//teleferica
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "teleferica";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 35);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 127);
							}
						case "FS":
							//linea_di_funivia_seggiovia
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "impianto_risalta_a_fune";
							// The only line subclass for which bHasBlock is set true; param_linee
							// never clears it. 36 at 5000 and 78 elsewhere, each accepted at its
							// own scale.
							aLayInfo.bHasBlock = true;
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 36);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 78);
							}
						case "IS":
							//linea_imbocco_galleria
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "imbocco_galleria_opere";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 40);

						case "GR":
							// linea_galleria
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "galleria_opere";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 51);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 101);
							}
						case "CF":
							//condotta_forzata
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "condotta_forzata";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 49);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 106);
							}
						case "SC":
							//pista_sci
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "pista_sci";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 37);
					}

					break;
				case 7:
					//muri
					switch (sottocl) {
						case "MD":
							//muro_muratura
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "muro_muratura";
							if (FlagsConversione.gb5000) {
								// 16 or 128, 17 or 129, and 15 or 130 are each accepted at the
								// scale that selects them.
								return param_codLin(ref aLayInfo.gDescrTratteggio, 16);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 128);
							}
						case "SC":
							//muro_secco
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "muro_secco";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 17);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 129);
							}
						case "MS":
							// muro_sostegno
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "muro_sostegno";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 15);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 130);
							}
						case "SE":
							//elemento_divisorio
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "elemento_divisorio";
							// Codes 19 and 18 are accepted only at 5000, and 131 only outside it.
							return param_codLin(ref aLayInfo.gDescrTratteggio, 19);
						case "SI":
							// siepe
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "siepe";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 18);
						case "RE":
							//recinzione
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "recinzione";
							return param_codLin(ref aLayInfo.gDescrTratteggio, 131);
					}

					break;
				case 8:
					//limiti
					switch (sottocl) {
						case "LC":
							//limiti municipali
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Comune";
							// Each limit pairs a 5000 code with its counterpart for the other
							// scale, and all are accepted where chosen: 38 at both scales, 122, 25
							// with 61, 32 with 71, and 31 with 70.
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 38);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 122);
							}
						case "LP":
							// limiti di provincia
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Provincia";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 25);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 61);
							}
						case "LR":
							// limiti di regione
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Regione";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 32);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 71);
							}
						case "LS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "Stato";
							if (FlagsConversione.gb5000) {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 31);
							}
							else {
								return param_codLin(ref aLayInfo.gDescrTratteggio, 70);
							}
					}

					break;
			}

			// Fallback line type 40, whose result is not used. The method returns the still-false
			// result, so an unmatched line reports failure even though a descriptor is set, and an
			// entry that already held a descriptor keeps it.
			param_codLin(ref aLayInfo.gDescrTratteggio, 40);
			return result;
		}

        internal static void param_punti(ref tRepertorioLayerEntry aLayInfo, int classe, string sottocl)
		{
			aLayInfo.gcolore = Colors.gColoriAcadClassi[classe];
			aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix ?? "";
			// A block is assumed until a case below clears it.
			aLayInfo.bHasBlock = true;
			// With descriptive layer names off, the method stops here: every point layer keeps the
			// bare prefix and bHasBlock true, whatever its class, including classes 7 and 10.
			if (!FlagsConversione.gbOpt_LayerDescrittivi) {
				return;
			}

			switch (classe) {
				case 1:
					//orografia
					switch (sottocl) {
						case "DE":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "depressione";
							break;
						case "GO":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grotta";
							if (FlagsConversione.gb5000) {
								// At 5000 a suffix is appended to the name just built.
								aLayInfo.gstrCurLayerDescr = aLayInfo.gstrCurLayerDescr + "_in_versante";
							}
							break;
						case "GV":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "grotta_ingresso_in_piano";
							break;
						case "PQ":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "punto_quotato_fotogrammetrico";
							break;
						case "AU":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "quota_ausiliaria";
							break;
						default:
							// Any orography subclass not listed has no block.
							aLayInfo.bHasBlock = false;
							break;
					}

					break;
				case 2:
					//idrografia
					switch (sottocl) {
						case "VC":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vasca_piscina_abbeveratoio";
							break;
						case "FO":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "fontana";
							break;
						case "SO":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sorgente_perenne";
							break;
						case "PO":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "pozzo";
							break;
						case "PL":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "palude";
							break;
						case "FA":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "direzione_acque_freccia";
							break;
						case "NA":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "canale_navigabile";
							break;
						case "BR":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "briccola";
							break;
						case "BO":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "fanale_boa_luninosa";
							break;
						case "ID":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "idrovora";
							break;
						case "SE":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "serbatoio_torre_piezom";
							break;
						case "NI":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_idrografico";
							break;
						default:
							aLayInfo.bHasBlock = false;
							break;
					}

					break;
				case 3:
					//vegetazione
					switch (sottocl) {
						// These cases return instead of break; nothing follows the switch, so the
						// effect is the same.
						case "AL":
							//Albero
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "albero_isolato";
							return;
						case "VT":
							//Vite
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vite";
							return;
						case "LA":
							//Latifoglia
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "latifoglia";
							return;
						case "LR":
							//Larice
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "larice";
							return;
						case "CE":
							//Ceduo
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ceduo";
							return;
						case "PP":
							//Pioppo
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "pioppo";
							return;
						case "OL":
							//Olivo
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "olivo";
							return;
						case "FT":
							//Frutteto
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "frutteto";
							return;
						case "CP":
							//Cespuglio
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cespuglio";
							return;
						case "AB":
							//Abete
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "abete";
							return;
						case "PM":
							//Pino mugo
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "pino_mugo";
							return;
						case "FG":
							//Faggio
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "faggio";
							return;
						case "PN":
							//Pino
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "pino";
							return;
						case "CO":
							//Conifera
							if (FlagsConversione.gb5000) {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "pino_conifera";
							}
							else {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "abete_conifera";
							}

							return;
						case "PS":
							//Prato
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "prato_pascolo_magredo";
							return;
						case "CA":
							//Canneto
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "canneto";
							return;
						case "RS":
							//Risaia
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "risaia";
							return;
						default:
							aLayInfo.bHasBlock = false;
							break;
					}

					break;
				case 4:
					//edificato
					switch (sottocl) {
						case "CF":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ciminiera_forno";
							return;
						case "SS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "silo";
							return;
						case "MT":
						case "MO":
							//Monumento
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "monumento";
							return;
						case "CI":
							//cippo
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cippo";
							return;
						case "CR":
							// Same subclass code, different layer name per scale; CC below works
							// the same way.
							if (FlagsConversione.gb5000) {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "croce_isolata";
							}
							else {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "campo_calcio_rugby";
							}

							return;
						case "TA":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "tabernacolo";
							return;
						case "MS":
							//municipio
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sede_comunale";
							return;
						case "CM":
							//cimitero
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cimitero";
							return;
						case "CE":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cimitero_piccolo";
							return;
						case "SR":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "stazione_rifornimento";
							return;
						case "SF":
							//stazione_ferroviaria
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "stazione_ferroviaria";
							return;
						case "CP":
							//campeggio
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "campeggio";
							return;
						case "QG":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "quota_gronda";
							return;
						case "QP":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "quota_piede";
							return;
						case "CC":
							if (FlagsConversione.gb5000) {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "croce_chiesa";
							}
							else {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "edificio_culto";
							}

							return;
						case "FA":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "faro";
							return;
						case "AR":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "resto_archeologico";
							return;
						case "SA":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "saetta";
							return;
						case "SI":
							//serbatoio_raffinerie
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "serbatoio_raffinerie";
							return;
						case "EP":
							//eliporto
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "eliporto";
							return;
						case "AS":
							//aviosuperficie
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "aviosuperficie";
							return;
						default:
							aLayInfo.bHasBlock = false;
							break;
					}

					break;
				case 5:
					//viabilita
					if (FlagsConversione.gb5000) {
						switch (sottocl) {
							case "CI":
								//Cippo chilometrico
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cippo_chilometrico";
								break;
							case "PV":
								//passo_valico
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "passo_valico";
								break;
							case "IS":
								//sentiero_inizio
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sentiero_inizio";
								break;
							case "FS":
								//sentiero_fine
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sentiero_fine";
								break;
							case "NL":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_stradale_complanare";
								break;
							case "NS":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_stradale_ponte_q_sup";
								break;
							case "NI":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_stradale_ponte_q_inf";
								break;
							case "FL":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_ferroviario_complanare";
								break;
							case "FP":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_ferroviario_ponte_quota_sup";
								break;
							case "FI":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_ferroviario_ponte_quota_inf";
								break;
							case "FT":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_ferroviario_testa";
								break;
							case "FE":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nodo_ferroviario_stazione";
								break;
							default:
								aLayInfo.bHasBlock = false;
								break;
						}
					}
					else {
						switch (sottocl) {
							case "PO":
								// PO and PN get the same name.
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ponte_strada_ferrov";
								break;
							case "PN":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ponte_strada_ferrov";
								break;
							case "PC":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ponte_str_sterrata_pedanca";
								break;
							case "IG":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "imbocco_galleria";
								break;
							case "PV":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "passo_valico";
								break;
							case "SA":
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "aeroporto";
								break;
							default:
								aLayInfo.bHasBlock = false;
								break;
						}
					}

					break;
				case 6:
					//rete e imp
					switch (sottocl) {
						case "TE":
							//traliccio
							if (FlagsConversione.gb5000) {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "traliccio";
							}
							else {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "traliccio_elettr";
							}
							break;
						case "AN":
							//palo_antenna
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "antenna_telecomunicazioni";
							break;
						case "EN":
							//energia
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "imp_serv_reti_energetiche";
							break;
						case "TA":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "trasformatore_aereo";
							break;
						case "PL":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "palo_elettric_pilone";
							break;
						case "TR":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "traliccio_pilone";
							break;
						case "IS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "imbocco_gall_opere_viarie";
							break;
						case "PS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "pista_sci";
							break;
						default:
							aLayInfo.bHasBlock = false;
							break;
					}

					break;
				case 7:
					//muri
					aLayInfo.bHasBlock = false;
					break;
				case 8:
					//limiti
					switch (sottocl) {
						case "CC":
							//cippo_confine_di_stato
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "cippo_di_Stato";
							break;
						default:
							aLayInfo.bHasBlock = false;
							break;
					}

					break;
				case 9:
					//punti geodetici
					switch (sottocl) {
						case "RR":
							//vertice_ordine_raffittimento
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "punto_geod_raffittimento";
							break;
						case "CA":
							//caposaldo_livellazione
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "livellazione_caposaldo";
							break;
						case "GM":
							//vertice_ordine_generico
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vert_geodetico";
							break;
						case "G4":
							//vertice_ordine4
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vert_geod_4ord";
							break;
						case "G3":
							//vertice_ordine3
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vert_geod_3ord";
							break;
						case "G2":
							//vertice_ordine2
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vert_geod_2ord";
							break;
						case "G1":
							//vertice_ordine1
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "vert_geod_1ord";
							break;
						case "FI":
							//fiduciale
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "fiduciale_derivato";
							break;
						case "FF":
							//fotogrammetrici di legame
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "fotogramm_legame";
							break;
						case "PA":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "fotogramm_appoggio";
							break;
						// A subclass string made of digits, matched as text like the others.
						case "95":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "punto_rete_IGM95";
							break;
						default:
							aLayInfo.bHasBlock = false;
							break;
					}

					break;
				case 10:
					//testi
					aLayInfo.bHasBlock = false;
					break;
				// Classes without a case, like 10 above, have no block.
				default:
					aLayInfo.bHasBlock = false;
					break;
			}
		}

        internal static void param_testi(ref tRepertorioLayerEntry aLayInfo, int classe, string sottocl)
		{
			// Texts never use a block. The defaults here stand for any class or subclass not
			// listed: style STANDARD and height 1.3 × gdScala, 6.5 with gdScala = 5.
			aLayInfo.bHasBlock = false;
			aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix ?? "";
			aLayInfo.gText_strStyle = "STANDARD";
			aLayInfo.gText_dh = 1.3 * FlagsConversione.gdScala;
			// default
			aLayInfo.gcolore = Colors.gColoriAcadClassi[classe];
			// baseStyle is CTRN at 5000 and CTRN1 elsewhere. Only some subclasses use it; the rest
			// assign the literal CTRN and keep it at both scales.
			string baseStyle = "CTRN";
			if (!FlagsConversione.gb5000) {
				baseStyle += "1";
			}
			switch (classe) {
				case 1:
					//orografia
					switch (sottocl) {
						case "OP":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "orografia_principale";
							// Heights are multiples of gdScala and are larger at 5000 for most
							// subclasses; here 3 × gdScala at 5000 against 2.5 elsewhere, 15 and
							// 12.5 with gdScala = 5.
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 2.5 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 3 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "OS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "orografia_secondaria";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 1.9 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 2.5 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "DO":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "orografia_minore";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 1.3 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 1.8 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "VD":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "curva_direttrice";
							// Same height at both scales.
							aLayInfo.gText_dh = 1.3 * FlagsConversione.gdScala;
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "VP":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "punto_quotato";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 1.0 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 1.3 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = "CTRN";
							break;
					}

					break;
				case 2:
					//idrografia
					switch (sottocl) {
						case "TP":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "idrografia_principale";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 3 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 3.5 * FlagsConversione.gdScala;
							}
							// The idrografia names use baseStyle, so their style changes with the
							// scale.
							aLayInfo.gText_strStyle = baseStyle;
							break;
						case "TS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "idrografia_secondaria";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 2.1 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 2.5 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = baseStyle;
							break;
						case "TT":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "idrografia_minore";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 1.5 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 1.8 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = baseStyle;
							break;
						case "TI":
							// Same description as TS but with the literal CTRN style and height
							// 1.5 × gdScala at both scales.
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "idrografia_secondaria";
							aLayInfo.gText_dh = 1.5 * FlagsConversione.gdScala;
							aLayInfo.gText_strStyle = "CTRN";
							break;
					}

					break;
				case 4:
					//edificato
					switch (sottocl) {
						case "TC":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "capoluogo_provincia";
							// The largest height in the method, 4.5 × gdScala, the same at both
							// scales.
							aLayInfo.gText_dh = 4.5 * FlagsConversione.gdScala;
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "CL":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "capoluogo";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 3.1 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 3.5 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "CN":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "centro_abitato";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 2.3 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 2.5 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "EF":
							// Description and style depend on the scale; the height 1.8 × gdScala
							// is set after the branch and applies to both.
							if (!FlagsConversione.gb5000) {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "edificato_sparso";
								aLayInfo.gText_strStyle = baseStyle;
							}
							else {
								aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "edificio";
								aLayInfo.gText_strStyle = "CTRN";
							}
							aLayInfo.gText_dh = 1.8 * FlagsConversione.gdScala;
							break;
						case "NA":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "nucleo_abitato";
							aLayInfo.gText_dh = 1.8 * FlagsConversione.gdScala;
							aLayInfo.gText_strStyle = "CTRN";
							break;
					}

					break;
				case 5:
					//viabilità
					switch (sottocl) {
						case "VI":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "viabilita";
							aLayInfo.gText_dh = 1.5 * FlagsConversione.gdScala;
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "FE":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "ferrovie";
							aLayInfo.gText_dh = 1.5 * FlagsConversione.gdScala;
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "TS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sentiero_toponomastica";
							aLayInfo.gText_dh = 1.5 * FlagsConversione.gdScala;
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "SS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "sentiero_toponomastica_servizio";
							aLayInfo.gText_dh = 1.8 * FlagsConversione.gdScala;
							// The only viabilita text that uses baseStyle.
							aLayInfo.gText_strStyle = baseStyle;
							break;
					}

					break;
				case 6:
					//rete e impianti
					switch (sottocl) {
						case "SP":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "reti_e_impianti_principali";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 1.4 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 1.8 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = "CTRN";
							break;
						case "SS":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "reti_e_impianti_secondari";
							if (!FlagsConversione.gb5000) {
								aLayInfo.gText_dh = 1.1 * FlagsConversione.gdScala;
							}
							else {
								aLayInfo.gText_dh = 1.5 * FlagsConversione.gdScala;
							}
							aLayInfo.gText_strStyle = "CTRN";
							break;
					}

					break;
				case 9:
					switch (sottocl) {
						// The only text subclass handled for class 9; every other class-9 subclass
						// keeps the defaults.
						case "PN":
							aLayInfo.gstrCurLayerDescr = FlagsConversione.LayInfoPrefix + "quota_punto_noto";
							aLayInfo.gText_dh = 1.8 * FlagsConversione.gdScala;
							aLayInfo.gText_strStyle = "CTRN";
							break;
					}

					break;
			}
		}
	}
}
