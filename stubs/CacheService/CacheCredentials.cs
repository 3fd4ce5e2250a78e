// Stand-in for the credentials a cache service keeps for the users of a cache whose security is
// enabled: each user's password, one entry per cache. Kept in credentials.ncconf in the data folder.
using Alachisoft.GardaRia.Common.Configuration;

namespace CacheServiceStub
{
    [ConfigurationRoot("cache-credentials")]
    public class CacheCredentials
    {
        [ConfigurationAttribute("cache")]
        public string Cache { get; set; }

        [ConfigurationSection("user")]
        public CacheUser[] Users { get; set; }
    }

    public class CacheUser
    {
        [ConfigurationAttribute("id")]
        public string Id { get; set; }

        [ConfigurationAttribute("password")]
        public string Password { get; set; }
    }
}
