/*
 * Accepts a type only if it can be created without arguments. Value types always pass, while
 * reference types need a parameterless instance constructor, public or not. A rejected type
 * produces an error box with its full name.
 */
using System;
using System.Reflection;

using Alachisoft.GardaRia.ManagerApp.Data;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.ManagerApp.Utility;

namespace Alachisoft.GardaRia.ManagerApp.UI.Views.Tabs
{
    class DefaultConstructorFilter : ITypeFilter
    {
        #region	/                     --- ITypeFilter ---           /

        public bool FilterType(Alachisoft.GardaRia.ManagerApp.Data.TypeInfo type)
        {
            return HasDefaultConstructor(type.ActualType);
        }


        #endregion

        private bool HasDefaultConstructor(Type type)
        {
            // A struct's implicit parameterless constructor is not returned by GetConstructor, so
            // value types are accepted before the lookup.
            if (type.IsValueType) return true;

            // NonPublic is included so private or protected parameterless constructors also count.
            ConstructorInfo info = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic |
                BindingFlags.Instance, null, Type.EmptyTypes, null);

            if (info == null)
            {
                UIShell.ErrorBox(null, type.FullName + " does not contain a default constructor");
                return false;
            }
            return true;
        }


    }
}
