/*
 * Identifies a cache by name and type. Two identities count as the same when both values match
 * ignoring case, whether the other side is another identity or a cache's server configuration. The
 * hash lowercases the same two values, so equal objects hash alike.
 */
using System;
namespace Alachisoft.GardaRia.ManagerApp.Data
{
    [Serializable]
    class CacheIdentification
    {
        private string _Id;
        private string _type;

        public CacheIdentification(string Id, string type)
        {
            _Id = Id;
            _type = type;
        }

        public CacheIdentification(Alachisoft.GardaRia.Config.Dom.CacheServerConfig settings)
        {
            _Id = settings.Name;
            _type = settings.CacheType;
        }

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }


        /// <summary>
        /// Object.Equals first catches the same reference. Otherwise "MyCache"/"local-cache" equals
        /// "mycache"/"LOCAL-CACHE", and any other object type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(base.Equals(obj))
                return true;
            else if (obj is CacheIdentification)
            {
                CacheIdentification cacheToCosider = (CacheIdentification)obj;
                return _Id.ToLower().CompareTo(cacheToCosider.Id.ToLower()) == 0 && _type.ToLower().CompareTo(cacheToCosider.Type.ToLower()) == 0;
            }
            else if (obj is Alachisoft.GardaRia.Config.Dom.CacheServerConfig)
            {
                Alachisoft.GardaRia.Config.Dom.CacheServerConfig cacheToConsider = (Alachisoft.GardaRia.Config.Dom.CacheServerConfig)obj;
                 return _Id.ToLower().CompareTo( cacheToConsider.Name.ToLower()) == 0 && _type.ToLower().CompareTo(cacheToConsider.CacheType.ToLower()) == 0;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A null part contributes 0, so an identity with both parts null hashes to 0.
            return (_Id == null ? 0 : _Id.ToLower().GetHashCode()) ^ (_type == null ? 0 : _type.ToLower().GetHashCode());
        }
    }
}
