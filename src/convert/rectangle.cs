namespace VestCtRN
{
    /// <summary>
    /// rettangolo di ingombro (estensione della regione, finestra del disegno)
    /// </summary>
    internal class rectangle
    {
        internal double minx;
        internal double miny;
        internal double maxx;
        internal double maxy;

        internal double medx() { return (minx + maxx) / 2.0; }
        internal double medy() { return (miny + maxy) / 2.0; }
        internal double w() { return maxx - minx; }
        internal double h() { return maxy - miny; }
    }
}
