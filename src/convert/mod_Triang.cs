/*
 * Fills a closed polygon by ear clipping: dxf_campituraPiena copies the vertices and finds the
 * winding sign, then removes one ear or collinear vertex per pass, writing each ear as a SOLID
 * through the DXF_writer given to the constructor, while contieneVertice rejects ears that enclose
 * another vertex.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using VestCtRN.Properties;

namespace VestCtRN
{
    class Triang
    {
        private const double cdTolleranza = 1e-6;
        private DXF_writer _DXF_writer;

        internal Triang(DXF_writer aDXF_writer)
        {
            _DXF_writer = aDXF_writer;
        }

        //triangola per orecchie il poligono ap[1..indLastVertice] (l'ultimo vertice ripete il primo, anche concavo)
        //e scrive un SOLID per triangolo; ritorna "" se fatto, altrimenti il motivo
        internal string dxf_campituraPiena(long indLastVertice, ref Geom.poligonale[] ap, string la, double z0, double Estrusione)
        {
            // Skips ap[0] and the closing vertex at indLastVertice, which repeats the first, so v
            // holds each corner once.
            List<Geom.poligonale> v = new List<Geom.poligonale>();
            for (long i = 1; i < indLastVertice; i++)
            {
                v.Add(ap[i]);
            }
            if (v.Count < 3)
            {
                return "meno di tre vertici";
            }
            // The sum of fan cross products from v[0] is twice the signed area; e.g. the square
            // (0,0),(1,0),(1,1),(0,1) gives 0+1+1+0=2, so verso becomes 1.
            double verso = 0;
            for (int i = 0; i < v.Count; i++)
            {
                verso += prodotto(v[0], v[i], v[(i + 1) % v.Count]);
            }
            verso = verso < 0 ? -1 : 1;
            while (v.Count >= 3)
            {
                int iOrecchio = -1;
                for (int i = 0; i < v.Count && iOrecchio < 0; i++)
                {
                    Geom.poligonale a = v[(i + v.Count - 1) % v.Count], b = v[i], c = v[(i + 1) % v.Count];
                    // Multiplying by verso makes a convex corner positive whichever way the
                    // polygon winds.
                    double d = verso * prodotto(a, b, c);
                    if (d <= cdTolleranza && d >= -cdTolleranza)
                    {//vertice allineato: si toglie senza triangolo
                        iOrecchio = i;
                    }
                    else if (d > 0 && !contieneVertice(v, a, b, c))
                    {
                        _DXF_writer.dxf_solido(la, a.X, a.Y, b.X, b.Y, c.X, c.Y, z0, Estrusione, 'A');
                        iOrecchio = i;
                    }
                }
                // No vertex was removable in a full pass; SOLIDs already written stay in the
                // output.
                if (iOrecchio < 0)
                {
                    return "triangolazione non riuscita con " + v.Count + " vertici residui";
                }
                v.RemoveAt(iOrecchio);
            }
            return "";
        }

        private static double prodotto(Geom.poligonale a, Geom.poligonale b, Geom.poligonale c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        //un altro vertice del poligono sta nel triangolo abc (o sul suo bordo)?
        private bool contieneVertice(List<Geom.poligonale> v, Geom.poligonale a, Geom.poligonale b, Geom.poligonale c)
        {
            // Uses the sign of abc itself so the inside test works for either winding; >= 0 counts
            // a point on an edge as inside.
            double verso = prodotto(a, b, c) < 0 ? -1 : 1;
            foreach (Geom.poligonale q in v)
            {
                if (q == a || q == b || q == c)
                    continue;
                if (verso * prodotto(a, b, q) >= 0 && verso * prodotto(b, c, q) >= 0 && verso * prodotto(c, a, q) >= 0)
                    return true;
            }
            return false;
        }
    }
}
