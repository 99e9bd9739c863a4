using System.Collections.Generic;
using Melbelor.ZAF.VariableList.Service.DataClasses_1;

namespace Melbelor.ZAF.VariableList.Service.DataClasses
{
    /// <summary>
    /// A list of variables.
    /// </summary>
    public class NZCVlstClVariableList : List<NZCVlstSVariable1>
    {
        public NZCVlstClVariableList(IEnumerable<NZCVlstSVariable1> variables) : base(variables)
        {
        }
    }
}
