/*
 * Builds the output paths for DXF results and their log, either one DXF file or four files tagged
 * A, L, P and T, chosen by FlagsConversione.gbSeparaDXFALPT. The constructor forms names from root
 * and suffix, setupPath then prefixes the output folder and checks it by writing the current log
 * there, and Exists reports whether any target DXF is already present. Each method reads the flag
 * again, so it must keep the same value between these calls. Failures are appended to
 * Global.strErrLog.
 */
using System;
using System.Windows.Forms ;
using System.IO ;


namespace VestCtRN
{
	internal class OutputDXFFilePathname
	{

		internal const string lsDbgStepVerifFolderWritable = "verifica che la cartella di output sia scrivibile" ;

		internal OutputDXFFilePathname( string aPathNameRoot, string asSuffisso )
		{
			// The suffix counts only if it has non-blank characters, so "  " gives false.
			_bBaseDistinta = asSuffisso != null && asSuffisso.Trim() != "" ;
			if( ! FlagsConversione.gbSeparaDXFALPT )
			{
				logPathName    = aPathNameRoot + asSuffisso + ".log" ;
				pathName_singolo  = aPathNameRoot + asSuffisso + ".dxf" ;
				logDescr = pathName_singolo ;
			}
			else
			{
				logPathName    = aPathNameRoot + asSuffisso + ".log" ;
				// With root "prog" and suffix "01" this gives "prog_A_01.dxf", while the log stays
				// "prog01.log".
				pathName_A = aPathNameRoot + "_A_" + asSuffisso + ".dxf" ;
				pathName_L = aPathNameRoot + "_L_" + asSuffisso + ".dxf" ;
				pathName_P = aPathNameRoot + "_P_" + asSuffisso + ".dxf" ;
				pathName_T = aPathNameRoot + "_T_" + asSuffisso + ".dxf" ;
				// This is a display pattern for messages, not a real file path.
				logDescr = aPathNameRoot + "_[A|L|P|T]_.dxf" ;
			}
		}

		internal string outDir = "" ;

		/// <summary>
		/// Each call prefixes asPath again, so it should run only once per instance. It returns
		/// false if the folder is missing or the log cannot be written.
		/// </summary>
		internal bool setupPath( string asPath, string asErrMessageIncaseOfPathErr ) 
		{
			// asPath is joined with no separator, so it must already end with one for the files to
			// land inside the folder.
			logDescr = asPath + logDescr ;
			logPathName = asPath + logPathName ;
			outDir = asPath ;
			if( ! FlagsConversione.gbSeparaDXFALPT )
			{
				pathName_singolo = asPath + pathName_singolo ;
			}
			else
			{
				pathName_A = asPath + pathName_A ;
				pathName_L = asPath + pathName_L ;
				pathName_P = asPath + pathName_P ;
				pathName_T = asPath + pathName_T ;
			}

			// Passing true makes a failure show a message box that ends with
			// asErrMessageIncaseOfPathErr.
			if( ! tryWriteLog( asErrMessageIncaseOfPathErr, true ) )
			{
				return false ;
			}
			return true ;
		}

		/// <summary>
		/// In split mode it returns true as soon as any one of the four files exists.
		/// </summary>
		internal bool Exists()
		{
			// il percorso è esistente ?
			FileInfo lFile ;
			if( ! FlagsConversione.gbSeparaDXFALPT )
			{
				lFile = new FileInfo( pathName_singolo ) ;
				if( lFile.Exists) return true ;
			}
			else
			{
				lFile = new FileInfo( pathName_A ) ;
				if( lFile.Exists) return true ;
				lFile = new FileInfo( pathName_L ) ;
				if( lFile.Exists) return true ;
				lFile = new FileInfo( pathName_P ) ;
				if( lFile.Exists) return true ;
				lFile = new FileInfo( pathName_T ) ;
				if( lFile.Exists) return true ;
			}
			return false ;
		}

		internal bool bBaseDistinta
		{
			get
			{
				return _bBaseDistinta ;
			}
		}

		/// <summary>
		/// With abTesting false, nothing is shown. A note that the folder vanished or became
		/// unwritable during processing is added to both error logs instead.
		/// </summary>
		private bool tryWriteLog( string asExtraMessage, bool abTesting )
		{

			// verifico che la cartella di output
			// esista
			DirectoryInfo lDir = new DirectoryInfo( outDir ) ;
			if( ! lDir.Exists )
			{
				if( abTesting )
				{
				//se NO: messaggio errore ec.
					Global.strErrLog += "\r\nLa cartella di output " + outDir + "non esiste " ;
					MessageBox.Show( Global.gIWin32Window, "La cartella impostata per l'output non esiste !" + "\r\nSelezionare una cartella esistente" + asExtraMessage, "Errore cartella di output" ) ;
				}
				else
				{
					string lsMsg = "La cartella di output è stata cancellata durante le elaborazioni\r\n\t" + outDir ;
					Global.strErrLog += lsMsg ;
					Global.strErrLogFileSingolo += lsMsg ;
				}
				return false;
			}


			// se si, verifico che la 
			// cartella di output sia 
			// scrivibile tramite 
			// l'esecuzione dello stepLog
			bool writeOK = false ;
			try
			{
				// Saving the accumulated per-file log doubles as the write test. Both an exception
				// and a false return count as not writable.
				writeOK = Global.saveStringToPathName( Global.strErrLogFileSingolo, logPathName ) ;
			}
			catch( Exception exp )
			{
				Global.strErrLog += "\r\nimpossibile scrivere " + logPathName + "\r\n" + exp.Message ;
				writeOK = false ;
			}
			if( ! writeOK )
			{
				if( abTesting )
				{
					// se NO: errore e mesaggio ec
					MessageBox.Show( Global.gIWin32Window, "La cartella impostata per l'output non è scrivibile !" + "\r\nSelezionare una cartella abilitata alla scrittura" + asExtraMessage, "Errore cartella di output" ) ;
				}
				else
				{
					string lsMsg = "La cartella di output è stata resa non scrivibile durante le elaborazioni\r\n\t" + outDir ;
					Global.strErrLog += lsMsg ;
					Global.strErrLogFileSingolo += lsMsg ;
				}
				return false ;
			}
			return true ;
		}

		internal string logDescr ;
		internal string logPathName ;
		
		internal string pathName_singolo ;
		internal string pathName_A ;
		internal string pathName_L ;
		internal string pathName_P ;
		internal string pathName_T ;
	
		/// <summary>
		/// Set only in the constructor and read through bBaseDistinta.
		/// </summary>
		private bool _bBaseDistinta ;

	}
}
