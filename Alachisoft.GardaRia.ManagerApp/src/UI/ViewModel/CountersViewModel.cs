/*
 * Wraps one SNMP variable from SharpSnmpLib and exposes it for display as a readable counter label
 * plus its value as text. The label is chosen by matching the variable's object identifier, as a
 * string, against a fixed chain of dotted identifiers, and identifiers outside that chain get an
 * empty label. The only state is the variable passed to the constructor, which both properties
 * read on every access.
 */
using Alachisoft.GardaRia.ManagerApp.Utilities;
using System;
using Lextm.SharpSnmpLib;

namespace Alachisoft.GardaRia.ManagerApp.UI.ViewModel
{
    public class CountersViewModel
    {
        /// <summary>
        /// Not checked for null in the constructor, so a null variable makes both properties throw
        /// on first access.
        /// </summary>
        Variable _variable;

        internal CountersViewModel(Variable variable)
        {
            this._variable = variable;
        }

        /// <summary>
        /// Read-only label for the counter, computed anew on each get; an empty string means the
        /// identifier is not one of those listed below.
        /// </summary>
        public string Counter
        {
            get
            {
                // Each candidate is built as a leading dot, the dotted number, then ".0", and
                // compared ordinally and exactly, e.g. "1.3.6.1.4.1.12.1.1.1" becomes
                // ".1.3.6.1.4.1.12.1.1.1.0", which yields "Count"; branches are tested top to
                // bottom and the first match wins.
                if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.1"))) return "Count";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.13"))) return "Hits ratio/sec (%)";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.6"))) return "Miss/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.4"))) return "Hits/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.7"))) return "Fetches/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.3"))) return "Additions/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.8"))) return "Deletes/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.14"))) return "Expirations/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.15"))) return "Evictions/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.11"))) return "Average µs/fetch";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.9"))) return "Average µs/add";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.10"))) return "Average µs/insert";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.12"))) return "Average µs/remove";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.16"))) return "State transfer/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.17"))) return "Data balance/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.24"))) return "Read-thru/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.25"))) return "Write-thru/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.28"))) return "Write-behind/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.29"))) return "Write-behind queue count";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.1.23"))) return "Mirror queue Size";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.0.52"))) return "Client bytes sent/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.0.53"))) return "Client bytes receive/sec";
                else if (_variable.Id.ToString().Equals(string.Format(".{0}.0", "1.3.6.1.4.1.12.1.0.52"))) return "Bytes sent/sec";

                else return string.Empty;
            }
        }

        public string Value
        {
            // Returns the data's own string form with no unit conversion or formatting, so the
            // text depends on the SNMP data type received.
            get { return _variable.Data.ToString(); }
        }
    }
}
