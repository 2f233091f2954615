/*
 * Holds a copy of the polyline information exposed through IPolyInfo, taken from another IPolyInfo
 * instance when the object is built. Every value except layerLayers can be changed afterwards
 * through its property, and those changes do not reach the source object.
 */
using VestCtRN;

namespace VestCtRN
{
    class PolyInfoToken: IPolyInfo
    {

        /// <summary>
        /// Assigns every backing field from the source's matching property, so the field
        /// initializers below are always replaced by the source's values.
        /// </summary>
        internal PolyInfoToken(IPolyInfo aCloneFrom)
        {
            _bHasVisible = aCloneFrom.bHasVisible;
            _iHasHidden = aCloneFrom.iHasHidden;
            _fQmin = aCloneFrom.fQmin;
            _fQmax = aCloneFrom.fQmax;
            _gPolyIsoleLast = aCloneFrom.iPolyIsoleLast;
            _bIsHoriz = aCloneFrom.bIsHoriz;
            _bIsClosed = aCloneFrom.bIsClosed;
            _iIsSpline = aCloneFrom.iIsSpline;
            _layerLayers = aCloneFrom.layerLayers;
        }

        private bool _bHasVisible = false;
        public bool bHasVisible { get { return _bHasVisible; }set { _bHasVisible = value; } }

        private int _iHasHidden = 0;

        public int iHasHidden {get{return _iHasHidden;} set { _iHasHidden = value; } }

        private double _fQmin = 99999;

        public double fQmin { get { return _fQmin; } set { _fQmin = value; } }

        private double _fQmax = -99999;
        public double fQmax { get { return _fQmax; } set { _fQmax = value; } }

        private bool _bIsHoriz = true;

        public bool bIsHoriz {get {return _bIsHoriz;} set { _bIsHoriz = value; } }

        private bool _bIsClosed = false;
        public bool bIsClosed { get { return _bIsClosed; } set { _bIsClosed = value; } }

        /// <summary>
        /// The field name differs from its property, but the constructor fills it from the source's
        /// iPolyIsoleLast.
        /// </summary>
        private int _gPolyIsoleLast = -1;
        public int iPolyIsoleLast { get { return _gPolyIsoleLast; } set { _gPolyIsoleLast = value;} }

        private enumSplineType _iIsSpline = enumSplineType.ciSplineNone;
        public enumSplineType iIsSpline { get { return _iIsSpline; }set{ _iIsSpline = value; } }

        /// <summary>
        /// The property has no setter, so this value can only be set by the constructor.
        /// </summary>
        private tLayerLayers _layerLayers;
        public tLayerLayers layerLayers { get { return _layerLayers; } }
    }
}
