using System;

namespace Alachisoft.GardaRia.Licensing
{
    /// <summary>
    /// The licence of this installation. This build installs no licence and has no store to read
    /// one from, so every query reports that none is installed: no key, setting or date can make
    /// it report a licence or an evaluation.
    /// </summary>
    public static class LicenseManager
    {
        /// <summary>
        /// The kinds of licence an installation can hold.
        /// </summary>
        public enum LicenseType
        {
            /// <summary>No licence is installed.</summary>
            Unlicensed,
            Free,
            LGPL
        }

        /// <summary>
        /// The kind of licence installed on a machine; null is this machine.
        /// </summary>
        public static LicenseType LicenseMode(string machineName)
        {
            return LicenseType.Unlicensed;
        }

        /// <summary>
        /// The edition of the installed licence; empty, as none is installed.
        /// </summary>
        public static string EditionId
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// When the evaluation began; <see cref="DateTime.MinValue"/>, as none has.
        /// </summary>
        public static DateTime EvaluationDt
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>
        /// The days of evaluation granted; none.
        /// </summary>
        public static int EvaluationPeriod
        {
            get { return 0; }
        }
    }
}
