using System.Windows.Forms;
using VestCtRN.Properties;

namespace VestCtRN
{
    class Triang
    {
        internal string dxf_campituraPiena(long indLastVertice, ref Geom.poligonale[] ap, string la, double z0, double Estrusione)
        {
            return null;
        }
    }
}
