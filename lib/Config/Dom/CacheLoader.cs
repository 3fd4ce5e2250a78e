/*
 * Groups the settings of a cache's startup loader: an enable switch, a retry count and interval,
 * the provider assembly and a parameter array, each a plain get/set property tagged with its
 * configuration name. It has no logic; the provider and parameters start null and the numbers
 * start at zero until set.
 */
using System;
using Alachisoft.GardaRia.Common.Configuration;

namespace Alachisoft.GardaRia.Config.Dom
{
    /// <summary>
    /// The startup loader of a cache: the class that fills the cache when it starts, with its
    /// retry settings and parameters.
    /// </summary>
    [Serializable]
    public class CacheLoader
    {
        private bool _enabled;
        private int _retries;
        private int _retryInterval;
        private ProviderAssembly _provider;
        private Parameter[] _parameters;

        [ConfigurationAttribute("enable-loader")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Retries and RetryInterval are raw ints with no range check; zero, negative or very large
        /// values are stored as given.
        /// </summary>
        [ConfigurationAttribute("retries")]
        public int Retries
        {
            get { return _retries; }
            set { _retries = value; }
        }

        [ConfigurationAttribute("retry-interval")]
        public int RetryInterval
        {
            get { return _retryInterval; }
            set { _retryInterval = value; }
        }

        [ConfigurationSection("provider")]
        public ProviderAssembly Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        [ConfigurationSection("param")]
        public Parameter[] Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
    }
}
