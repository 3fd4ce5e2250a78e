using System.Collections;

namespace Alachisoft.GardaRia.Management
{
    /// <summary>
    /// The users of a directory, as <see cref="DomainSearcher.GetDomainInfo"/> found them.
    /// </summary>
    public class DomainInfo
    {
        private ArrayList _users = new ArrayList();
        private Hashtable _distiguishNames = new Hashtable();

        /// <summary>The users' names.</summary>
        public ArrayList Users
        {
            get { return _users; }
        }

        /// <summary>Each user's distinguished name, keyed by the name in <see cref="Users"/>.</summary>
        public Hashtable DistiguishNames
        {
            get { return _distiguishNames; }
        }
    }
}
