namespace VestCtRN
{
	internal static class Colors
	{
		/// <summary>
		/// colore AutoCAD dei layer di ogni classe CTRN (indice = classe 0-9):
		/// orografia, idrografia, vegetazione, edificato, viabilita', reti e impianti, muri, limiti, punti geodetici
		/// </summary>
		internal static int[] gColoriAcadClassi = new int[] { 7, 32, 5, 3, 7, 1, 6, 8, 2, 4 };
	}
}
