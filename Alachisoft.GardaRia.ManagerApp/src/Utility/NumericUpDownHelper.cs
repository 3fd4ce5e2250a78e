/*
 * Clamps a value into a NumericUpDown's range before assigning it, so an out-of-range value never
 * reaches the Value setter.
 */
using System.Windows.Forms;
namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	class NumericUpDownHelper
	{
        /// <summary>
        /// sets value in a safe manner. Doesn't generate exception if val is greater than maximum or less than minimum. 
        /// if val is too less the lowest value will be set. if its too high highest will be set.
        /// </summary>
        public static decimal SafeAssign(NumericUpDown control, decimal val)
        {
            // For example, with Minimum 0 and Maximum 10, a val of 15 sets and returns 10, so
            // callers should use the returned value rather than val.
            if (val < control.Minimum)
                control.Value = control.Minimum;
            else if (val > control.Maximum)
                control.Value = control.Maximum;
            else
                control.Value = val;

            return control.Value;
        }
	}
}
