/*
 * A list of variables that starts as a copy of a given sequence.
 */
using System.Collections.Generic;

namespace Melbelor.ZAF.VariableList.Service.DataClasses
{
    /// <summary>
    /// A list of variables.
    /// </summary>
    public class NZCVlstClVariableList : List<NZCVlstSVariable>
    {
        /// <summary>
        /// Copies the given items; a null sequence throws.
        /// </summary>
        public NZCVlstClVariableList(IEnumerable<NZCVlstSVariable> variables) : base(variables)
        {
        }
    }
}
