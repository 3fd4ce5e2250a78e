/*
 * Lists the tasks a wizard can run: creating or adding clustered, local and bridge caches, or
 * creating a client cache.
 */
namespace Alachisoft.GardaRia.ManagerApp.UI.Wizards.Pages
{
    public enum ContextTaskType
    {
        CREATE_NEW_CLUSTERED_CACHE,
        ADD_EXISTING_CLUSTERED_CACHE,
        CREATE_NEW_LOCAL_CACHE,
        ADD_EXISTING_LOCAL_CACHE,
        CREATE_NEW_BRIDGE,
        ADD_EXISTING_BRIDGE,
        CREATE_NEW_CLIENT_CACHE
    }
}
