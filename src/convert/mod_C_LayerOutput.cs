/*
 * Derives the set of DXF layer names for one input layer. The tLayerLayers constructor links
 * itself back into the given tLayerInfo and fetches the layer's repertory entry from the DXF
 * writer. It queues the block name when the entry has a block, then assigns layerOutput. That
 * setter builds the output, "portante", X and "strane" names from the shared FlagsConversione
 * options. tConversioneFileResult carries the outcome counts for one converted file.
 */
using System;

using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace VestCtRN
{
    internal class tLayerLayers
    {
        internal bool bImpostato;
        string _layerOutput;
        string _layerPrimoImpianto;
        string _layerX;
        string _layerStrane;
        string _layerPortante;
        string _nomeBlocco;
        tRepertorioLayerEntry _repertorioLayerEntry;
        /// <summary>
        /// Shallow copy: the clone shares the same repertory entry object, while its name strings
        /// can later be reassigned separately.
        /// </summary>
        internal tLayerLayers Clone()
        {
            return (tLayerLayers)this.MemberwiseClone();
        }

        /// <summary>
        /// Keeps at most 31 characters despite the name, so a 40-character name becomes its first
        /// 31. A null argument throws on Length.
        /// </summary>
        internal static void trimTo32char(ref string aLayerName)
        {
            if (aLayerName.Length > 31)
                aLayerName = aLayerName.Substring(0, 31);
        }

        /// <summary>
        /// _repertorioLayerEntry must be set before layerOutput is assigned, because the setter
        /// reads its gstrCurLayerDescr when descriptive layers are on. The Contains check keeps
        /// each block name at most once in the writer's queue.
        /// </summary>
        internal tLayerLayers(DXF_writer aDXF_writer, tLayerInfo aLayInfo)
        {
            aLayInfo.layerLayers=this;

            _repertorioLayerEntry = aDXF_writer.gRepertorioLayGet(aLayInfo,true);
            this._layerPrimoImpianto = aLayInfo.layerBase;
            if (_repertorioLayerEntry.bHasBlock)
            {
                this._nomeBlocco = aLayInfo.layerBase; 
                if (!aDXF_writer._usedBlocks.Contains(_nomeBlocco))
                    aDXF_writer._usedBlocks.Enqueue(_nomeBlocco);
            }
            
            // Goes through the property setter, which also fills in the portante, X and strane
            // names.
            layerOutput = aLayInfo.layer;
            if (FlagsConversione.gbOpt_LayerDescrittivi)
            {
                _layerPrimoImpianto = _layerPrimoImpianto + "_" + _repertorioLayerEntry.gstrCurLayerDescr;
                trimTo32char(ref _layerPrimoImpianto);
            }
        }


        internal string layerOutput
        {
            get { return _layerOutput; }
            // Example with descriptive layers on, value "A1" and description "STRADA": portante
            // becomes "A1_portante_STRADA" and output "A1_STRADA". With gbOpt_NoLayerX off, X
            // becomes "XA1_STRADA". The X name is built from the already suffixed output.
            set
            {
                _layerOutput = value;
                if (FlagsConversione.gbOpt_LayerDescrittivi)
                {
                _layerPortante = this._layerOutput + "_portante_" + _repertorioLayerEntry.gstrCurLayerDescr;
                trimTo32char(ref _layerPortante);
                _layerOutput = _layerOutput + "_" + _repertorioLayerEntry.gstrCurLayerDescr;
                trimTo32char(ref _layerOutput);
                }
                else 
                {
                _layerPortante = this._layerOutput + "_portante";
                }
                if (FlagsConversione.gbOpt_NoLayerX)
                    _layerX = _layerOutput;
                else
                    _layerX = "X" + _layerOutput;
                trimTo32char(ref _layerX);
                // Always carries the X prefix, even when gbOpt_NoLayerX makes layerX equal to the
                // output name.
                _layerStrane = "X" + _layerOutput; 
                trimTo32char(ref _layerStrane);
            }
        }
        internal string layerPrimoImpianto
        {
            get { return _layerPrimoImpianto; }
        }
        internal string layerX
        {
            get { return _layerX; }
        }
        internal string layerStrane
        {
            get { return _layerStrane; }
        }
        internal string layerPortante
        {
            get { return _layerPortante; }
        }
        internal string nomeBlocco
        {
            get { return _nomeBlocco; }
        }
        internal tRepertorioLayerEntry repertorioLayerEntry
        {
            get { return _repertorioLayerEntry; }
        }

    }
    /// <summary>
    /// layerLayers is filled in by the tLayerLayers constructor, which stores itself there.
    /// </summary>
    internal class tLayerInfo {
        internal string layer;
        internal string layerBase;
        internal string layerIn;
        internal tRepertorioLayerEntry repertorioLayerEntry;
        internal char tipo;
        internal int classe;
        internal string subClasse;
        internal string hashKey;
        internal string aggiornamento; //valore di aggiornamento legenda
        internal char flagAggiornamento;// indica come si comporta il codice da aggiornare
        internal tLayerLayers layerLayers;
    }
    internal class tConversioneFileResult
    {
        internal string fileName;
        internal eConversioneResult result;
        internal int numWarnings;
        internal int numFCN_righeLette;

    }
}
