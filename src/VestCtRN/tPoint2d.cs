namespace VestCtRN
{
	/// <summary>
	/// Structure generale point 2d
	/// </summary>
	class tPoint2d
	{
		/// <summary>
		/// Both coordinates start at 0.0, since the constructor assigns nothing.
		/// </summary>
		internal double X;
		internal double Y;

		/// <summary>
		/// constructeur
		/// </summary>	
		public tPoint2d ()
 		{}
	} // class tPoint2d
}// namespace VestCtRN
