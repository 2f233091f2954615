using System.Windows.Forms ;

namespace VestCtRN
{
	internal class tAggiornamento
	{
		internal string aggiornamento ;

		// nelle versioni precedenti a 3.5 il COLLA veniva trattato come uno dei 
		// layers da considerare nello stato "NUOVO".
		// Nelle versioni successiv il colla viene trattato come layer descritto 
		// a parte e copiato in tutti gli elaborati esistenti a ogni cambio di 
		// grafico, indifferentemente dal suo stao.
		// per cui il layer COLLA non va più riportato alcun rapporto Aggiornamento->Stato
		internal tLayerLayers[] _layerLayers = new tLayerLayers[ 5 ] ;

		internal tAggiornamento()
		{
			_layerLayers[ 0 ] = null ;
			_layerLayers[ 1 ] = null ;
			_layerLayers[ 2 ] = null ;
			_layerLayers[ 3 ] = null ;
			_layerLayers[ 4 ] = null ;
		}

		internal tLayerLayers getLayers( eAggiornamentoStato aStatoAgg )
		{
			return _layerLayers[ (int) aStatoAgg ] ;
		}

		internal void setLayers( eAggiornamentoStato aStatoAgg, tLayerLayers aLayers )
		{
			_layerLayers[ (int) aStatoAgg ] = aLayers ;
		}
	}
}
