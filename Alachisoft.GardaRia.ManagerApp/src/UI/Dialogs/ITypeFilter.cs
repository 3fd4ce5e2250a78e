using System;
using System.Reflection;

using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.Data;
#if !PocketPC
using System.Windows.Forms;
using System.Drawing.Design;
using Alachisoft.GardaRia.ManagerApp.UI.Controls;
#else
#endif

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    /// <summary>
    /// Type filtering interface
    /// </summary>
    internal interface ITypeFilter
    {
        bool FilterType(Alachisoft.GardaRia.ManagerApp.Data.TypeInfo type);
    }
}
