using System;
using System.Collections;
using System.Collections.Generic;
using Alachisoft.GardaRia.Config.Dom;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
	/// <summary>
	/// Picks the classes, and the attributes of each, to index for queries: the attribute
	/// browser, with its choice given as query-index classes.
	/// </summary>
	internal class DlgQueryIndexes : AttributeBrowser
	{
		/// <summary>
		/// One class per ticked class, with its ticked attributes; empty after Cancel.
		/// </summary>
		public new List<Class> SelectedTypes
		{
			get
			{
				List<Class> classes = new List<Class>();
				foreach (DictionaryEntry entry in base.SelectedTypes)
				{
					Data.TypeInfo type = (Data.TypeInfo)entry.Value;
					Class cls = new Class();
					cls.Name = type.TypeName;
					if (type.SelectedAttributes != null)
					{
						foreach (string name in type.SelectedAttributes)
						{
							Attrib attrib = new Attrib();
							attrib.Name = name;
							cls.AttributesTable.Add(name, attrib);
						}
					}
					classes.Add(cls);
				}
				return classes;
			}
		}
	}
}
