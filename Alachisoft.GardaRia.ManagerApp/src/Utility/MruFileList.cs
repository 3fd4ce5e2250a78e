/*
 * Keeps up to four recent .ncproj project paths in a static table keyed "File1" to "File4", which
 * the static constructor loads once from the registry. SetMRUFile moves a path to File1 and writes
 * the whole table back. UpdateMRU drops paths whose files no longer exist and compacts the rest.
 * GetFile and GetFileList read the slots, and empty slots hold "".
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;


namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	/// <summary>
	/// MRU file list: holds the file with the recently used projects.
	/// </summary>
	internal class MruFileList
	{
		private const string REG_KEY = "Software\\Alachisoft\\GardaRia\\GardaRia Manager\\Recent Projects";
		private static Hashtable _mrufileHash;
		private static int _fileCount;
		static MruFileList()
		{
            _mrufileHash = new Hashtable();

			string strFile = null;
			IDictionaryEnumerator enumerator = _mrufileHash.GetEnumerator(); 
			int nCount=1;
			for(int i=1; i<=4; ++i)
			{
				strFile = null;
                strFile = (string)RegHelper.GetRegValue(REG_KEY, "File" + i, 0);
				if(strFile==null)
					strFile="";
				// ".ncproj" is 7 characters long, so a length of at least 8 requires a name before
				// the extension.
				if(!strFile.EndsWith(".ncproj") || strFile.Length<8)
					strFile="";
				if(strFile=="")
					continue;
				if(File.Exists(strFile))
				{
					// Existing files are packed into consecutive slots from File1, so a gap in the
					// registry never leaves an empty slot in the middle.
					_mrufileHash["File"+(nCount++)]=strFile;
					++_fileCount;
				}
			}
			for(int i=nCount; i<=4; i++)
				_mrufileHash["File"+i]="";
		}
		/// <summary>
		/// Registers the Most Recently used file in the registery
		/// </summary>
		public static void SetMRUFile(string file)
		{
			IDictionaryEnumerator enumHash = _mrufileHash.GetEnumerator();
			int nPos = 4;

			while (enumHash.MoveNext())
			{
				if(((string)enumHash.Value).ToLower()==file.ToLower())
				{
					string key = ((string)enumHash.Key);
					// Keys are "File" plus one digit, so character 4 is the slot number. When the
					// file is not found, nPos stays 4, so the fourth entry drops off.
					nPos = Convert.ToInt32(key[4] + "");
				}
			}

			if(file.EndsWith(".ncproj") && file.Length>=8)
			{
				string[] strFiles = GetFileList();
                // Shifts the slots before the old position down by one, then puts the file first.
                // For example, with A, B, C, D and C chosen (nPos 3), the list becomes C, A, B, D;
                // a new file E gives E, A, B, C.
                for (int i = 0; i < nPos - 1; i++)
                {
                    _mrufileHash["File" + (i + 2)] = strFiles[i];
                }
				_mrufileHash["File1"]=file;
			}

			RegHelper.SetRegValues(REG_KEY, _mrufileHash, 0);
		}
		/// <summary>
		/// Gives the total number of registered files represented by the registry
		/// </summary>
		public static int FileCount
		{
			get{ return _fileCount;} 
		}
		/// <summary>
		/// Gets the MRU file for the given file Index
		/// </summary>
		public static string GetFile(int fileIndex)
		{
			string strFile = null;
			if(fileIndex>0 && fileIndex<5)
			{
                strFile = (string)_mrufileHash["File" + fileIndex];
			}
			return strFile;
		}
		/// <summary>
		/// Returns string array of the total file paths which are useable
		/// ie. File exists in the registry
		/// </summary>
		public static string[] GetFileList()
		{
			string[] strFiles = new string[4];
            for (int i = 0; i < 4; i++)
            {
                strFiles[i] = (string)_mrufileHash["File" + (i + 1)];
            }
			return strFiles;
		}
		/// <summary>
		/// Removes the files which are not present from the registered keys
		/// </summary>
		public static void UpdateMRU()
		{
			int nPos = 1;
            // Writes only to slots at or before the one being read, so no unread entry is
            // overwritten; an empty path fails File.Exists and is skipped.
            for (int i = 1; i <= 4; i++)
            {
                string strFile = (string)_mrufileHash["File" + i];
				if(File.Exists(strFile))
				{
                    _mrufileHash["File" + (nPos++)] = strFile;
				}
			}
			_fileCount= nPos-1;
			for(int i=nPos; i<=4; i++)
                _mrufileHash["File" + i] = "";
		}
	}
}
