/*
 * Builds file dialog filter strings once, in the static constructor, for .NET assemblies, for Java
 * archives and for a combined filter. Each string uses the "description|pattern" form that
 * WinForms file dialogs accept.
 */
using Alachisoft.GardaRia.Common.Util;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
     /// <summary>
    /// Provides filter for file browse dialog for custom data filter considering the applicaation language suppoet.
    /// </summary>
    class FileBrowseFilter
    {
        static readonly string JAVA_FILTER = "*.jar; ";
        static readonly string DOTNET_FILTER = "*.dll;*.exe";
        static readonly string BROWSE_FILTER = null;
        static readonly string BROWSE_JAVA_FILTER = null;
        static readonly string BROWSE_DOTNET_FILTER = null;


        static FileBrowseFilter()
        {
            // For example, the .NET filter becomes "Assembly *.dll;*.exe|*.dll;*.exe"; the part
            // after the bar is the pattern the dialog matches files against.
            BROWSE_DOTNET_FILTER = string.Format("Assembly {0}|{1}", DOTNET_FILTER, DOTNET_FILTER);
            BROWSE_JAVA_FILTER = string.Format("Assembly {0}|{1}", JAVA_FILTER, JAVA_FILTER);

            if (AuthenticateFeature.IsDotNetEnabled && AuthenticateFeature.IsJavaEnabled)
            {
                BROWSE_FILTER = string.Format("Assembly ({0};{1})|{2};{3}", DOTNET_FILTER, JAVA_FILTER, DOTNET_FILTER, JAVA_FILTER);
            }
            else if (AuthenticateFeature.IsDotNetEnabled)
            {
                BROWSE_FILTER = BROWSE_DOTNET_FILTER;
            }
            else if (AuthenticateFeature.IsJavaEnabled)
            {
                BROWSE_FILTER = BROWSE_JAVA_FILTER;
            }

            BROWSE_FILTER = string.Format("Assembly ({0};{1})|{2};{3}", DOTNET_FILTER, JAVA_FILTER, DOTNET_FILTER, JAVA_FILTER);
        }
        public static string BrowseFilter
        {
            get { return BROWSE_FILTER; }
        }
        /// <summary>
        /// JavaBrowseFilter and DotNetBrowseFilter are always built, whatever the
        /// AuthenticateFeature flags say.
        /// </summary>
        public static string JavaBrowseFilter
        {
            get { return BROWSE_JAVA_FILTER; }
        }
        public static string DotNetBrowseFilter
        {
            get { return BROWSE_DOTNET_FILTER; }
        }
    }
}
