/*
 * Describes one repertory layer: its type, class, name, fill and hatch settings, solid colour and
 * text style, plus one update record per update code. addAggiornamento_IfMissing creates these
 * records on demand and keeps them sorted by code. For each state of a code, the first layer set
 * given is kept, and later calls for that same code and state leave it unchanged.
 */
using System.Windows.Forms ;
using System.Xml.Serialization ;
using System.Collections ;

namespace VestCtRN
{
	internal class tRepertorioLayerEntry
	{

		internal char tipo ;
		internal int classe ;
		internal string subClasse ;
		internal string nome ;
		internal string gstrCurLayerDescr ;

		internal bool bHasBlock ;

		// R1
		private Pat _Pat ;
		internal int gcolore ;
		internal descrTratteggio gDescrTratteggio ;
		internal int gArea_iBoxTipo ;
		internal int gArea_iBoxPos ;
		internal double gArea_dBoxPasso ;
		internal double gArea_dDistLinee ;
		internal double gArea_dBoxWid ;
		internal double gArea_dBoxHei ;
		internal double gArea_ofsPari ;
		internal double gArea_angolo ;
		internal int gArea_roccia ;
		internal double gArea_PatAngolo ;	// facoltativa
		internal double gArea_dLinWid ;
		internal gc_tratt_flag gArea_flagLinOrto ;
		internal gc_tratt_ang_flag gArea_flagAngolo ;

		internal string _nomeLayerBlocco ;

		// R1a

		internal int gArea_PatIndInd = -1 ;	// facoltativo io non c'ho messo tutte le def
		internal double gArea_PatScala = 1d ;	// facoltativa
		internal double gAreaPointThickness = 1d ;	// facoltativa



		// R2
		internal int gcoloreSolid = 8 ;		// facoltativa


		// R3
		internal string gText_strStyle="CTRN1";
		internal double gText_dh=1.3;



		/// <summary>
		/// Created only by the first addAggiornamento_IfMissing call, so it is null until then;
		/// nAggiornamenti and Aggiornamenti check for this, but Aggiornamento does not.
		/// </summary>
		private System.Collections.Generic.SortedDictionary<string, tAggiornamento> _Aggiornamenti ;

		internal int nAggiornamenti
		{
			get
			{
				if( _Aggiornamenti == null ) return 0 ;
				else return _Aggiornamenti.Count ;
			}
		}

		[ XmlIgnore ]
		internal System.Collections.ICollection Aggiornamenti
		{
			get
			{
				if( _Aggiornamenti == null ) return null ;
				else return _Aggiornamenti.Values ;
			}
		}

		internal tAggiornamento Aggiornamento( string asAggiornamento )
		{
			// A code that was never added throws KeyNotFoundException instead of returning null.
			return _Aggiornamenti[ asAggiornamento ] ;
		}

		internal void addAggiornamento_IfMissing( tLayerInfo atli, char acStatoAgg )
		{
			if( _Aggiornamenti == null )
			{
				_Aggiornamenti = new System.Collections.Generic.SortedDictionary<string, tAggiornamento>() ;
			}

			tAggiornamento lagg = null ;
			// The indexer throws for an unknown code; catching it leaves lagg null, so a new
			// record is created below.
			try
			{
				lagg = _Aggiornamenti[ atli.aggiornamento ] ;
			}
			catch
			{
			}
			if( lagg == null )
			{
				lagg = new tAggiornamento() ;
				lagg.aggiornamento = atli.aggiornamento ;
				_Aggiornamenti.Add( atli.aggiornamento, lagg ) ;
			}

			// in ogni caso inserisco eventuali informazioni integrative
			bool lbFound = false ;
			// Each state letter picks its eAggiornamentoStato slot, and a slot that is already
			// filled is kept: if code A gets set X and then set Y for state 'M', the slot keeps X.
			switch( acStatoAgg )
			{
				case 'N' :
				{
					if( lagg.getLayers( eAggiornamentoStato.eN ) != null ) break ;
					lagg.setLayers( eAggiornamentoStato.eN, atli.layerLayers ) ;
					lbFound = true ;
					break ;
				}
				case '0' :
				{
					if( lagg.getLayers( eAggiornamentoStato.e0 ) != null ) break ;
					lagg.setLayers( eAggiornamentoStato.e0, atli.layerLayers ) ;
					lbFound = true ;
					break ;
				}
				case 'M' :
				{
					if( lagg.getLayers( eAggiornamentoStato.eM ) != null ) break ;
					lagg.setLayers( eAggiornamentoStato.eM, atli.layerLayers ) ;
					lbFound = true ;
					break ;
				}
				case 'C' :
				{
					if( lagg.getLayers( eAggiornamentoStato.eC ) != null ) break ;
					lagg.setLayers( eAggiornamentoStato.eC, atli.layerLayers ) ;
					lbFound = true ;
					break ;
				}
				case 'V' :
				{
					if( lagg.getLayers( eAggiornamentoStato.eV ) != null ) break ;
					lagg.setLayers( eAggiornamentoStato.eV, atli.layerLayers ) ;
					lbFound = true ;
					break ;
				}
				default :
				{
					// A record for a new code was already added above, so it stays in the
					// dictionary even though this state is rejected.
					string lsMsg = "errore layer \r\n" + nome + "\r\nflag stato aggiornamento non riconosciuto : " + acStatoAgg ;
					throw new VestCNWarning( lsMsg ) ;
				}
			}
		}
	}
}
