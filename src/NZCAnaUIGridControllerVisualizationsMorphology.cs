/*
 * Declares an empty internal class that has no members or base type.
 */
namespace Melbelor.ZAF.Analysis.UI
{
    internal class NZCAnaUIGridControllerVisualizationsMorphology
    {
    }
}
