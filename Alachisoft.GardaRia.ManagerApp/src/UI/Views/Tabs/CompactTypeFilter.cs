/*
 * Accepts a type only when it implements ICompactSerializable; any other type gets an error box
 * naming it and is rejected.
 */
using System;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    class CompactTypeFilter : Alachisoft.GardaRia.ManagerApp.UI.Dialogs.ITypeFilter
    {
        public bool FilterType(Alachisoft.GardaRia.ManagerApp.Data.TypeInfo type)
        {
            Type icsType = typeof(Alachisoft.GardaRia.Runtime.Serialization.ICompactSerializable);

            // IsAssignableFrom also accepts types that get the interface through a base class.
            if (!icsType.IsAssignableFrom(type.ActualType))
            {
                Utility.UIShell.ErrorBox(null, type.TypeName + " is not an ICompactSerializable type");
                return false;
            }
            return true;
        }
    }
}
